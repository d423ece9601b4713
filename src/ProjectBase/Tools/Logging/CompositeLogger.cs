/*
 * Fans every entry out to named child loggers and keeps going when a child throws. Children are
 * added or replaced by name under a lock. Each write works on a snapshot of the children, so
 * nothing is called while the lock is held.
 */
using System;
using System.Collections.Generic;

namespace ProjectBase.Tools.Logging
{
    /// <summary>Hands every entry to each added logger, each with its own threshold and format.</summary>
    public class CompositeLogger : Logger
    {
        /// <summary>
        /// Keyed by name, so adding a second logger under the same name replaces the first.
        /// </summary>
        private readonly Dictionary<string, Logger> _loggers = new Dictionary<string, Logger>();

        public void AddLogger(string name, Logger logger)
        {
            lock (_loggers)
                _loggers[name] = logger;
        }

        public override void Log(LogSeverity severity, string message)
        {
            // Calls each child's Log rather than formatting once, so every child applies its own
            // threshold and its own formatter. The test shows a child's "'second'" format string
            // in the line it receives.
            ForEach(logger => logger.Log(severity, message));
        }

        protected internal override void Write(LogSeverity severity, string line)
        {
            // Passes an already formatted line straight to each child's Write, so the children's
            // thresholds are not consulted on this path.
            ForEach(logger => logger.Write(severity, line));
        }

        private void ForEach(Action<Logger> write)
        {
            List<Logger> loggers;
            // Copying the children under the lock means that a slow sink never blocks AddLogger,
            // and that an add during a write cannot break the enumeration.
            lock (_loggers)
                loggers = new List<Logger>(_loggers.Values);

            foreach (Logger logger in loggers)
            {
                try
                {
                    write(logger);
                }
                catch (Exception)
                {
                    //one failing sink must not stop the others
                }
            }
        }
    }
}
