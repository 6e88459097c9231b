/*
 * Declares the connection outcomes reported with a message by the ConnectivityChanged callback, a
 * bool-only network callback, and a flags enum of priority bit values.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;

namespace SGTM.AppCode
{
	public enum ConnectionState
	{
		CONNECTED, CONNECTING, DISCONNECTED, BAD_PASSWORD, BAD_VERSION, BAD_PODMIOT, USER_INACTIVE
	};
	public delegate void ConnectivityChanged(ConnectionState state, string message);
	public delegate void NetworkStatusChanged(bool connected);
	/// <summary>
	/// Each member is a distinct single bit, so values can be combined with bitwise OR and tested
	/// with AND.
	/// </summary>
	[Flags]
	public enum ConnectionPriority
	{
		Voice = 0x00020000,
		UserInteractive = 0x00008000,
		UserBackground = 0x000002000,
		UserIdle = 0x00000800,
		HighPriorityBackground = 0x00000200,
		IdleBackground = 0x000000080,
		ExternalInteractive = 0x00000020,
		LowPriorityBackground = 0x00000008,
	}
}
