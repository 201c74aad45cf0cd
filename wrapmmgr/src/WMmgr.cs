/*
 * Creates and copies typed elements (location, point, program, result, protocol and folder) as
 * files inside a folder path, and returns them opened as WMmFile subclasses. Each location, point
 * and program Add method has two forms. Given an existing source file, it goes through
 * CopyElement. Otherwise it builds default bytes from the matching content class and goes through
 * AddElement. Both helpers treat the target folder the same way: uppercase it, drop a trailing
 * ".ARG", ask GenFileName for a fresh name with a type prefix, put the bytes on disk, then Open
 * the file and cut its long name to 16 characters. The int status is passed back to the caller,
 * and the ref object is null when nothing of the expected subclass was opened.
 */
using System;

namespace wrapmmgr
{
	/// <summary>
	/// Every member number is an id used as it stands. The *_CALC members carry ids separate from
	/// their base values (for example WBGT and WBGT_CALC), so code must compare exact values and
	/// must not renumber members.
	/// </summary>
	public enum T480Physval : int
	{
		TIME_TRIGGER = 213,
		AWW_CALC = 16908756,
		AWW = 468,
		PPD_CALC = 16908755,
		PPD = 467,
		PMV_CALC = 16908754,
		PMV = 466,
		WBGTS_CALC = 16908753,
		WBGTS = 465,
		WBGT_CALC = 16908752,
		WBGT = 464,
		UNCERTAINTY_DENSITY = -2147413560,
		UNCERTAINTY_CHANNEL = -2147414578,
		POINTS_VERTICAL = -2147409970,
		POINTS_SQUARE = -2147409971,
		POINTS_SEMIAXIS = -2147409972,
		POINTS_HORIZONTAL = -2147409973,
		MEASUREMENT = -2147213366,
		IMMERSION_DEPTH = -2147480116,
		EDGE_SPACING_VERTICAL = -2147414581,
		EDGE_SPACING_SQUARE = -2147414582,
		EDGE_SPACING_HORIZONTAL = -2147414583,
		EDGE_SPACING_CIRCLE = -2147414584,
		AXIS = -2147409976,
		TURBULENCE = -2147475505,
		MEAN_TEMPERATURE = -2147483192,
		MEAN_FLOW_VELOCITY = -2147482424,
		DRAUGHT_RATING = -2147475511,
		SQUARE = 68867,
		RECTANGLE_B = 68869,
		RECTANGLE_A = 68868,
		NO_GEOMETRY = -2147414579,
		FLOW_RATE_CORRECTION_FACTOR = 73474,
		El_Leistung = 71680,
		Staurohrfaktor = 73473,
		DIAMETER = 68866,
		VELOCITY_CALC = 16909312,
		VELOCITY = 1024,
		PRESS_ABS = 771,
		PRESS_DIFF = 770,
		LUX = 5632,
		CO = 2306,
		CO2 = 2313,
		VOL_FLOW_NORM = 16909570,
		VOL_FLOW = 132354,
		RES_SURFACE = 133132,
		DP_AT = 131349,
		DEWPOINT_MIX = 131350,
		VOL_H2O = 135812,
		PARTIAL_H2O = 131861,
		PSYCHROMETERTEMP = 131341,
		ENTHALPY = 138241,
		HUM_MASS = 135813,
		ABSHUM = 135425,
		DEWPOINT = 131337,
		HUM = 512,
		TEMP_DIF = -2147352297,
		TEMP_INT2 = -2113928960,
		TEMP_INT1 = -2130706176,
		TEMP = 256,
		// NET/CET: their native ids are not available here; these values only keep them apart.
		NET = 469,
		NET_CALC = 16908757,
		CET = 470,
		CET_CALC = 16908758,
		// the probe's device-internal channels (052 T480Probe): ids not available here either
		PH_DevHum = 471,
		PH_DevPacDiff2 = 472,
		PH_DevPacDiff3 = 473,
		ZERO_ID = 0
	}

	public partial class WMmFolder : WMmFile
	{

