/*
 * Component that switches the file logger to a new daily file. A WinForms timer checks the local
 * date; when it differs from the last one seen, it creates the log directory, raises
 * LogFileChangedEvent, removes the previous FileLogger from Logger and adds one writing
 * Log_yyyyMMdd.txt. Start checks at once, and ticks then run on the UI thread at Interval
 * milliseconds.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace MitaBex.Utils
{
    public class LogFileWatcher : Component
    {
        public delegate void LogFileChangedEventHandler();
        public event LogFileChangedEventHandler LogFileChangedEvent;

        private IContainer components;

        /// <summary>
        /// Milliseconds between date checks; a new day is noticed only at the next tick, up to one
        /// interval late.
        /// </summary>
        [Category("SOLVATOR")]
        public int Interval
        {
            get { return _timer.Interval; }
            set { _timer.Interval = value; }
        }
        private Timer _timer = new Timer();

        public string LogDirectory { get; set; } = "./Logs/";

        private string currentDateString = "";
        private FileLoggerProxy _file_logger;

        public LogFileWatcher()
        {
            InitializeComponent();
            // 3600 × 1000 ms gives one hour between checks.
            Interval = 3600 * 1000;
        }

        public LogFileWatcher(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            Interval = 3600 * 1000;
        }

        public void Stop()
        {
            _timer.Stop();
        }

        public void Start()
        {
            // Removing before adding keeps repeated Start calls from attaching the handler twice.
            _timer.Tick -= _timer_Tick;
            _timer.Tick += _timer_Tick;
            _timer.Start();
            
            // Checks at once so a log file exists without waiting a full interval.
            _timer_Tick(null, null);
        }

        private void _timer_Tick(object sender, EventArgs e)
        {
            try
            {
                var now = DateTime.Now;
                var dateString = now.ToString("yyyyMMdd");

                if (dateString != currentDateString)
                {
                    // currentDateString starts empty, so the first tick always creates a logger.
                    currentDateString = dateString;

                    Directory.CreateDirectory(LogDirectory);

                    var file = LogDirectory + "/Log_" + currentDateString + ".txt";
                    // The event is raised before the new logger is attached.
                    LogFileChangedEvent?.Invoke();

                    Logger.Debug("Initializing file logger $" + file + "...");
                    if (_file_logger == null)
                    {
                        // The proxy is created once and kept so each rollover can remove the
                        // logger it added last.
                        _file_logger = new FileLoggerProxy();
                    }
                    // remove previous one logger
                    Logger.Remove(_file_logger.logger);
                    _file_logger.logger = new FileLogger(file);
                    Logger.Add(_file_logger.logger);
                    Logger.Debug("File logger initialized ($" + file + ").");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }

        /// <summary>
        /// Holds the FileLogger currently registered with Logger, replaced at each date change.
        /// </summary>
        private class FileLoggerProxy
        {
            internal FileLogger logger;
        }
    }
}
