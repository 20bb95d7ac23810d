using System;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace MitaBex {
	public static class NetUtils {
		/// <summary>
		/// Check for connectivity
		/// </summary>
		/// <param name="ip">target</param>
		/// <param name="timeout">ms</param>
		/// <returns>if the target is alive</returns>
		public static bool PingHost(string ip, int timeout = 500) {
			try {
				Ping ping = new Ping();
				PingReply pingReply = ping.Send(ip, timeout);
				if (pingReply.Status == IPStatus.Success) {
					return true;
				}
				return false;
			}
			catch (Exception e) {
				Logger.Error(e.Message);
			}
			return false;
		}

		/// <summary>
		/// Check TCP Client link
		/// </summary>
		/// <param name="client"></param>
		/// <returns>if the TCP client is still connected</returns>
		public static bool IsConnected(TcpClient client) {
			// A readable socket that peeks zero bytes means the peer closed; Peek leaves any real
			// data in the buffer for the next Receive.
			if (client.Client.Poll(0, SelectMode.SelectRead)) {
				byte[] buff = new byte[1];
				if (client.Client.Receive(buff, SocketFlags.Peek) == 0) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Enable Network Interface
		/// </summary>
		/// <param name="interfaceName">Network interface name, i.e. "Ethernet"</param>
		public static void EnableAdapter(string interfaceName) {
			// Quotes are stripped so the name cannot end the quoted argument early. The call
			// returns without waiting for netsh, which usually needs administrator rights.
			ProcessStartInfo si = new ProcessStartInfo("netsh", "interface set interface \"" + (interfaceName ?? "").Replace("\"", "") + "\" enable");
			new Process() {
				StartInfo = si
			}.Start();
		}

		/// <summary>
		/// Disable Network Interface
		/// </summary>
		/// <param name="interfaceName">Network interface name, i.e. "Ethernet"</param>
		public static void DisableAdapter(string interfaceName) {
			ProcessStartInfo si = new ProcessStartInfo("netsh", "interface set interface \"" + (interfaceName ?? "").Replace("\"", "") + "\" disable");
			new Process() {
				StartInfo = si,
			}.Start();
		}
	}
}
