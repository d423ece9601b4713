/*
 * Holds a single value of type T in a mutable reference object.
 */
using System;

namespace Advise.Common
{
    public class Wrapper<T>
    {
        public T Object { get; set; }
    }
}
