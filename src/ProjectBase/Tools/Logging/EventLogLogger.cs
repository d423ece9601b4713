/*
 * Writes entries to the named event log on the local machine, using a source of the same name, and
 * maps each severity to an entry type.
 */
using System.Diagnostics;

namespace ProjectBase.Tools.Logging
{
    /// <summary>Writes each entry to an event log, under a source of the log's name.</summary>
    public class EventLogLogger : Logger
    {
        private readonly EventLog _eventLog;

        public EventLogLogger(string logName)
        {
            // The source is created with the log's own name on first use, so the log and the
            // source share one name.
            if (!EventLog.SourceExists(logName))
                EventLog.CreateEventSource(logName, logName);
            _eventLog = new EventLog(logName, ".", logName);
        }

        protected internal override void Write(LogSeverity severity, string line)
        {
            // Error and Fatal become Error entries, Warning stays Warning, and DebugInfo and Info
            // become Information.
            EventLogEntryType type = severity >= LogSeverity.Error ? EventLogEntryType.Error
                : severity == LogSeverity.Warning ? EventLogEntryType.Warning : EventLogEntryType.Information;
            _eventLog.WriteEntry(line, type);
        }
    }
}
