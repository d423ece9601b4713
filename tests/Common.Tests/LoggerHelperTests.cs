/*
 * Logs one DebugInfo line and one fatal exception through LoggerHelper.Logger, then checks each
 * sink the configuration sets up. These are two files with different thresholds, a mail server on
 * loopback port 52525, a TCP listener on 52526, the CommonTests event log, and debug output.
 * Random GUIDs make the lines unique across runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Advise.Common.Tools.Logging;
using netDumbster.smtp;
using ProjectBase.Tools.Logging;
using Xunit;

namespace Advise.Common.Tests
{
    public class LoggerHelperTests
    {
        [Fact]
        public void EverySinkOfTheConfigHoldsWhatItsThresholdLetsThrough()
        {
            string debugLine = "debug " + Guid.NewGuid();
            string fatalLine = "fatal " + Guid.NewGuid();
            StringWriter debugOutput = new StringWriter();
            // The DebugLogger's Debug.WriteLine output is collected here so it can be read back.
            Trace.Listeners.Add(new TextWriterTraceListener(debugOutput));
            TcpListener listener = new TcpListener(IPAddress.Loopback, 52526);
            // The listener is started before logging so that the socket sink can connect. The
            // connection waits in the listen backlog until AcceptTcpClient below.
            listener.Start();

            // The fake SMTP server must be running while entries are logged, so that the mail sink
            // can deliver them.
            using (SimpleSmtpServer smtp = netDumbster.smtp.Configuration.Configure().WithAddress(IPAddress.Loopback).WithPort(52525).Build())
            {
                LoggerHelper.Logger.Log(LogSeverity.DebugInfo, debugLine);
                try
                {
                    throw new InvalidOperationException(fatalLine);
                }
                catch (Exception ex)
                {
                    LoggerHelper.Logger.LogFatal(ex);
                }

                string debugFile = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs/debug.log"));
                Assert.Contains(debugLine, debugFile);
                Assert.Contains(fatalLine, debugFile);
                string errorFile = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs/error.log"));
                // The error file's threshold excludes DebugInfo but keeps Fatal.
                Assert.DoesNotContain(debugLine, errorFile);
                // The line reads "timestamp Fatal" followed by the exception's ToString, which
                // starts with the type name and the message.
                Assert.Contains("Fatal System.InvalidOperationException: " + fatalLine, errorFile);

                // Two mails, one per entry, so the mail sink's threshold lets DebugInfo through.
                Assert.Equal(2, smtp.ReceivedEmailCount);
                Assert.Contains(smtp.ReceivedEmail, m => m.Subject == "Fatal" && m.MessageParts[0].BodyData.Contains(fatalLine));

                using (StreamReader socket = new StreamReader(listener.AcceptTcpClient().GetStream()))
                {
                    // EndsWith skips the timestamp at the head of the line; both entries arrive in
                    // order on the one connection.
                    Assert.EndsWith("DebugInfo " + debugLine, socket.ReadLine());
                    // ReadLine stops at the first newline of the exception text, which holds the
                    // message; the stack trace follows.
                    Assert.Contains(fatalLine, socket.ReadLine());
                }
                listener.Stop();

                EventLogEntry[] entries = new EventLog("CommonTests").Entries.Cast<EventLogEntry>().ToArray();
                Assert.Contains(entries, e => e.Message.Contains(debugLine) && e.EntryType == EventLogEntryType.Information);
                // The event log mapping: DebugInfo becomes Information and Fatal becomes Error.
                Assert.Contains(entries, e => e.Message.Contains(fatalLine) && e.EntryType == EventLogEntryType.Error);

                Assert.Contains(debugLine, debugOutput.ToString());
            }
        }
    }
}
