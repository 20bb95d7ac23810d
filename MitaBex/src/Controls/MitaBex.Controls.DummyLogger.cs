/*
 * An ILogger whose Log discards every message it receives.
 */
namespace MitaBex.Controls
{
    public class DummyLogger : ILogger
    {
        public void Log(LogLevel level, string timestr, string log)
        {

        }

        public bool ShowDateTime { get; set; }
    }
}
