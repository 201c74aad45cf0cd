// Stand-in for the native mmgrw32 code that the C++/CLI wrapper wrapmmgr links statically (Module1.*, NativeHeap):
// the 480's memory (its protocol tree) and its device and probe images. The real native library and the
// instrument's file formats aren't available here; this stand-in keeps a device in a plain text form of its own,
// written from what wrapmmgr asks for:
//
//   <device>/system/device     the device image
//   <device>/system/probe*     one image per probe
//   <device>/NAME.ARG          an element of the memory; its children lie in the folder <device>/NAME/, and so on
//                              down (the root <device>/.ARG has its children in <device>/ itself)
//
// Every image and element is a UTF-8 text file of key=value lines; a key missing reads as empty or 0.
// An element names its kind and long name, then its data under the property names of wrapmmgr's class for it:
//   type=DIR (folder), LOC (location: _WMEASLOCATIONDATA), POI (point: _WMEASPOINTDATA), PRG (program:
//        _WMEASPROGDATA) or PRT (protocol: _WMEASPROTOCOLHEADER's tTimeStamp, the program's fields, MeasLocName,
//        MeasPtName, MeasProgName)
//   name=<long name>
// A protocol has one line per channel and one per record (times as yyyy-MM-ddTHH:mm:ss, numbers invariant, NaN
// for a value not measured):
//   column=<probe serial>;<physical value id>;<unit>;<view unit>;<exponent>;<alias>
//   row=<time>;<value of the 1st channel>;<value of the 2nd channel>...
// An image holds Wt480dev's values under their member names (Sysname=, Password=, PasswordActive=, Language=, ...,
// LastService=, ViewUnit.<physical value id>=, AccuInfo.Capacity=, ClockOffset=<seconds the clock runs ahead>),
// its parts under <member>.<property> (DeviceOwner.ucszCity=, EnergyManager.wAutoOff=, PrintSettings.bPrintParam=)
// and its live values as OnlineValue=<probe serial>;<physical value id>;<unit>;<exponent>;<value>.
// A probe image holds Wt480Probe's Serialnumber=, DeviceID=, FirmwareVersion=, FirmwareBuildNumber=, AliasName=,
// DeviceOptions.byDeviceType=, PhysVals=<id>;<id>... and its adjustments CalInfo.byChannels= and
// CalInfo.<n>.<property of _WTCALINFO>= (fTargetValues and fMeteredValues as six values separated by ';').
// Other kinds of protocols (duct, turbulence, PMV, WBGT) are not held; no unit table either: ISO units read as
// unknown and conversions between two different units fail.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace wrapmmgr
{
	internal static unsafe class Module1
	{
		internal const int S_OK = 0;
		internal const int E_FAIL = unchecked((int)0x80004005);
		internal const int E_FILE_NOT_FOUND = unchecked((int)0x80070002);

		// where the wrapper reads a device's image and a protocol's column records and value table
		private const int ImageOffset = 288;
		private const int ColumnOffset = 702, ColumnSize = 111, MaxColumns = 25, TableOffset = 3781;
		// the program's Unit.Unknown: readers then keep the unit stored with the data
		private const ushort UnknownUnit = 20001;
		// the kinds held, with the file type codes the wrapper maps to its classes (WMmFileInfoEntry.ManagedType)
		private static readonly string[] Kinds = { "DIR", "PRT", "PRG", "LOC", "POI" };
		private static readonly ushort[] KindCodes = { 0x8000, 0x02, 0x8001, 0x8003, 0x8004 };

		#region memory and handles

		private static readonly Dictionary<uint, object> Handles = new Dictionary<uint, object>();
		private static uint _lastHandle;

		/// <summary>A zeroed block (freed by delete).</summary>
		internal static void* Alloc(int size)
		{
			byte* p = (byte*)Marshal.AllocHGlobal(size);
			for (int i = 0; i < size; i++) p[i] = 0;
			return p;
		}

		internal static void delete(void* p) { if (p != null) Marshal.FreeHGlobal((IntPtr)p); }

		private static uint Register(object o)
		{
			lock (Handles) { Handles[++_lastHandle] = o; return _lastHandle; }
		}

		private static T Lookup<T>(uint handle) where T : class
		{
			object o;
			lock (Handles) { return Handles.TryGetValue(handle, out o) ? o as T : null; }
		}

		/// <summary>Releases what a handle stands for.</summary>
		internal static void lj(uint handle)
		{
			object o;
			lock (Handles)
			{
				if (!Handles.TryGetValue(handle, out o)) return;
				Handles.Remove(handle);
			}
			var disposable = o as IDisposable;
			if (disposable != null) disposable.Dispose();
		}

		internal static void IDClose(uint id) { lj(id); }
		internal static void RAMDSK_UnLoadDriver(sbyte* name) { }

		#endregion

		#region the text form

		/// <summary>One file of the stand-in's form: its key=value lines in their order.</summary>
		private sealed class TextImage
		{
			internal readonly string Path;
			private readonly List<string> _lines;

			private TextImage(string path) { Path = path; _lines = File.ReadAllLines(path).ToList(); }

			internal static TextImage Load(string path) { return File.Exists(path) ? new TextImage(path) : null; }

			internal string this[string key]
			{
				get { return All(key).FirstOrDefault(); }
				set
				{
					int i = _lines.FindIndex(l => l.StartsWith(key + "=", StringComparison.Ordinal));
					if (i < 0) _lines.Add(key + "=" + value); else _lines[i] = key + "=" + value;
				}
			}

			internal IEnumerable<string> All(string key)
			{
				return _lines.Where(l => l.StartsWith(key + "=", StringComparison.Ordinal)).Select(l => l.Substring(key.Length + 1));
			}

			internal IEnumerable<string> Keys { get { return _lines.Where(l => l.IndexOf('=') > 0).Select(l => l.Substring(0, l.IndexOf('='))); } }

			internal string Kind { get { return this["type"]; } }

			internal void Save() { File.WriteAllLines(Path, _lines); }
		}

		private static string Local(string path)
		{
			return System.IO.Path.DirectorySeparatorChar == '\\' ? path : path.Replace('\\', System.IO.Path.DirectorySeparatorChar);
		}

		private static readonly Type[] Plain = { typeof(string), typeof(byte), typeof(sbyte), typeof(short), typeof(ushort), typeof(int), typeof(uint), typeof(float), typeof(DateTime) };

		private static object Parse(string text, Type type)
		{
			if (type == typeof(DateTime)) return DateTime.Parse(text, CultureInfo.InvariantCulture);
			return type == typeof(string) ? text : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}

		/// <summary>A value of the text, or the type's zero (for a time the file-time zero, 1601) when it has none.</summary>
		private static object Value(string text, Type type)
		{
			object zero = type == typeof(DateTime) ? DateTime.FromFileTimeUtc(0) : type == typeof(string) ? text : Activator.CreateInstance(type);
			try { return string.IsNullOrEmpty(text) ? zero : Parse(text, type); }
			catch (Exception e) when (e is FormatException || e is OverflowException || e is InvalidCastException) { return zero; }
		}

		private static T Value<T>(string text) { return (T)Value(text, typeof(T)); }

		private static string Format(object value)
		{
			return value is DateTime ? ((DateTime)value).ToString("s", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		/// <summary>The plain properties of wrapmmgr's class over a block: the text's keys are their names.</summary>
		private static IEnumerable<PropertyInfo> Fields(object over)
		{
			return over.GetType().GetProperties().Where(p => p.CanRead && p.CanWrite && Plain.Contains(p.PropertyType));
		}

		/// <summary>Sets the block under a wrapper object from the text.</summary>
		private static void Fill(object over, TextImage text, string prefix)
		{
			foreach (var field in Fields(over))
			{
				string value = text[prefix + field.Name];
				if (value != null) field.SetValue(over, Value(value, field.PropertyType));
			}
		}

		private static void Keep(object over, TextImage text, string prefix)
		{
			foreach (var field in Fields(over))
			{
				text[prefix + field.Name] = Format(field.GetValue(over));
			}
		}

		/// <summary>A wrapper object over memory it must not free.</summary>
		private static T Borrowed<T>(T over) where T : class
		{
			GC.SuppressFinalize(over);
			return over;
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

		#endregion

		#region the memory's elements

		/// <summary>A protocol's records and channel parameters, referred to from its data block.</summary>
		private sealed class ValueTable : IDisposable
		{
			internal List<string[]> Rows;
			internal _MEAS_PARAM* Params;
			public void Dispose() { delete(Params); Params = null; }
		}

		private static ushort KindCode(string kind)
		{
			int i = Array.IndexOf(Kinds, kind);
			return i < 0 ? (ushort)0 : KindCodes[i];
		}

		private static WMmFileInfoEntry Entry(TextImage text)
		{
			IntPtr path = Marshal.StringToHGlobalAnsi(text.Path), name = Marshal.StringToHGlobalUni(text["name"] ?? string.Empty);
			try { return new WMmFileInfoEntry(KindCode(text.Kind), (sbyte*)path, (char*)name); }
			finally { Marshal.FreeHGlobal(path); Marshal.FreeHGlobal(name); }
		}

		/// <summary>The elements in the folder an element stands for, in the order of their file names.</summary>
		private static List<TextImage> Children(string path)
		{
			string folder = Local(path);
			if (folder.EndsWith(".ARG", StringComparison.OrdinalIgnoreCase)) folder = folder.Substring(0, folder.Length - 4);
			if (!Directory.Exists(folder)) return null;
			return Directory.GetFiles(folder, "*")
				.Where(f => f.EndsWith(".ARG", StringComparison.OrdinalIgnoreCase) && Path.GetFileName(f).Length > 4)
				.OrderBy(f => f, StringComparer.Ordinal)
				.Select(TextImage.Load)
				.Where(t => KindCode(t.Kind) != 0)
				.ToList();
		}

		internal static int MM_Open(string path, out _MM_FILE* file)
		{
			file = null;
			var text = TextImage.Load(Local(path));
			if (text == null) return E_FILE_NOT_FOUND;
			if (KindCode(text.Kind) == 0) return E_FAIL;
			file = (_MM_FILE*)Alloc(sizeof(_MM_FILE));
			file->hElement = Register(text);
			return S_OK;
		}

		internal static int MM_Close(_MM_FILE* file)
		{
			if (file == null) return E_FAIL;
			lj(file->hElement);
			delete(file);
			return S_OK;
		}

		internal static int MM_AttrIDFormat(_MM_FILE* file) { return E_FAIL; }

		internal static int MM_GetFileInfo(_MM_FILE* file, out WMmFileInfoEntry entry)
		{
			var text = file == null ? null : Lookup<TextImage>(file->hElement);
			entry = text == null ? null : Entry(text);
			return text == null ? E_FAIL : S_OK;
		}

		/// <summary>A new block with an element's data (the caller frees it), null for a folder.</summary>
		internal static void* MM_GetData(_MM_FILE* file)
		{
			var text = file == null ? null : Lookup<TextImage>(file->hElement);
			void* data = null;
			switch (text == null ? null : text.Kind)
			{
				case "LOC": Fill(Borrowed(new _WMEASLOCATIONDATA { _m_pData = data = Alloc(sizeof(_MEASLOCATIONDATA)) }), text, ""); break;
				case "POI": Fill(Borrowed(new _WMEASPOINTDATA { _m_pData = data = Alloc(sizeof(_MEASPOINTDATA)) }), text, ""); break;
				case "PRG": Fill(Borrowed(new _WMEASPROGDATA { _m_pData = data = Alloc(sizeof(_MEASPROGDATA)) }), text, ""); break;
				case "PRT": data = Protocol(text); break;
			}
			return data;
		}

		private static _MEASPROTOCOLHEADER* Protocol(TextImage text)
		{
			var columns = text.All("column").Take(MaxColumns).Select(c => c.Split(';')).ToList();
			var table = new ValueTable { Rows = text.All("row").Select(r => r.Split(';')).ToList() };
			var header = (_MEASPROTOCOLHEADER*)Alloc(sizeof(_MEASPROTOCOLHEADER));
			Fill(Borrowed(new _WMEASPROTOCOLHEADER { _m_pData = header }), text, "");
			Fill(Borrowed(new _WMEASPROGDATA { _m_pData = &header->tMeasProgData }), text, "");
			header->dwNumRecords = table.Rows.Count;
			header->dwNumParams = columns.Count;
			SetText((byte*)header->ucszMeasLocName, text["MeasLocName"], 17);
			SetText((byte*)header->ucszMeasPtName, text["MeasPtName"], 17);
			SetText((byte*)header->ucszMeasProgName, text["MeasProgName"], 17);
			table.Params = (_MEAS_PARAM*)Alloc(columns.Count * sizeof(_MEAS_PARAM));
			header->pMeasParams = table.Params;
			for (int i = 0; i < columns.Count; i++)
			{
				string[] c = columns[i].Concat(Enumerable.Repeat(string.Empty, 6)).ToArray();
				var param = Borrowed(new _WMEAS_PARAM { _m_pData = table.Params + i });
				param.dwSerialNumber = Value<uint>(c[0]);
				param.dwPhysVal = Value<uint>(c[1]);
				param.wUnit = Value<ushort>(c[2]);
				param.wViewUnit = Value<ushort>(c[3]);
				param.byExp = Value<sbyte>(c[4]);
				SetText((byte*)&table.Params[i].tAliasSet, c[5], 9, false);
				byte* record = (byte*)header + ColumnOffset + ColumnSize * i;
				*(uint*)record = param.dwSerialNumber;
				SetText(record + 8, c[5], 9, false);
				*(ushort*)(record + 22) = param.wUnit;
			}
			*(uint*)((byte*)header + TableOffset) = Register(table);
			return header;
		}

		private static ValueTable Table(_FileProtocolData* data)
		{
			return data == null ? null : Lookup<ValueTable>(*(uint*)((byte*)data + TableOffset));
		}

		internal static float MM_GetValue(_FileProtocolData* data, int row, int col)
		{
			var table = Table(data);
			if (table == null || row < 0 || row >= table.Rows.Count || col < 0 || col + 1 >= table.Rows[row].Length) return float.NaN;
			return Value<float>(table.Rows[row][col + 1]);
		}

		internal static long MM_GetTimeStamp(_FileProtocolData* data, int row)
		{
			var table = Table(data);
			return table == null || row < 0 || row >= table.Rows.Count ? 0 : Value<DateTime>(table.Rows[row][0]).ToFileTimeUtc();
		}

		internal static int MM_GetNumDirEntries(string path, out uint count)
		{
			var children = Children(path);
			count = children == null ? 0u : (uint)children.Count;
			return children == null ? E_FILE_NOT_FOUND : S_OK;
		}

		internal static int MM_GetDirListing(string path, List<WMmFileInfoEntry> entries)
		{
			var children = Children(path);
			if (children == null) return E_FILE_NOT_FOUND;
			entries.AddRange(children.Select(Entry));
			return S_OK;
		}

		internal static int MM_Delete(string path)
		{
			path = Local(path);
			if (!File.Exists(path)) return E_FILE_NOT_FOUND;
			File.Delete(path);
			string folder = path.Substring(0, path.Length - Path.GetExtension(path).Length);
			if (Directory.Exists(folder)) Directory.Delete(folder, true);
			return S_OK;
		}

		internal static int MM_ConvertValue(ushort fromUnit, ushort toUnit, float value, out float result)
		{
			result = value;
			return fromUnit == toUnit ? S_OK : E_FAIL;
		}

		internal static ushort lk(uint physVal) { return UnknownUnit; }

		internal static _MEASTURBADDDATA* MM_GetTurbAddData(_TURBFileProtocolData* data) { return null; }
		internal static _MEASTURBVALUES* MM_GetTurbValues(_TURBFileProtocolData* data, int row) { return null; }
		internal static float KL_GetDensity(float pressure, float humidity, float temperature) { return float.NaN; }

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

		#endregion

		#region device and probe images

		/// <summary>An open image: its text, and the adjustment and physical value blocks the wrapper works on.</summary>
		private sealed class DeviceImage : IDisposable
		{
			internal TextImage Text;
			internal _EEPCALINFO_KPRO* CalInfo;
			internal _EEPPRBPHYSVAL* PhysVals;

			public void Dispose()
			{
				if (CalInfo != null) delete(CalInfo->pCalInfo);
				if (PhysVals != null) delete(PhysVals->pPhysVals);
				delete(CalInfo);
				delete(PhysVals);
				CalInfo = null;
				PhysVals = null;
			}
		}

		private static DeviceImage Image(_eepimg* img) { return img == null ? null : Lookup<DeviceImage>(*(uint*)img); }
		private static DeviceImage Image(_devnative* dev) { return dev == null ? null : Image((_eepimg*)((byte*)dev + ImageOffset)); }

		internal static int DEV_Open(string path, out _devnative* dev)
		{
			dev = null;
			var text = TextImage.Load(Local(path));
			if (text == null) return E_FILE_NOT_FOUND;
			dev = (_devnative*)Alloc(sizeof(_devnative));
			*(uint*)((byte*)dev + ImageOffset) = Register(new DeviceImage { Text = text });
			return S_OK;
		}

		internal static void fz(_devnative* dev) { }

		/// <summary>Writes the image back to its file.</summary>
		internal static int fx(_eepimg* img)
		{
			var image = Image(img);
			if (image == null) return E_FAIL;
			if (image.CalInfo != null)
			{
				image.Text["CalInfo.byChannels"] = Format(image.CalInfo->byChannels);
				for (int i = 0; i < image.CalInfo->byEntries; i++)
				{
					string prefix = "CalInfo." + i + ".";
					var cal = Borrowed(new _WTCALINFO { _m_pData = image.CalInfo->pCalInfo + i });
					Keep(cal, image.Text, prefix);
					image.Text[prefix + "fTargetValues"] = string.Join(";", Enumerable.Range(0, 6).Select(n => Format(cal.get_fTargetValues(n))));
					image.Text[prefix + "fMeteredValues"] = string.Join(";", Enumerable.Range(0, 6).Select(n => Format(cal.get_fMeteredValues(n))));
				}
			}
			image.Text.Save();
			return S_OK;
		}

		/// <summary>A value of the image under its name, null when the image has none.</summary>
		private static string DEV_GetValue(_eepimg* img, string name)
		{
			var image = Image(img);
			return image == null ? null : image.Text[name];
		}

		private static void DEV_SetValue(_eepimg* img, string name, string value)
		{
			var image = Image(img);
			if (image != null) image.Text[name] = value;
		}

		/// <summary>A value of the image under the name of the Wt480dev member that holds it (0 or empty when missing).</summary>
		internal static T DEV_Get<T>(_eepimg* img, string name) { return Value<T>(DEV_GetValue(img, name)); }
		internal static void DEV_Set(_eepimg* img, string name, object value) { DEV_SetValue(img, name, Format(value)); }

		private static string Key(string name, uint index) { return index == 0 ? name : name + "." + index; }
		private static string GetText(_eepimg* img, string name, uint index) { return DEV_GetValue(img, Key(name, index)) ?? string.Empty; }
		private static void SetString(_eepimg* img, string name, uint index, string value, uint maxLen)
		{
			value = value ?? string.Empty;
			DEV_SetValue(img, Key(name, index), value.Length > maxLen ? value.Substring(0, (int)maxLen) : value);
		}
		private static T Get<T>(_eepimg* img, string name, uint index) { return DEV_Get<T>(img, Key(name, index)); }
		private static void Set(_eepimg* img, string name, uint index, object value) { DEV_Set(img, Key(name, index), value); }

		internal static string gb(_eepimg* img) { return GetText(img, "Sysname", 0); }
		internal static void gc(_eepimg* img, string value, uint maxLen) { SetString(img, "Sysname", 0, value, maxLen); }
		internal static string gd(_eepimg* img, uint index) { return GetText(img, "AliasName", index); }
		internal static void ge(_eepimg* img, string value, uint maxLen, uint index) { SetString(img, "AliasName", index, value, maxLen); }
		internal static byte gf(_eepimg* img) { return Get<byte>(img, "byNumOfRows", 0); }
		internal static ushort gg(_eepimg* img, uint index) { return Get<ushort>(img, "PrbUsrStgsFlags", index); }
		internal static void gh(_eepimg* img, ushort value, uint index) { Set(img, "PrbUsrStgsFlags", index, value); }
		internal static string gi(_eepimg* img, uint index) { return GetText(img, "ActiveMeasPoint", index); }
		internal static void gj(_eepimg* img, string value, uint maxLen, uint index) { SetString(img, "ActiveMeasPoint", index, value, maxLen); }
		internal static byte gk(_eepimg* img, uint index) { return Get<byte>(img, "DateFormat__byDateOrder", index); }
		internal static void gl(_eepimg* img, byte value, uint index) { Set(img, "DateFormat__byDateOrder", index, value); }
		internal static ushort gm(_eepimg* img, uint index) { return Get<ushort>(img, "DateFormat__Separator", index); }
		internal static void gn(_eepimg* img, ushort value, uint index) { Set(img, "DateFormat__Separator", index, value); }
		internal static byte go(_eepimg* img) { return Get<byte>(img, "TimeFormat", 0); }
		internal static byte gp(_eepimg* img, uint index) { return Get<byte>(img, "PasswordActive", index); }
		internal static void gq(_eepimg* img, byte value, uint index) { Set(img, "PasswordActive", index, value); }
		internal static string gr(_eepimg* img, uint index) { return GetText(img, "Password", index); }
		internal static void gs(_eepimg* img, string value, uint maxLen, uint index) { SetString(img, "Password", index, value, maxLen); }
		internal static ushort gt(_eepimg* img, uint index) { return Get<ushort>(img, "Language", index); }
		internal static void gu(_eepimg* img, ushort value, uint index) { Set(img, "Language", index, value); }
		internal static byte gv(_eepimg* img, uint index) { return Get<byte>(img, "ISO_US", index); }
		internal static void gw(_eepimg* img, byte value, uint index) { Set(img, "ISO_US", index, value); }

		/// <summary>Sets a part of the image (owner, energy manager, ...) under wrapmmgr's object for it from the image.</summary>
		internal static int DEV_GetPart(_eepimg* img, string part, object over)
		{
			return OnImage(Image(img), text => Fill(over, text, part + "."));
		}

		internal static int DEV_SetPart(_eepimg* img, string part, object over)
		{
			return over == null ? E_FAIL : OnImage(Image(img), text => Keep(over, text, part + "."));
		}

		private static int OnImage(DeviceImage image, Action<TextImage> work)
		{
			if (image == null) return E_FAIL;
			work(image.Text);
			return S_OK;
		}

		/// <summary>The device's clock: the image keeps how far it runs ahead of this computer's clock.</summary>
		internal static DateTime DEV_GetTime(_eepimg* img)
		{
			return DateTime.Now.AddSeconds(DEV_Get<double>(img, "ClockOffset"));
		}

		internal static int DEV_SetTime(_eepimg* img, DateTime time)
		{
			DEV_Set(img, "ClockOffset", Math.Round((time - DateTime.Now).TotalSeconds));
			return fx(img);
		}

		/// <summary>The device's live values, read afresh from its image.</summary>
		internal static int DEV_GetOnlineValues(_eepimg* img, List<WMmOnlineValue> values)
		{
			var image = Image(img);
			var text = image == null ? null : TextImage.Load(image.Text.Path);
			if (text == null) return E_FAIL;
			foreach (var line in text.All("OnlineValue"))
			{
				string[] v = line.Split(';').Concat(Enumerable.Repeat(string.Empty, 5)).ToArray();
				values.Add(new WMmOnlineValue(Value<float>(v[4]), Value<short>(v[2]), Value<short>(v[3]), Value<uint>(v[1]), Value<uint>(v[0])));
			}
			return S_OK;
		}

		/// <summary>The probe images beside a device image.</summary>
		internal static int DEV_GetProbeList(string devicePath, List<Wt480ProbeInfo> probes)
		{
			string folder = Path.GetDirectoryName(Local(devicePath));
			if (!Directory.Exists(folder)) return E_FILE_NOT_FOUND;
			foreach (var file in Directory.GetFiles(folder, "probe*").OrderBy(f => f, StringComparer.Ordinal))
			{
				var text = TextImage.Load(file);
				probes.Add(new Wt480ProbeInfo(file, Value<uint>(text["Serialnumber"]), Value<ushort>(text["DeviceID"]), Value<ushort>(text["FirmwareVersion"]), Value<ushort>(text["FirmwareBuildNumber"])));
			}
			return S_OK;
		}

		internal static _TOPTIONS* DEV_GetOptions(_devnative* dev)
		{
			var image = Image(dev);
			if (image == null) return null;
			var options = (_TOPTIONS*)Alloc(sizeof(_TOPTIONS));
			Fill(Borrowed(new _WTOPTIONS { _m_pData = options }), image.Text, "DeviceOptions.");
			return options;
		}

		/// <summary>The probe's adjustments, kept with the image until it is closed and written back by fx.</summary>
		internal static _EEPCALINFO_KPRO* DEV_GetCalInfo(_devnative* dev)
		{
			var image = Image(dev);
			if (image == null) return null;
			if (image.CalInfo == null)
			{
				var indexes = image.Text.Keys.Where(k => k.StartsWith("CalInfo.", StringComparison.Ordinal)).Select(k => k.Split('.')[1]).Where(n => n.All(char.IsDigit)).Select(int.Parse);
				int entries = Math.Max(indexes.DefaultIfEmpty(-1).Max() + 1, PhysValIds(image).Length);
				image.CalInfo = (_EEPCALINFO_KPRO*)Alloc(sizeof(_EEPCALINFO_KPRO));
				image.CalInfo->pCalInfo = (_TCALINFO*)Alloc(Math.Max(1, entries) * sizeof(_TCALINFO));
				image.CalInfo->byEntries = (byte)entries;
				image.CalInfo->byChannels = image.Text["CalInfo.byChannels"] == null ? (byte)entries : Value<byte>(image.Text["CalInfo.byChannels"]);
				for (int i = 0; i < image.CalInfo->byEntries; i++)
				{
					string prefix = "CalInfo." + i + ".";
					var cal = Borrowed(new _WTCALINFO { _m_pData = image.CalInfo->pCalInfo + i });
					Fill(cal, image.Text, prefix);
					float[] target = (image.Text[prefix + "fTargetValues"] ?? string.Empty).Split(';').Select(Value<float>).ToArray();
					float[] metered = (image.Text[prefix + "fMeteredValues"] ?? string.Empty).Split(';').Select(Value<float>).ToArray();
					for (int n = 0; n < 6; n++)
					{
						cal.set_fTargetValues(n, n < target.Length ? target[n] : 0f);
						cal.set_fMeteredValues(n, n < metered.Length ? metered[n] : 0f);
					}
				}
			}
			return image.CalInfo;
		}

		private static uint[] PhysValIds(DeviceImage image)
		{
			return (image.Text["PhysVals"] ?? string.Empty).Split(';').Where(v => v.Length > 0).Select(Value<uint>).ToArray();
		}

		internal static _EEPPRBPHYSVAL* DEV_GetPhysVals(_devnative* dev)
		{
			var image = Image(dev);
			if (image == null) return null;
			if (image.PhysVals == null)
			{
				uint[] ids = PhysValIds(image);
				image.PhysVals = (_EEPPRBPHYSVAL*)Alloc(sizeof(_EEPPRBPHYSVAL));
				image.PhysVals->byNum = (byte)ids.Length;
				image.PhysVals->pPhysVals = (_TPRBPHYSVAL*)Alloc(Math.Max(1, ids.Length) * sizeof(_TPRBPHYSVAL));
				for (int i = 0; i < ids.Length; i++) *(uint*)(image.PhysVals->pPhysVals + i) = ids[i];
			}
			return image.PhysVals;
		}

		#endregion
	}

	internal static unsafe class NativeHeap
	{
		internal static void Delete(void* p) { Module1.delete(p); }
	}
}
