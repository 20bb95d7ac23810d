/*
 * Checks that log lines reach every registered logger until it is removed, and that the daily file
 * started by Library holds lines that the log viewer's parsing can read. The Logger registry is
 * static, so each test clears it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace MitaBex.Tests
{
    public class LoggerTests
    {
        class ListLogger : ILogger
        {
            public List<string> Lines = new List<string>();
            public bool ShowDateTime { get; set; }
            public void Log(LogLevel level, string timestr, string msg) { lock (Lines) Lines.Add((int)level + "|" + timestr + msg); }
        }

        class ThrowingLogger : ILogger
        {
            public bool ShowDateTime { get; set; }
            public void Log(LogLevel level, string timestr, string msg) => throw new InvalidOperationException();
        }

        [Fact]
        public void LinesReachRegisteredLoggersUntilRemoved()
        {
            var l = new ListLogger();
            // The throwing logger is registered first. l still receiving w1, with no exception
            // reaching the test, shows that one failing logger does not block the rest.
            Logger.Add(new ThrowingLogger());
            Logger.Add(l);
            try
            {
                Logger.Warn("w1");
                // Removing null must do nothing and must not throw.
                Logger.Remove(null);
                Logger.Remove(l);
                Logger.Warn("w2");
            }
            finally { Logger.Clear(); }

            Assert.Single(l.Lines);
            // The recorded line is the numeric level, then '|', then the time string, which opens
            // with '[' and ends with "] ", then the message.
            Assert.StartsWith((int)LogLevel.WARN + "|[", l.Lines[0]);
            Assert.EndsWith("] w1", l.Lines[0]);
        }

        /// <summary>Parses a head line the way FormLogViewer.OpenFile does.</summary>
        static LogLevel ViewerLevel(string line)
        {
            Assert.True(line[0] == '[' && line.Length > 10 && line[5] == '-');
            RegexUtils.GetTime(line);
            // Index 27 holds the first letter of the level name, for example 'W' in "[Warn ]".
            switch (line[27])
            {
                case 'D': return LogLevel.Debug;
                case 'T': return LogLevel.Trace;
                case 'W': return LogLevel.Warning;
                case 'I': return LogLevel.Info;
                case 'E': return LogLevel.Error;
                case 'F': return LogLevel.Fatal;
            }
            return LogLevel.NONE;
        }

        [Fact]
        public void LibraryStartsTheDailyLogFileFormLogViewerReads()
        {
            // The path is relative to the working directory. Deleting the file first keeps lines
            // from earlier runs out of the count.
            var file = "./Logs/Log_" + DateTime.Now.ToString("yyyyMMdd") + ".txt";
            if (File.Exists(file)) File.Delete(file);
            Library.Initialize();
            try
            {
                Logger.Info("started");
                Logger.Warn("careful");
                Logger.Error("failed\nat line 2");
                Logger.Debug("d");
                Logger.Trace("t");
                Logger.Fatal("f");
            }
            finally { Library.Terminate(); Logger.Clear(); }

            // This drops the file logger's own lines so that only the six messages remain.
            var lines = Array.FindAll(File.ReadAllLines(file), x => !x.Contains("File logger"));
            Assert.Equal(7, lines.Length);
            Assert.Equal("at line 2", lines[3]);
            Assert.Equal(new[] { LogLevel.Info, LogLevel.Warning, LogLevel.Error, LogLevel.Debug, LogLevel.Trace, LogLevel.Fatal },
                new[] { ViewerLevel(lines[0]), ViewerLevel(lines[1]), ViewerLevel(lines[2]), ViewerLevel(lines[4]), ViewerLevel(lines[5]), ViewerLevel(lines[6]) });
            Assert.Contains("[Warn ] careful", lines[1]);
            Assert.Equal(DateTime.Today, RegexUtils.GetTime(lines[0])[0].Date);
        }
    }
}
