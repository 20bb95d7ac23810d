/*
 * Writes messages to the Windows Application event log under a source named after
 * Application.ProductName, through one System.Diagnostics.EventLog created when the class is
 * initialised; Error, Info and Warn differ only in entry type and pass id through.
 */
using System.Diagnostics;
using System.Windows.Forms;

namespace MitaBex {
  public static class EventLog {

    private static System.Diagnostics.EventLog GetLogger_() {
      return new System.Diagnostics.EventLog("Application") {
        Source = Application.ProductName
      };
    }

    public static void Error(string msg, int id = 0) {
      logger.WriteEntry(msg, EventLogEntryType.Error, id);
    }
    public static void Info(string msg, int id = 0) {
      logger.WriteEntry(msg, EventLogEntryType.Information, id);
    }
    public static void Warn(string msg, int id = 0) {
      logger.WriteEntry(msg, EventLogEntryType.Warning, id);
    }

    private static System.Diagnostics.EventLog logger = GetLogger_();
  }
}
