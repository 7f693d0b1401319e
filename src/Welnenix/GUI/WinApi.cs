/*
 * Declares two user32 functions: one sends a window message and the other forces a window to
 * redraw.
 */
using System;
using System.Runtime.InteropServices;

namespace Welnenix.GUI
{
	public static class WinApi
	{
		[DllImport("user32.dll")]
		public static extern IntPtr SendMessage(IntPtr hWnd, int msg, bool wParam, int lParam);

		[DllImport("user32.dll")]
		public static extern bool RedrawWindow(IntPtr hWnd, IntPtr lprcUpdate, IntPtr hrgnUpdate, uint flags);
	}
}
