using System.Diagnostics;

namespace ProjectBase.Tools.Logging
{
    /// <summary>Writes each entry to the debug output.</summary>
    public class DebugLogger : Logger
    {
        protected internal override void Write(LogSeverity severity, string line)
        {
            // Debug.WriteLine is conditional on DEBUG, so it writes only when this assembly is
            // built with DEBUG.
            Debug.WriteLine(line);
        }
    }
}
