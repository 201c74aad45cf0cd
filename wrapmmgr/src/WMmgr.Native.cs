/*
 * Static calls that open, add, delete, list and convert elements through the native Module1 layer,
 * passing back its int status. Open treats a negative status as failure and chains three native
 * steps: it opens the path, reads the file info, then builds the managed type named in that info
 * and attaches the handle and data block to it. The _Attach overrides of the folder and protocol
 * wrappers also keep the data pointer.
 */
using System;
using System.Collections.Generic;

namespace wrapmmgr
{
	// The other half of the wrapper: each member hands over to the native mmgrw32 layer (Module1).
	public partial class WMmgr
	{
		/// <summary>Opens an element as the wrapper class of its kind (WMmFileInfoEntry.ManagedType) with its data.</summary>
		public static unsafe int Open(out WMmFile f, string szFilePath)
		{
			_MM_FILE* h;
			WMmFileInfoEntry entry;
			f = null;
			int hr = Module1.MM_Open(szFilePath, out h);
			if (hr < 0) return hr;
			hr = Module1.MM_GetFileInfo(h, out entry);
			if (hr < 0)
			{
				// When the info cannot be read, the handle is closed here because no wrapper will
				// own it.
				Module1.MM_Close(h);
				return hr;
			}
			// nonPublic is true because WMmFile's constructor is protected.
			f = (WMmFile)Activator.CreateInstance(entry.ManagedType, true);
			f._Attach(h, Module1.MM_GetData(h));
			f.LongName = entry.LongName;
			return hr;
		}

		public static int AddFolder(string szFilePath, string longName, ref WMmFolder f)
		{
			WMmFile created;
			int result = AddElement(szFilePath, longName, "DIR", new byte[0], out created);
			// f becomes null when the created element is not a WMmFolder.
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
			// Counts from 1 with five digits, e.g. prefix "P" gives P00001, then P00002, and so on
			// until no such file exists in szPath; the status returned is always 0.
			do { fileName = prefix + (++n).ToString("D5"); }
			while (System.IO.File.Exists(System.IO.Path.Combine(szPath, fileName)));
			return 0;
		}
	}

	public partial class WMmFile
	{
		protected WMmFile() { }

		public string LongName { get; set; }

		/// <summary>Takes an open element and its data block (a folder has none).</summary>
		internal virtual unsafe void _Attach(void* hFile, void* data)
		{
			m_hFile = hFile;
		}
	}

	public partial class WMmFolder
	{
		internal override unsafe void _Attach(void* hFile, void* data)
		{
			base._Attach(hFile, data);
			_m_pData = data;
		}
	}

	public partial class WMmFileProtocolBase
	{
		internal override unsafe void _Attach(void* hFile, void* data)
		{
			base._Attach(hFile, data);
			_m_pData = data;
		}
	}
}