        protected unsafe void *_m_pData;
        protected unsafe void *m_hData;

    }
	/// <summary>
	/// Device type ids. EEPDEVIDENT_INVALID (-1) lies outside the positive range taken by the other
	/// members.
	/// </summary>
	public enum _WE_DEVICETYPES : int
	{
		EEPDEVIDENT_KPRO_THANEMO = 43,
		EEPDEVIDENT_KPRO_THCOEFF = 42,
		EEPDEVIDENT_KPRO_TC = 41,
		EEPDEVIDENT_KPRO_PT100 = 40,
		EEPDEVIDENT_KPRO_LUX = 22,
		EEPDEVIDENT_KPRO_GLOB = 16,
		EEPDEVIDENT_KPRO_TURB = 15,
		EEPDEVIDENT_KPRO_13FLOW = 13,
		EEPDEVIDENT_KPRO_CO = 12,
		EEPDEVIDENT_KPRO_IAQ = 11,
		EEPDEVIDENT_KPRO_12HUM = 10,
		EEPDEVIDENT_KPRO_THERM = 9,
		EEPDEVIDENT_KPRO_16FAN = 8,
		EEPDEVIDENT_KPRO_INT = 2,
		EEPDEVIDENT_KPRO = 1,
		EEPDEVIDENT_INVALID = -1
	}

