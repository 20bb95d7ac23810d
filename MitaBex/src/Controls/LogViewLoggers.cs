namespace MitaBex.Controls
{
    /// <summary>
    /// Shows the Logger's lines in a LogView (add it with Logger.Add).
    /// </summary>
    public class LogViewLogger : ILogger
    {
        private readonly LogView _view;

        public LogViewLogger(LogView view)
        {
            _view = view;
        }

        public bool ShowDateTime { get => _view.ShowDateTime; set => _view.ShowDateTime = value; }

        public void Log(LogLevel level, string timestr, string msg) => _view.Log(level, timestr, msg);
    }

    /// <summary>
    /// Shows the Logger's lines in an AdvancedLogView (add it with Logger.Add).
    /// </summary>
    public class AdvancedLogViewLogger : ILogger
    {
        private readonly AdvancedLogView _view;

        public AdvancedLogViewLogger(AdvancedLogView view)
        {
            _view = view;
        }

        public bool ShowDateTime { get => _view.ShowDateTime; set => _view.ShowDateTime = value; }

        public void Log(LogLevel level, string timestr, string msg) => _view.Log(level, timestr, msg);
    }
}
