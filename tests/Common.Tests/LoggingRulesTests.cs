/*
 * Unit tests of three logger rules: FileLogger rollover, InsistentLogger's buffering and ordered
 * redelivery, and CompositeLogger carrying on past a throwing child. Quoted format strings turn
 * the timestamp into a fixed word, so lines and sizes are predictable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using ProjectBase.Tools.Logging;
using Xunit;

namespace Advise.Common.Tests
{
    public class LoggingRulesTests
    {
        /// <summary>
        /// A sink that records its lines, or throws an IOException while Failing is set.
        /// </summary>
        private class RecordingLogger : Logger
        {
            public readonly List<string> Lines = new List<string>();
            public bool Failing;

            protected override void Write(LogSeverity severity, string line)
            {
                if (Failing)
                    throw new IOException("sink down");
                // Locked because InsistentLogger's retries arrive on a timer thread.
                lock (Lines)
                    Lines.Add(line);
            }
        }

        [Fact]
        public void FileLoggerRollOverKeepsFilesToKeepOldFiles()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "roll.log");
            FileLogger logger = new FileLogger(path, 20, 2);
            // "'line'" is a quoted literal, so every line is "line Info entry N": 17 characters
            // plus a newline. With maxSize 20, any second line rolls the file.
            logger.Formatter.FormatString = "'line'";

            for (int i = 1; i <= 5; i++)
                logger.Log(LogSeverity.Info, "entry " + i);

            // Each write after the first rolls the file, so it ends holding entry 5, with 4 and 3
            // in the backups.
            Assert.EndsWith("entry 5", File.ReadAllText(path).Trim());
            Assert.EndsWith("entry 4", File.ReadAllText(path + ".1").Trim());
            Assert.EndsWith("entry 3", File.ReadAllText(path + ".2").Trim());
            // With filesToKeep 2, .2 is deleted before each shift, so no .3 ever appears.
            Assert.False(File.Exists(path + ".3"));
        }

        [Fact]
        public void InsistentLoggerKeepsTheNewestLinesWhileInnerFailsAndDeliversThemInOrder()
        {
            RecordingLogger inner = new RecordingLogger { Failing = true };
            // Capacity 2 and retries every 50 ms.
            InsistentLogger logger = new InsistentLogger(inner, 2, 50);
            logger.Formatter.FormatString = "'once'";

            // The first Log fails and arms the timer. The next two only queue, and a is trimmed,
            // leaving b and c.
            logger.Log(LogSeverity.Info, "a");
            logger.Log(LogSeverity.Info, "b");
            logger.Log(LogSeverity.Info, "c");
            inner.Failing = false;

            // Polls for up to 100 × 20 ms, that is 2 s, for the timer's retry to deliver both
            // lines.
            for (int i = 0; i < 100 && inner.Lines.Count < 2; i++)
                Thread.Sleep(20);
            Assert.Equal(new[] { "once Info b", "once Info c" }, inner.Lines);
        }

        [Fact]
        public void CompositeLoggerGoesOnPastAThrowingSink()
        {
            CompositeLogger logger = new CompositeLogger();
            RecordingLogger second = new RecordingLogger();
            second.Formatter.FormatString = "'second'";
            // The first child throws; the second must still get the line, formatted with its own
            // "'second'" prefix.
            logger.AddLogger("first", new RecordingLogger { Failing = true });
            logger.AddLogger("second", second);

            logger.LogFatal(new Exception("boom"));

            Assert.Equal(new[] { "second Fatal System.Exception: boom" }, second.Lines);
        }
    }
}
