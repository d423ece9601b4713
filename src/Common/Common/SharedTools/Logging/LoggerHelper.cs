/*
 * Builds the process-wide composite logger on first access from optional configuration sections.
 * Each sink (debug file, error file, email, socket, event log) is added only when its section
 * exists and is enabled, under the name from its section. An in-process debug logger is always
 * added last. The Logger property starts initialization whenever the field is still null.
 */
using System;
using ProjectBase.Tools.Logging;
using System.Configuration;
using System.Net.Mail;

namespace Advise.Common.Tools.Logging
{
    public class LoggerHelper
    {
        public const string LINE_SEPARATION = "------------------------------------";
        private static CompositeLogger logger;
        public static CompositeLogger Logger
        {
            get
            {
                if (logger == null)
                    InitLogger();
                return logger;
            }
        }

        private static void InitLogger()
        {
            // Must come first: the AddLogger calls below go through the Logger property, which
            // would re-enter InitLogger while the field is still null.
            logger = new CompositeLogger();

            FileConfiguration customDebugConfig = ConfigurationManager.GetSection("LoggingConfiguration/Custom/DebugFileConfiguration") as FileConfiguration;
            FileConfiguration customErrorFileConfiguration = ConfigurationManager.GetSection("LoggingConfiguration/Custom/ErrorFileConfiguration") as FileConfiguration;

            // Only the debug file configuration falls back to the default section; the error file
            // has no fallback and is skipped when its custom section is absent.
            if (customDebugConfig == null)
                customDebugConfig = ConfigurationManager.GetSection("LoggingConfiguration/Default/FileConfiguration") as FileConfiguration;

            EmailConfiguration emailConfiguration = ConfigurationManager.GetSection("LoggingConfiguration/Default/EmailConfiguration") as EmailConfiguration;
            SocketConfiguration socketConfiguration = ConfigurationManager.GetSection("LoggingConfiguration/Default/SocketConfiguration") as SocketConfiguration;
            EventConfiguration eventConfiguration = ConfigurationManager.GetSection("LoggingConfiguration/Default/EventConfiguration") as EventConfiguration;

            // A file sink also needs a non-empty path; its size limit and number of files kept
            // come from the section.
            if (customDebugConfig != null && customDebugConfig.Enabled == true && !String.IsNullOrEmpty(customDebugConfig.GetPath()))
            {
                FileLogger fileLogger = new FileLogger(customDebugConfig.GetPath(), customDebugConfig.MaxSize, customDebugConfig.FilesToKeep);
                fileLogger.SeverityThreshold = customDebugConfig.Severity;
                fileLogger.Formatter.FormatString = customDebugConfig.DateFormatString;

                Logger.AddLogger(customDebugConfig.Name, fileLogger);
            }

            if (customErrorFileConfiguration != null && customErrorFileConfiguration.Enabled == true && !String.IsNullOrEmpty(customErrorFileConfiguration.GetPath()))
            {
                FileLogger fileLogger = new FileLogger(customErrorFileConfiguration.GetPath(), customErrorFileConfiguration.MaxSize, customErrorFileConfiguration.FilesToKeep);
                fileLogger.SeverityThreshold = customErrorFileConfiguration.Severity;
                fileLogger.Formatter.FormatString = customErrorFileConfiguration.DateFormatString;

                Logger.AddLogger(customErrorFileConfiguration.Name, fileLogger);
            }


            // Mail is sent through an SmtpClient built from the section's host and port, using the
            // section's From and To values.
            if (emailConfiguration != null && emailConfiguration.Enabled == true)
            {
                SmtpClient smtpClient = new SmtpClient(emailConfiguration.Host, emailConfiguration.Port);

                Logger emailLogger = new EmailLogger(smtpClient, emailConfiguration.From, emailConfiguration.To);
                emailLogger.SeverityThreshold = emailConfiguration.Severity;
                emailLogger.Formatter.FormatString = emailConfiguration.DateFormatString;

                Logger.AddLogger(emailConfiguration.Name, emailLogger);
            }

            // The socket sink is wrapped in an InsistentLogger with the section's capacity and
            // retry time, and no severity threshold is set on it here.
            if (socketConfiguration != null && socketConfiguration.Enabled == true)
            {
                Logger serial = new SerialSocketLogger(socketConfiguration.Host, socketConfiguration.Port);
                Logger socketLogger = new InsistentLogger(serial, socketConfiguration.Capacity, socketConfiguration.RetryTime);
                socketLogger.Formatter.FormatString = socketConfiguration.DateFormatString;

                Logger.AddLogger(socketConfiguration.Name, socketLogger);
            }

            // The event log sink gets only a format string here, with no severity threshold.
            if (eventConfiguration != null && eventConfiguration.Enabled)
            {
                EventLogLogger eventLogLogger = new EventLogLogger(eventConfiguration.LogName);
                eventLogLogger.Formatter.FormatString = eventConfiguration.DateFormatString;

                Logger.AddLogger(eventConfiguration.Name, eventLogLogger);
            }


            // Added unconditionally with the DebugInfo threshold under the fixed name DebugLogger,
            // so the composite always has at least this sink.
            Logger debugLogger = new DebugLogger();
            debugLogger.SeverityThreshold = LogSeverity.DebugInfo;
            
            Logger.AddLogger("DebugLogger", debugLogger);
        }
    }
}
