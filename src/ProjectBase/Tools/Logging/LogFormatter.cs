using System;
using System.Globalization;

namespace ProjectBase.Tools.Logging
{
    public class LogFormatter
    {
        /// <summary>The date format of the timestamp at the head of each line.</summary>
        public string FormatString { get; set; } = "yyyy-MM-dd HH:mm:ss.fff";

        public string Format(LogSeverity severity, string message)
        {
            // Gives "timestamp severity message" in local time. A literal format such as "'once'"
            // turns Info "a" into "once Info a".
            return String.Format("{0} {1} {2}", DateTime.Now.ToString(FormatString, CultureInfo.InvariantCulture), severity, message);
        }
    }
}
