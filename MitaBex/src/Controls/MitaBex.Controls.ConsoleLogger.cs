/*
 * Writes log lines to the console, setting the foreground color by level before each write. The
 * time string and message are joined with no separator, and ShowDateTime is not read, so a
 * non-empty timestr is always printed.
 */
using System;

namespace MitaBex.Controls
{
    public class ConsoleLogger : ILogger
    {
        public bool ShowDateTime { get; set; }

        public void Log(LogLevel level, string timestr, string message)
        {
            // The color is not reset after writing, so later console output keeps the last level's
            // color; a level outside these cases prints nothing.
            switch (level)
            {
                case LogLevel.NONE:
                    Console.ForegroundColor = ConsoleColor.White;
                    Console.WriteLine($"{timestr}{message}");
                    break;
                case LogLevel.INFO:
                    Console.ForegroundColor = ConsoleColor.Cyan;
                    Console.WriteLine($"{timestr}{message}");
                    break;
                case LogLevel.WARN:
                    Console.ForegroundColor = ConsoleColor.Yellow;
                    Console.WriteLine($"{timestr}{message}");
                    break;
                case LogLevel.ERR:
                    Console.ForegroundColor = ConsoleColor.Red;
                    Console.WriteLine($"{timestr}{message}");
                    break;
                // Debug and trace share gray, so they look alike on the console.
                case LogLevel.DBG:
                    Console.ForegroundColor = ConsoleColor.Gray;
                    Console.WriteLine($"{timestr}{message}");
                    break;
                case LogLevel.TRC:
                    Console.ForegroundColor = ConsoleColor.Gray;
                    Console.WriteLine($"{timestr}{message}");
                    break;
                case LogLevel.FATAL:
                    Console.ForegroundColor = ConsoleColor.Magenta;
                    Console.WriteLine($"{timestr}{message}");
                    break;
            }
        }
    }
}
