using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MitaBex {
	public class ThreadUtils {
		/// <summary>
		/// Execute an action on a separate thread after delay
		/// </summary>
		/// <param name="action"></param>
		/// <param name="delay_ms"></param>
		public static void DelayExecute(Action action, int delay_ms) {
			// Runs on a thread-pool thread, so a Windows Forms action must marshal back to the UI
			// thread itself. Exceptions from the action stay in the unobserved task.
			Task.Run(() => {
				Thread.Sleep(delay_ms);
				action.Invoke();
			});
		}

		/// <summary>
		/// Kept in a static field so the named mutex stays owned for the process lifetime. Each
		/// call replaces the previous one.
		/// </summary>
		static Mutex mtx;
		/// <summary>
		/// Check if another application instance is running
		/// </summary>
		/// <returns></returns>
		public static bool IsAppRunning(string key) {
			bool createdNew;
			mtx = new Mutex(true, key, out createdNew);
			if (!createdNew) {
				return true;
			}
			return false;
		}
		public static bool IsAppRunning() {
			return IsAppRunning(Application.ProductName);
		}
	}
}
