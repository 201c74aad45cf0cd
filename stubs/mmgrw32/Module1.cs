// Stand-in for the native mmgrw32 code that the C++/CLI wrapper wrapmmgr links statically (Module1.*, NativeHeap).
// The real native library isn't available here. This stand-in finds no file and no device: opening or
// listing reports "not found", saving reports an error, reading an EEPROM image gives empty values.
// No file format is reproduced.
using System;
using System.Runtime.InteropServices;

namespace wrapmmgr
{
	internal static unsafe class Module1
	{
		internal const int E_FAIL = unchecked((int)0x80004005);
		internal const int E_FILE_NOT_FOUND = unchecked((int)0x80070002);

		internal static void delete(void* p) { if (p != null) Marshal.FreeHGlobal((IntPtr)p); }

		// files
		internal static int MM_Open(string path, out _MM_FILE* file) { file = null; return E_FILE_NOT_FOUND; }
		internal static int MM_Close(_MM_FILE* file) { return 0; }
		internal static int MM_AttrIDFormat(_MM_FILE* file) { return E_FAIL; }
		internal static int MM_GetFileInfo(_MM_FILE* file) { return E_FAIL; }
		internal static int MM_Delete(string path) { return E_FILE_NOT_FOUND; }
		internal static int MM_GetNumDirEntries(string path, out uint count) { count = 0; return E_FILE_NOT_FOUND; }
		internal static int MM_GetDirListing(string path, System.Collections.Generic.List<WMmFileInfoEntry> entries) { return E_FILE_NOT_FOUND; }
		internal static int MM_ConvertValue(ushort fromUnit, ushort toUnit, float value, out float result)
		{
			result = value;
			return fromUnit == toUnit ? 0 : E_FAIL;
		}
		internal static float MM_GetValue(_FileProtocolData* data, int row, int col) { return float.NaN; }
		internal static long MM_GetTimeStamp(_FileProtocolData* data, int row) { return 0; }
		internal static _MEASTURBADDDATA* MM_GetTurbAddData(_TURBFileProtocolData* data) { return null; }
		internal static _MEASTURBVALUES* MM_GetTurbValues(_TURBFileProtocolData* data, int row) { return null; }
		internal static void* CopyOf<T>(T* p) where T : unmanaged
		{
			if (p == null) return null;
			T* copy = (T*)Marshal.AllocHGlobal(sizeof(T));
			*copy = *p;
			return copy;
		}
		internal static void CopyInto<T>(T* dst, void* src) where T : unmanaged
		{
			if (dst != null && src != null && dst != src) *dst = *(T*)src;
		}
		internal static void SetText(byte* dst, string value, int length, bool wide = true)
		{
			if (dst == null) return;
			value = (value ?? string.Empty).Length < length ? value ?? string.Empty : value.Substring(0, length - 1);
			for (int i = 0; i <= value.Length; i++)
			{
				char c = i < value.Length ? value[i] : '\0';
				if (wide) ((char*)dst)[i] = c; else dst[i] = (byte)c;
			}
		}
		internal static float KL_GetDensity(float pressure, float humidity, float temperature) { return float.NaN; }
		internal static _EEPCALINFO_KPRO* DEV_GetCalInfo(_devnative* dev) { return null; }
		internal static _EEPPRBPHYSVAL* DEV_GetPhysVals(_devnative* dev) { return null; }
		internal static ushort lk(uint physVal) { return 0; }
		internal static void lj(uint handle) { }
		internal static void IDClose(uint id) { }
		internal static void RAMDSK_UnLoadDriver(sbyte* name) { }

		// device and probe images
		internal static int DEV_Open(string path, out _devnative* dev) { dev = null; return E_FILE_NOT_FOUND; }
		internal static void fz(_devnative* dev) { }
		internal static _TOPTIONS* DEV_GetOptions(_devnative* dev) { return null; }
		internal static int fx(_eepimg* img) { return E_FAIL; }
		internal static string gb(_eepimg* img) { return ""; }
		internal static void gc(_eepimg* img, string value, uint maxLen) { }
		internal static string gd(_eepimg* img, uint index) { return ""; }
		internal static void ge(_eepimg* img, string value, uint maxLen, uint index) { }
		internal static byte gf(_eepimg* img) { return 0; }
		internal static ushort gg(_eepimg* img, uint index) { return 0; }
		internal static void gh(_eepimg* img, ushort value, uint index) { }
		internal static string gi(_eepimg* img, uint index) { return ""; }
		internal static void gj(_eepimg* img, string value, uint maxLen, uint index) { }
		internal static byte gk(_eepimg* img, uint index) { return 0; }
		internal static void gl(_eepimg* img, byte value, uint index) { }
		internal static ushort gm(_eepimg* img, uint index) { return 0; }
		internal static void gn(_eepimg* img, ushort value, uint index) { }
		internal static byte go(_eepimg* img) { return 0; }
		internal static byte gp(_eepimg* img, uint index) { return 0; }
		internal static void gq(_eepimg* img, byte value, uint index) { }
		internal static string gr(_eepimg* img, uint index) { return ""; }
		internal static void gs(_eepimg* img, string value, uint maxLen, uint index) { }
		internal static ushort gt(_eepimg* img, uint index) { return 0; }
		internal static void gu(_eepimg* img, ushort value, uint index) { }
		internal static byte gv(_eepimg* img, uint index) { return 0; }
		internal static void gw(_eepimg* img, byte value, uint index) { }
	}

	internal static unsafe class NativeHeap
	{
		internal static void Delete(void* p) { Module1.delete(p); }
	}
}
