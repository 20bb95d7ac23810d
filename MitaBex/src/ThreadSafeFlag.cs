/*
 * Holds an int flag whose writes go through Interlocked.Exchange. It reads as the raw int, or as a
 * bool where any nonzero value is true.
 */
using System.Threading;

namespace MitaBex {
	public class ThreadSafeFlag {
		public const int TRUE = 1;
		public const int FALSE = 0;

		private int m_state;

		public ThreadSafeFlag(bool initial_state) {
			m_state = initial_state ? TRUE : FALSE;
		}
		public ThreadSafeFlag(int initial_state) {
			m_state = initial_state;
		}
		public static implicit operator int(ThreadSafeFlag f) {
			return f.m_state;
		}
		public static implicit operator bool(ThreadSafeFlag f) {
			// Set(int) can store 2, which reads back as true here and as 2 through the int
			// conversion.
			return f.m_state != FALSE;
		}
		public void Set(bool value) {
			Interlocked.Exchange(ref m_state, value ? TRUE : FALSE);
		}
		public void Set(int value) {
			Interlocked.Exchange(ref m_state, value);
		}
		public override string ToString() {
			return m_state.ToString();
		}
	}
}
