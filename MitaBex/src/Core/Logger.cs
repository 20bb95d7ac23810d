using System;
using System.Collections.Generic;
using System.IO;

namespace MitaBex
{
    /// <summary>
    /// Log levels. The three name sets used by the log views and the log file viewer are aliases
    /// of the same seven values.
    /// </summary>
    public enum LogLevel
    {
        NONE = 0, INFO = 1, WARN = 2, ERR = 3, DBG = 4, TRC = 5, FATAL = 6,

        LOG_NORMAR = NONE, LOG_INFO = INFO, LOG_WARN = WARN, LOG_ERROR = ERR,
        LOG_FATAL = FATAL, LOG_DEBUG = DBG, LOG_TRACE = TRC,

        Info = INFO, Warning = WARN, Error = ERR, Debug = DBG, Trace = TRC, Fatal = FATAL,
    }

    /// <summary>
    /// A receiver of log lines. timestr is the time as "[yyyy-MM-dd HH:mm:ss.fff] ", to be put
    /// straight before the message.
    /// </summary>
    public interface ILogger
    {
        void Log(LogLevel level, string timestr, string msg);
        bool ShowDateTime { get; set; }
    }

    /// <summary>
    /// Hands every line to all registered loggers. Callable from any thread; a logger that
    /// throws does not stop the others.
    /// </summary>
    public static class Logger
    {
        private static readonly object _lock = new object();
        private static volatile List<ILogger> _loggers = new List<ILogger>();

        public static void Add(ILogger logger)
        {
            if (logger == null) return;
            lock (_lock)
            {
                if (_loggers.Contains(logger)) return;
                _loggers = new List<ILogger>(_loggers) { logger };
            }
        }

        /// <summary>Null or a logger that is not registered is ignored.</summary>
        public static void Remove(ILogger logger)
        {
            if (logger == null) return;
            lock (_lock)
            {
                var list = new List<ILogger>(_loggers);
                list.Remove(logger);
                _loggers = list;
            }
        }

        public static void Clear()
        {
            lock (_lock) _loggers = new List<ILogger>();
        }

        public static void Log(string msg) => Write(LogLevel.NONE, msg);
        public static void Info(string msg) => Write(LogLevel.INFO, msg);
        public static void Warn(string msg) => Write(LogLevel.WARN, msg);
        public static void Error(string msg) => Write(LogLevel.ERR, msg);
        public static void Debug(string msg) => Write(LogLevel.DBG, msg);
        public static void Trace(string msg) => Write(LogLevel.TRC, msg);
        public static void Fatal(string msg) => Write(LogLevel.FATAL, msg);

        private static void Write(LogLevel level, string msg)
        {
            var loggers = _loggers;
            if (loggers.Count == 0) return;
            var timestr = DateTime.Now.ToString("[yyyy-MM-dd HH:mm:ss.fff] ", System.Globalization.CultureInfo.InvariantCulture);
            foreach (var logger in loggers)
            {
                try { logger.Log(level, timestr, msg); }
                catch (Exception) { }
            }
        }
    }

    /// <summary>
    /// Appends lines "[yyyy-MM-dd HH:mm:ss.fff] [Info ] message" to a text file, the form that
    /// FormLogViewer reads: the level tag starts at index 26, its letter at index 27.
    /// </summary>
    public class FileLogger : ILogger
    {
        private static readonly object _lock = new object();

        public string FilePath { get; }
        public bool ShowDateTime { get; set; } = true;

        public FileLogger(string path)
        {
            FilePath = path;
        }

        public static string Tag(LogLevel level)
        {
            switch (level)
            {
                case LogLevel.INFO: return "[Info ]";
                case LogLevel.WARN: return "[Warn ]";
                case LogLevel.ERR: return "[Error]";
                case LogLevel.DBG: return "[Debug]";
                case LogLevel.TRC: return "[Trace]";
                case LogLevel.FATAL: return "[Fatal]";
                default: return "[Log  ]";
            }
        }

        public void Log(LogLevel level, string timestr, string msg)
        {
            var line = (ShowDateTime ? timestr : "") + Tag(level) + " " + msg + Environment.NewLine;
            lock (_lock) File.AppendAllText(FilePath, line);
        }
    }
}
