/*
 * Maps each logger's configuration section onto typed properties. The base holds a name, an
 * enabled flag and a date format. The subclasses add what a file, mail, socket or event-log sink
 * needs. Attributes missing from a section fall back to the declared defaults. GetPath turns the
 * raw path attribute into an absolute path.
 */
using System;
using System.Configuration;
using System.IO;

namespace ProjectBase.Tools.Logging
{
    /// <summary>What every logger's configuration section holds: Name is the key the logger is added under.</summary>
    public abstract class LoggerConfiguration : ConfigurationSection
    {
        /// <summary>
        /// Required, so a section without a name fails to load.
        /// </summary>
        [ConfigurationProperty("name", IsRequired = true)]
        public string Name
        {
            get { return (string)this["name"]; }
        }

        [ConfigurationProperty("enabled")]
        public bool Enabled
        {
            get { return (bool)this["enabled"]; }
        }

        /// <summary>
        /// The same default as LogFormatter's FormatString.
        /// </summary>
        [ConfigurationProperty("dateFormatString", DefaultValue = "yyyy-MM-dd HH:mm:ss.fff")]
        public string DateFormatString
        {
            get { return (string)this["dateFormatString"]; }
        }
    }

    public class FileConfiguration : LoggerConfiguration
    {
        /// <summary>
        /// Parsed by enum name; the default DebugInfo lets every severity through.
        /// </summary>
        [ConfigurationProperty("severity", DefaultValue = LogSeverity.DebugInfo)]
        public LogSeverity Severity
        {
            get { return (LogSeverity)this["severity"]; }
        }

        /// <summary>
        /// 10485760 bytes is 10 × 1024 × 1024, that is 10 MiB.
        /// </summary>
        [ConfigurationProperty("maxSize", DefaultValue = 10485760L)]
        public long MaxSize
        {
            get { return (long)this["maxSize"]; }
        }

        [ConfigurationProperty("filesToKeep", DefaultValue = 5)]
        public int FilesToKeep
        {
            get { return (int)this["filesToKeep"]; }
        }

        /// <summary>
        /// Private, so this raw attribute is read only through GetPath.
        /// </summary>
        [ConfigurationProperty("path", DefaultValue = "")]
        private string FilePath
        {
            get { return (string)this["path"]; }
        }

        /// <summary>The path attribute with environment variables expanded, a relative one taken from the application's base directory.</summary>
        public string GetPath()
        {
            // Environment variables are expanded first, so "%TEMP%\app.log" becomes the expanded
            // temp folder followed by "\app.log".
            string path = Environment.ExpandEnvironmentVariables(FilePath);
            // An empty path is returned unchanged instead of becoming the base directory.
            if (String.IsNullOrEmpty(path))
                return path;
            // Path.Combine returns a rooted second argument as it is, so absolute paths pass
            // through. "logs/debug.log" lands under the base directory, which is where
            // LoggerHelperTests reads it from.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
        }
    }

    /// <summary>The configuration of a logger that writes to host:port.</summary>
    public abstract class RemoteConfiguration : LoggerConfiguration
    {
        /// <summary>
        /// Host and port have no defaults.
        /// </summary>
        [ConfigurationProperty("host")]
        public string Host
        {
            get { return (string)this["host"]; }
        }

        [ConfigurationProperty("port")]
        public int Port
        {
            get { return (int)this["port"]; }
        }
    }

    /// <summary>
    /// The mail fields: a severity threshold and the sender and recipient addresses.
    /// </summary>
    public class EmailConfiguration : RemoteConfiguration
    {
        [ConfigurationProperty("severity", DefaultValue = LogSeverity.DebugInfo)]
        public LogSeverity Severity
        {
            get { return (LogSeverity)this["severity"]; }
        }

        [ConfigurationProperty("from")]
        public string From
        {
            get { return (string)this["from"]; }
        }

        [ConfigurationProperty("to")]
        public string To
        {
            get { return (string)this["to"]; }
        }
    }

    /// <summary>
    /// The same pair of values InsistentLogger's constructor takes. Given to it, the default
    /// retryTime of 10000 ms means a retry every 10 s.
    /// </summary>
    public class SocketConfiguration : RemoteConfiguration
    {
        [ConfigurationProperty("capacity", DefaultValue = 1000)]
        public int Capacity
        {
            get { return (int)this["capacity"]; }
        }

        [ConfigurationProperty("retryTime", DefaultValue = 10000)]
        public int RetryTime
        {
            get { return (int)this["retryTime"]; }
        }
    }

    /// <summary>
    /// Has no severity attribute, unlike FileConfiguration and EmailConfiguration. EventLogLogger
    /// uses a log name as both the log and the source.
    /// </summary>
    public class EventConfiguration : LoggerConfiguration
    {
        [ConfigurationProperty("logName")]
        public string LogName
        {
            get { return (string)this["logName"]; }
        }
    }
}
