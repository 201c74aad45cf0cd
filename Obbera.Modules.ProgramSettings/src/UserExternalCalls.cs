/*
 * Exposes User32 GetDC and ReleaseDC through P/Invoke; a device context obtained from GetDC is
 * returned with ReleaseDC.
 */
using System;
using System.Runtime.InteropServices;

namespace Obbera.Modules.ProgramSettings
{
	public class UserExternalCalls
	{
		[DllImport("User32.dll", EntryPoint = "GetDC", CharSet = CharSet.Auto)]
		public static extern IntPtr GetDC(IntPtr hWnd);

		[DllImport("User32.dll", EntryPoint = "ReleaseDC", CharSet = CharSet.Auto)]
		public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);
	}
}