	public partial class WMmgr
    {
        /// <summary>
        /// Copies origFile under the "DIR" prefix when it names an existing file. A null, empty or
        /// missing origFile falls through to the three-argument overload instead. If the copy opens
        /// as something other than a WMmFolder, f becomes null but the status code is still
        /// returned.
        /// </summary>
        public static int AddFolder(string origFile, string szFilePath, string longName, ref WMmFolder f)
		{
			WMmFile copied;
			int result;
			if (!(String.IsNullOrEmpty(origFile)) && System.IO.File.Exists(origFile))
			{
				 copied = null; 
				 result = CopyElement(origFile, szFilePath, longName, "DIR", out copied);
				f = copied as WMmFolder;
				return result;
			}
			return AddFolder(szFilePath, longName, ref f);
		}
		/// <summary>
		/// Copies origFile with prefix "LOC" when it exists. A given but missing origFile is not an
		/// error; it silently yields a fresh element built from LocFile's default content. The
		/// other two-form Add methods below follow the same pattern with their own prefix and
		/// content class.
		/// </summary>
		public static int AddLocation(string origFile, string szFilePath, string longName, ref WMmLocation f)
		{
			WMmFile created, copied;
			LocFile content;
			int result;

			if (!(String.IsNullOrEmpty(origFile))
					 && System.IO.File.Exists(origFile))
			{ copied = null; result = CopyElement(origFile, szFilePath, longName, "LOC", out copied); f = copied as WMmLocation; return result; }
			content = new LocFile();
			created = null;
			// GetFileContent supplies the default bytes for a new location, and AddElement writes
			// them to disk unchanged.
			result = AddElement(szFilePath, longName, "LOC", content.GetFileContent(), out created);
			if (created != null) { f = created as WMmLocation; } else { f = null; }
			return result;
		}
		public static int AddLocation( string szFilePath, string longName, ref WMmLocation f)
		{
			WMmFile created;
			LocFile content = new LocFile();
			created = null;
			int result = AddElement(szFilePath, longName, "LOC", content.GetFileContent(), out created);
			// "as" gives null rather than throwing when the opened file is of another subclass, so
			// a nonnegative result can still come with a null f.
			if (created != null) { f = created as WMmLocation; } else { f = null; }
			return result;
		}
		public static int AddPoint(string origFile, string szFilePath, string longName, ref WMmPoint f)
		{
			WMmFile created, copied;
			PoiFile content;
			int result;

			if (!(String.IsNullOrEmpty(origFile))
					 && System.IO.File.Exists(origFile))
			{ copied = null; result = CopyElement(origFile, szFilePath, longName, "POI", out copied); f = copied as WMmPoint; return result; }
			content = new PoiFile();
			created = null;
			result = AddElement(szFilePath, longName, "POI", content.GetFileContent(), out created);
			if (created != null) { f = created as WMmPoint; } else { f = null; }
			return result;
		}
		public static int AddPoint(string szFilePath, string longName, ref WMmPoint f)
		{
			WMmFile created;
			PoiFile content = new PoiFile();
			created = null;
			int result = AddElement(szFilePath, longName, "POI", content.GetFileContent(), out created);
			if (created != null) { f = created as WMmPoint; } else { f = null; }
			return result;
		}
		public static int AddProg(string origFile, string szFilePath, string longName, ref WMmProg f)
		{
			WMmFile created, copied;
			PrgFile content = null;
			int result;

			if (!(String.IsNullOrEmpty(origFile))
					 && System.IO.File.Exists(origFile))
			{ copied = null; result = CopyElement(origFile, szFilePath, longName, "PRG", out copied); f = copied as WMmProg; return result; }
			content = new PrgFile();
			created = null;
			result = AddElement(szFilePath, longName, "PRG", content.GetFileContent(), out created);
			if (created != null) { f = created as WMmProg; } else { f = null; }
			return result;
		}
		public static int AddProg(string szFilePath, string longName, ref WMmProg f)
		{
			WMmFile created;
			PrgFile content = new PrgFile();
			created = null;
			int result = AddElement(szFilePath, longName, "PRG", content.GetFileContent(), out created);
			if (created != null) { f = created as WMmProg; } else { f = null; }
			return result;
		}
		public static int AddProgRlt(string origFile, string szFilePath, string longName, ref WMmProgRlt f)
		{
			WMmFile created, copied;
			RltFile content;
			int result;

			if (!(String.IsNullOrEmpty(origFile))
					 && System.IO.File.Exists(origFile))
			{ copied = null; result = CopyElement(origFile, szFilePath, longName, "RLT", out copied); f = copied as WMmProgRlt; return result; }
			content = new RltFile();
			created = null;
			result = AddElement(szFilePath, longName, "RLT", content.GetFileContent(), out created);
			if (created != null) { f = created as WMmProgRlt; } else { f = null; }
			return result;
		}
		public static int AddProgRlt(string szFilePath, string longName, ref WMmProgRlt f)
		{
			WMmFile created;
			RltFile content = new RltFile();
			created = null;
			int result = AddElement(szFilePath, longName, "RLT", content.GetFileContent(), out created);
			if (created != null) { f = created as WMmProgRlt; } else { f = null; }
			return result;
		}
		public static int AddProgRlt2(string origFile, string szFilePath, string longName, ref WMmProgRlt2 f)
		{
			WMmFile created, copied;
			RLT2File content;
			int result;

			if (!(String.IsNullOrEmpty(origFile))
					 && System.IO.File.Exists(origFile))
			{ copied = null; result = CopyElement(origFile, szFilePath, longName, "RLT2", out copied); f = copied as WMmProgRlt2; return result; }
			content = new RLT2File();
			created = null;
			result = AddElement(szFilePath, longName, "RLT2", content.GetFileContent(), out created);
			if (created != null) { f = created as WMmProgRlt2; } else { f = null; }
			return result;
		}
		public static int AddProgRlt2(string szFilePath, string longName, ref WMmProgRlt2 f)
		{
			WMmFile created;
			RLT2File content = new RLT2File();
			created = null;
			int result = AddElement(szFilePath, longName, "RLT2", content.GetFileContent(), out created);
			if (created != null) { f = created as WMmProgRlt2; } else { f = null; }
			return result;
		}
		public static int AddProgTurb(string origFile, string szFilePath, string longName, ref WMmProgTurb f)
		{
			WMmFile created, copied;
			TurFile content;
			int result;

			if (!(String.IsNullOrEmpty(origFile))
					 && System.IO.File.Exists(origFile))
			{ copied = null; result = CopyElement(origFile, szFilePath, longName, "TUR", out copied); f = copied as WMmProgTurb; return result; }
			content = new TurFile();
			created = null;
			result = AddElement(szFilePath, longName, "TUR", content.GetFileContent(), out created);
			if (created != null) { f = created as WMmProgTurb; } else { f = null; }
			return result;
		}
		public static int AddProgTurb(string szFilePath, string longName, ref WMmProgTurb f)
		{
			WMmFile created;
			TurFile content = new TurFile();
			created = null;
			int result = AddElement(szFilePath, longName, "TUR", content.GetFileContent(), out created);
			if (created != null) { f = created as WMmProgTurb; } else { f = null; }
			return result;
		}
		public static int AddProgWbgt(string origFile, string szFilePath, string longName, ref WMmProgWbgt f)
		{
			WMmFile created, copied;
			WbgFile content;
			int result;

			if (!(String.IsNullOrEmpty(origFile))
					 && System.IO.File.Exists(origFile))
			{ copied = null; result = CopyElement(origFile, szFilePath, longName, "WBG", out copied); f = copied as WMmProgWbgt; return result; }
			content = new WbgFile();
			created = null;
			result = AddElement(szFilePath, longName, "WBG", content.GetFileContent(), out created);
			if (created != null) { f = created as WMmProgWbgt; } else { f = null; }
			return result;
		}
		public static int AddProgWbgt(string szFilePath, string longName, ref WMmProgWbgt f)
		{
			WMmFile created;
			WbgFile content = new WbgFile();
			created = null;
			int result = AddElement(szFilePath, longName, "WBG", content.GetFileContent(), out created);
			if (created != null) { f = created as WMmProgWbgt; } else { f = null; }
			return result;
		}
		public static int AddProgPmv(string origFile, string szFilePath, string longName, ref WMmProgPmv f)
		{
			WMmFile created, copied;
			PmvFile content;
			int result;

			if (!(String.IsNullOrEmpty(origFile))
					 && System.IO.File.Exists(origFile))
			{ copied = null; result = CopyElement(origFile, szFilePath, longName, "PMV", out copied); f = copied as WMmProgPmv; return result; }
			content = new PmvFile();
			created = null;
			result = AddElement(szFilePath, longName, "PMV", content.GetFileContent(), out created);
			if (created != null) { f = created as WMmProgPmv; } else { f = null; }
			return result;
		}
		public static int AddProgPmv(string szFilePath, string longName, ref WMmProgPmv f)
		{
			WMmFile created;
			PmvFile content = new PmvFile();
			created = null;
			int result = AddElement(szFilePath, longName, "PMV", content.GetFileContent(), out created);
			if (created != null) { f = created as WMmProgPmv; } else { f = null; }
			return result;
		}
		/// <summary>
		/// Protocols can only be copied, never created empty. With no existing origFile, f is set
		/// to null and the fixed error code 0x80070057 is returned. Passing null as longName makes
		/// CopyElement skip setting LongName.
		/// </summary>
		public static int CopyProtocol(string origFile, string szFilePath, ref WMmFileProtocolBase f)
		{
			WMmFile copied; 
			if (!(String.IsNullOrEmpty(origFile))
					 && System.IO.File.Exists(origFile))
			{ copied = null; int result=CopyElement(origFile, szFilePath, null, "PRT", out copied); f = copied as WMmFileProtocolBase; return result; }
			f = null;
			return unchecked((int)0x80070057);
		}
		/// <summary>
		/// Forwards dwPhysVal to Module1.lk and returns its 16-bit result unchanged.
		/// </summary>
		public static UInt16 GetISOUnitbyPH(UInt32 dwPhysVal)
		{
            return Module1.lk(dwPhysVal);
		}

