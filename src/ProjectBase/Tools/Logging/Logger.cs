/*
 * Base for every sink. Log drops an entry whose severity is below the threshold, formats the rest
 * once, and hands the line to the subclass's Write.
 */
using System;

namespace ProjectBase.Tools.Logging
{
    public abstract class Logger
    {
        /// <summary>Entries below it are dropped.</summary>
        public LogSeverity SeverityThreshold { get; set; }

        /// <summary>
        /// Each logger has its own formatter; the property cannot be replaced, but its FormatString
        /// can be changed.
        /// </summary>
        public LogFormatter Formatter { get; } = new LogFormatter();

        public virtual void Log(LogSeverity severity, string message)
        {
            // With the threshold at Warning, DebugInfo and Info are dropped. The default threshold
            // is DebugInfo, the lowest, so everything passes.
            if (severity >= SeverityThreshold)
                Write(severity, Formatter.Format(severity, message));
        }

        public void LogFatal(Exception ex)
        {
            Log(LogSeverity.Fatal, ex.ToString());
        }

        /// <summary>Writes one formatted line to the sink.</summary>
        protected internal abstract void Write(LogSeverity severity, string line);
    }
}
