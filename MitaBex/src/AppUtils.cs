/*
 * Installs process-wide handlers that write unhandled exceptions, from the UI thread and from any
 * other thread, to the Windows event log.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace MitaBex {
  public static class AppUtils {
    public static void RegisterUnhandledExceptionHandler() {
      // Must run before any form is created; CatchException routes UI-thread exceptions to
      // ThreadException instead of ending the process.
      Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
      Application.ThreadException += (o, e) => {
        var ex = e.Exception;
        EventLog.Error("Thread exception: " + ex.Message + "\n" + ex.StackTrace);
      };
      AppDomain.CurrentDomain.UnhandledException += (o, e) => {
        var ex = e.ExceptionObject as Exception;
        EventLog.Error("Unhandled exception: " + ex.Message + "\n" + ex.StackTrace + "\nRuntime terminating: " + e.IsTerminating.ToString());
      };
    }
  }
}