		/// <summary>
		/// FileMode.Create makes a new file or truncates an existing one, so an empty array leaves
		/// a zero-length file. Bytes go out one Write call at a time. The finally block closes the
		/// writer, then the stream, whether or not writing failed, and any exception reaches the
		/// caller unchanged.
		/// </summary>
		private static void WriteBytesToFile(byte[] fileContent, string fileName)
		{
			System.IO.FileStream stream = new System.IO.FileStream(fileName, System.IO.FileMode.Create);
			System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);
			try
			{
				for (int index = 0; index < fileContent.Length; index++)
				{
					writer.Write(fileContent[index]);
				}
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				writer.Close();
				stream.Close();
			}
		}

		/// <summary>
		/// Builds a new element from in-memory content. Example: szFilePath "c:\data\site.arg"
		/// becomes folder "C:\DATA\SITE", the name from GenFileName is joined to it, a directory
		/// named after that file without its extension is created next to it, and the bytes are
		/// written into the file. longName must not be null whenever Open yields a file, because
		/// its Length is read.
		/// </summary>
		private static int AddElement(string szFilePath, string longName, string fnamePrefix, byte[] fileContent, out WMmFile f)
		{
			string strFolderPath; WMmFile file;
			string strFileName, strLongName;
			string strNewFileName = null;

			strFolderPath = szFilePath.ToUpper();
			// Uppercasing first lets ".arg" in any letter case match. Only a trailing suffix is
			// removed; ".ARG" elsewhere in the path stays.
			if (strFolderPath.EndsWith(".ARG")) strFolderPath=strFolderPath.Substring(0,strFolderPath.Length-4);
			GenFileName(strFolderPath, out strNewFileName, fnamePrefix);

			strFileName = System.IO.Path.Combine(strFolderPath, strNewFileName);
            // Directory.CreateDirectory also creates every missing parent, which is what brings
            // the element folder itself into being before WriteBytesToFile writes into it.
            System.IO.Directory.CreateDirectory( System.IO.Path.Combine(strFolderPath, System.IO.Path.GetFileNameWithoutExtension(strNewFileName) ) );
            WriteBytesToFile(fileContent, strFileName);
			file = null;
			// Open's status is what AddElement returns, and f stays null when Open produced no
			// file.
			int result = Open( out file, strFileName);
			if (file != null)
			{
				strLongName = longName;
				// Long names are cut to 16 characters, the same figure as
				// Wt480.FileLongNameMaxLength. A 20-character name keeps only its first 16.
				if (longName.Length > 16) strLongName = longName.Substring(0, 16);
				file.LongName = strLongName;
			}
			f = file;
			return result;
		}

