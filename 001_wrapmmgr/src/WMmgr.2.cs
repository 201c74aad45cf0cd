using System;
using System.Collections.Generic;

namespace wrapmmgr
{
	// The other half of the wrapper: each member hands over to the native mmgrw32 layer (Module1).
	public partial class WMmgr
	{
		public static unsafe int Open(out WMmFile f, string szFilePath)
		{
			_MM_FILE* h;
			int hr = Module1.MM_Open(szFilePath, out h);
			f = hr >= 0 ? new WMmFile(h) : null;
			return hr;
		}

		public static int AddFolder(string szFilePath, string longName, ref WMmFolder f)
		{
			WMmFile created;
			int result = AddElement(szFilePath, longName, "DIR", new byte[0], out created);
			f = created as WMmFolder;
			return result;
		}

		public static int Delete(string szFilePath)
		{
			return Module1.MM_Delete(szFilePath);
		}

		public static int GetNumDirEntries(string szFilePath, ref uint count)
		{
			return Module1.MM_GetNumDirEntries(szFilePath, out count);
		}

		public static int GetDirListing(string szFilePath, ref List<WMmFileInfoEntry> entries)
		{
			return Module1.MM_GetDirListing(szFilePath, entries);
		}

		public static int ConvertValue(ushort fromUnit, ushort toUnit, float value, ref float result)
		{
			return Module1.MM_ConvertValue(fromUnit, toUnit, value, out result);
		}

		public static List<T480Physval> GetAllPhysVals()
		{
			return new List<T480Physval>();
		}

		public static List<UInt16> GetUnitsForPhysVal(T480Physval physVal)
		{
			return new List<UInt16>();
		}

		private static int GenFileName(string szPath, out string fileName, string prefix)
		{
			int n = 0;
			do { fileName = prefix + (++n).ToString("D5"); }
			while (System.IO.File.Exists(System.IO.Path.Combine(szPath, fileName)));
			return 0;
		}
	}

	public partial class WMmFile
	{
		protected WMmFile() { }

		public string LongName { get; set; }
	}
}
