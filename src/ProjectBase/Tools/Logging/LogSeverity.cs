/*
 * Ordered severities, DebugInfo lowest and Fatal highest, that thresholds compare numerically.
 */
namespace ProjectBase.Tools.Logging
{
    public enum LogSeverity
    {
        DebugInfo,
        Info,
        Warning,
        Error,
        Fatal
    }
}