		/// <summary>
		/// Unlike AddElement, it creates the target folder up front and stops when GenFileName
		/// returns a negative code, returning that code with f null. File.Copy is called without
		/// overwrite, so an existing target name throws IOException instead of replacing the file.
		/// </summary>
		private static int CopyElement(string origFile, string szFilePath, string longName, string fnamePrefix, out WMmFile f)
		{
			string strFolderPath;
			WMmFile file;
			int hr;
			string strFileName, strLongName;
			string strNewFileName = null;

			strFolderPath = szFilePath.ToUpper();
			if (strFolderPath.EndsWith(".ARG")) strFolderPath = strFolderPath.Substring(0, strFolderPath.Length - 4);
			// CreateDirectory does nothing if the folder already exists and creates any missing
			// parents.
			System.IO.Directory.CreateDirectory(strFolderPath);

			hr = GenFileName(strFolderPath, out strNewFileName, fnamePrefix);

			if (hr >= 0)
			{ 

			strFileName = System.IO.Path.Combine(strFolderPath, strNewFileName);
			System.IO.File.Copy(origFile, strFileName);
			file = null;
			hr=Open(out file, strFileName);
			// A null longName is allowed here and leaves LongName as Open left it; CopyProtocol
			// relies on this.
			if (file != null && longName!=null)
			{
				strLongName = longName;
				if (longName.Length > 16) strLongName = longName.Substring(0, 16);
				file.LongName = strLongName;
			}
			f = file;
			}
			else
			{
				f = null;
			}
			// hr is either GenFileName's negative code or, after a copy, Open's result.
			return hr;
		}
	}
}


namespace wrapmmgr
{
	public partial class Fw2009KlimalibFunctions
	{
	}
}
