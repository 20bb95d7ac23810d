namespace MitaBex
{
    /// <summary>
    /// Start and end of the library in a program. Initialize starts the daily log file
    /// (./Logs/Log_yyyyMMdd.txt, through LogFileWatcher), which FormLogViewer opens.
    /// </summary>
    public static class Library
    {
        private static Utils.LogFileWatcher _logFiles;

        /// <summary>Format of numbers in the ToString of the MitaBex.Math types.</summary>
        public static string NumberFormat { get; set; } = "F3";

        public static void Initialize()
        {
            if (_logFiles != null) return;
            _logFiles = new Utils.LogFileWatcher();
            _logFiles.Start();
        }

        public static void Terminate()
        {
            if (_logFiles == null) return;
            _logFiles.Stop();
            _logFiles.Dispose();
            _logFiles = null;
        }
    }
}
