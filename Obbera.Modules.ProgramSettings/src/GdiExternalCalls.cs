using System;
using System.Runtime.InteropServices;

namespace Obbera.Modules.ProgramSettings
{
	public class GdiExternalCalls
	{
		[DllImport("gdi32.dll", EntryPoint = "GetDeviceCaps", CharSet = CharSet.Auto)]
		public static extern int GetDeviceCaps(
		IntPtr hDC, // handle to DC
		int nIndex // index of capability
		);
	}
}
