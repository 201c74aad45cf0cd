/*
 * Adds the parts of the mmgr wrapper classes that reach into native structures. Table values and
 * timestamps come from Module1 calls on the protocol pointer. Nested structures come back as new
 * wrapper objects whose _m_pData is whatever Module1.CopyOf returned for the field's address. Each
 * such wrapper passes that pointer to Module1.delete in Dispose, so every object these getters
 * return needs its own Dispose. Writes to a returned wrapper reach the parent only through the
 * setters that hand its pointer to Module1.CopyInto or assign the struct by value.
 */
using System;

namespace wrapmmgr
{
	// The other halves of the wrapper classes: nested native structures are handed out as copies
	// (the caller disposes them), table values are read through the native mmgrw32 layer (Module1).

	public enum _WE_MEASERR : uint
	{
		// The native error codes are not available here; these values only keep the codes apart.
		T480_MEASERR_NOREADING = 0x7FC00001,
		T480_MEASERR_DEVICE_OFF = 0x7FC00002,
		T480_MEASERR_OUT_OF_RANGE = 0x7FC00003,
		T480_MEASERR_OVERLOAD = 0x7FC00004,
		T480_MEASERR_NOT_CALIBRATED = 0x7FC00005,
		T480_MEASERR_UNKNOWN = 0x7FC00006,
		T480_MEASERR_NOT_IDENTIFIED = 0x7FC00007
	}

	public partial class WMmFileProtocol
	{
		/// <summary>
		/// Hands the protocol pointer, row and column straight to MM_GetValue; this method adds no
		/// bounds check of its own.
		/// </summary>
		public unsafe float get_Val(int row, int col) { return Module1.MM_GetValue((_FileProtocolData*)_m_pData, row, col); }
		/// <summary>
		/// The native result is read as a Windows FILETIME and returned with Kind Utc;
		/// DateTime.FromFileTimeUtc throws ArgumentOutOfRangeException for negative or too-large
		/// values.
		/// </summary>
		public unsafe DateTime get_TimeStamp(int row) { return DateTime.FromFileTimeUtc(Module1.MM_GetTimeStamp((_FileProtocolData*)_m_pData, row)); }
	}

	public partial class WMmFileProtocolTURB
	{
		/// <summary>
		/// Each read calls MM_GetTurbAddData again and builds a fresh wrapper, so two reads give
		/// two objects that must each be disposed.
		/// </summary>
		public unsafe _WMEASTURBADDDATA ProtocolAdditionalData { get { return new _WMEASTURBADDDATA { _m_pData = Module1.MM_GetTurbAddData((_TURBFileProtocolData*)_m_pData) }; } }
		/// <summary>
		/// row goes unchecked to MM_GetTurbValues; the wrapper's getters fall back to
		/// DateTime.MinValue or NaN if that call yields null.
		/// </summary>
		public unsafe _WMEASTURBVALUES get_MeasValues(int row) { return new _WMEASTURBVALUES { _m_pData = Module1.MM_GetTurbValues((_TURBFileProtocolData*)_m_pData, row) }; }
	}

	public unsafe partial class _WMEASPROTOCOLHEADER
	{
		/// <summary>
		/// A header whose _m_pData is null passes null to CopyOf instead of the field address, so
		/// the getter still returns a wrapper.
		/// </summary>
		public _WMEASPROGDATA tMeasProgData { get { var p = (_MEASPROTOCOLHEADER*)_m_pData; return new _WMEASPROGDATA { _m_pData = Module1.CopyOf(p == null ? null : &p->tMeasProgData) }; } }
		/// <summary>
		/// col must lie in 0..dwNumParams-1, and pMeasParams + col steps whole elements: with
		/// dwNumParams = 4, col 3 addresses the fourth entry, while col 4 or -1 passes null to
		/// CopyOf.
		/// </summary>
		public _WMEAS_PARAM get_MeasParams(int col) { var p = (_MEASPROTOCOLHEADER*)_m_pData; return new _WMEAS_PARAM { _m_pData = Module1.CopyOf(p == null || col < 0 || col >= p->dwNumParams ? null : p->pMeasParams + col) }; }
	}

	public unsafe partial class _WMEASNETWORKPROTOCOLDATA
	{
		public _WMEASNETWORKDATA tMeasNetworkData { get { var p = (_MEASNETWORKPROTOCOLDATA*)_m_pData; return new _WMEASNETWORKDATA { _m_pData = Module1.CopyOf(p == null ? null : &p->tMeasNetworkData) }; } }
		public _WMEASPOINTDATA tMeasPtData { get { var p = (_MEASNETWORKPROTOCOLDATA*)_m_pData; return new _WMEASPOINTDATA { _m_pData = Module1.CopyOf(p == null ? null : &p->tMeasPtData) }; } }
		public _WTMEASVALUE tVelocity { get { var p = (_MEASNETWORKPROTOCOLDATA*)_m_pData; return new _WTMEASVALUE { _m_pData = Module1.CopyOf(p == null ? null : &p->tVelocity) }; } }
		public _WTMEASVALUE tVolFlow { get { var p = (_MEASNETWORKPROTOCOLDATA*)_m_pData; return new _WTMEASVALUE { _m_pData = Module1.CopyOf(p == null ? null : &p->tVolFlow) }; } }
		/// <summary>
		/// index is checked against dwNumMeasPoints before the pointer arithmetic, the same rule as
		/// get_MeasParams.
		/// </summary>
		public _WMEASNETWORKPOINTDATA get_tMeasPointList(int index) { var p = (_MEASNETWORKPROTOCOLDATA*)_m_pData; return new _WMEASNETWORKPOINTDATA { _m_pData = Module1.CopyOf(p == null || index < 0 || index >= p->dwNumMeasPoints ? null : p->pMeasPointList + index) }; }
	}

	public unsafe partial class _WMEASPMVPROTOCOLDATA
	{
		public _WTMEASVALUE tActivity { get { var p = (_MEASPMVPROTOCOLDATA*)_m_pData; return new _WTMEASVALUE { _m_pData = Module1.CopyOf(p == null ? null : &p->tActivity) }; } }
		public _WTMEASVALUE tClothIsolation { get { var p = (_MEASPMVPROTOCOLDATA*)_m_pData; return new _WTMEASVALUE { _m_pData = Module1.CopyOf(p == null ? null : &p->tClothIsolation) }; } }
	}

	public unsafe partial class _WMEASRLTPROTOCOLDATA
	{
		/// <summary>
		/// Chains such as tMeasRLTProtocolData.tMeasNetworkData.tProbe create one owned wrapper per
		/// step, and each one needs Dispose.
		/// </summary>
		public _WMEASPROTOCOLHEADER tMeasProtocolHeader { get { var p = (_MEASRLTPROTOCOLDATA*)_m_pData; return new _WMEASPROTOCOLHEADER { _m_pData = Module1.CopyOf(p == null ? null : &p->tMeasProtocolHeader) }; } }
		public _WMEASNETWORKPROTOCOLDATA tMeasRLTProtocolData { get { var p = (_MEASRLTPROTOCOLDATA*)_m_pData; return new _WMEASNETWORKPROTOCOLDATA { _m_pData = Module1.CopyOf(p == null ? null : &p->tMeasRLTProtocolData) }; } }
		public _WTARGETVALUEFLOWRATE tTargetValueFlowRate { get { var p = (_MEASRLTPROTOCOLDATA*)_m_pData; return new _WTARGETVALUEFLOWRATE { _m_pData = Module1.CopyOf(p == null ? null : &p->tTargetValueFlowRate) }; } }
	}

	public unsafe partial class _WMEASNETWORKDATA
	{
		/// <summary>
		/// The setter copies the given wrapper's data into the nested field and leaves that wrapper
		/// alive for the caller to dispose; with a null parent the write is dropped.
		/// </summary>
		public _WHOLEPOSITIONDATA tHolePositionData { get { var p = (_MEASNETWORKDATA*)_m_pData; return new _WHOLEPOSITIONDATA { _m_pData = Module1.CopyOf(p == null ? null : &p->tHolePositionData) }; } set { var p = (_MEASNETWORKDATA*)_m_pData; if (p != null) Module1.CopyInto(&p->tHolePositionData, value._m_pData); } }
		public _WTCALINFO tCalInfoVelocity { get { var p = (_MEASNETWORKDATA*)_m_pData; return new _WTCALINFO { _m_pData = Module1.CopyOf(p == null ? null : &p->tCalInfoVelocity) }; } }
		public _WTPROBE tProbe { get { var p = (_MEASNETWORKDATA*)_m_pData; return new _WTPROBE { _m_pData = Module1.CopyOf(p == null ? null : &p->tProbe) }; } }
	}

	public unsafe partial class _WHOLEPOSITIONDATA
	{
		public _WLAYOUTDATA tLayout { get { var p = (_HOLEPOSITIONDATA*)_m_pData; return new _WLAYOUTDATA { _m_pData = Module1.CopyOf(p == null ? null : &p->tLayout) }; } set { var p = (_HOLEPOSITIONDATA*)_m_pData; if (p != null) Module1.CopyInto(&p->tLayout, value._m_pData); } }
	}

	public unsafe partial class _WTPROBE
	{
		public _WTCHANNELINFO ChannelInfo { get { var p = (_TPROBE*)_m_pData; return new _WTCHANNELINFO { _m_pData = Module1.CopyOf(p == null ? null : &p->ChannelInfo) }; } }
	}

	public unsafe class _WTARGETVALUEFLOWRATE : IDisposable
	{
		public void* _m_pData;
		public _WTMEASVALUE tValueFlowRate { get { var p = (_TARGETVALUEFLOWRATE*)_m_pData; return new _WTMEASVALUE { _m_pData = Module1.CopyOf(p == null ? null : &p->tValueFlowRate) }; } set { var p = (_TARGETVALUEFLOWRATE*)_m_pData; if (p != null) Module1.CopyInto(&p->tValueFlowRate, value._m_pData); } }
		public ushort wViewUnit { get { var p = (_TARGETVALUEFLOWRATE*)_m_pData; return p == null ? (ushort)0 : p->wViewUnit; } }
		public void Dispose() { Module1.delete(_m_pData); _m_pData = null; }
	}

	/// <summary>
	/// Per-entry arrays are guarded by one unsigned compare, so negative indexes fail too: i = -1
	/// casts to 4294967295, which is &gt; 2.
	/// </summary>
	public unsafe class _WMEASTURBADDDATA : IDisposable
	{
		public void* _m_pData;
		/// <summary>
		/// Recasts _m_pData on every access, so after Dispose each getter below sees null and
		/// returns its default.
		/// </summary>
		private _MEASTURBADDDATA* P { get { return (_MEASTURBADDDATA*)_m_pData; } }
		public ushort wNumProbes { get { return P == null ? (ushort)0 : P->wNumProbes; } }
		/// <summary>
		/// Reads the fixed buffer up to its first zero terminator.
		/// </summary>
		public string tAliasSet1 { get { return P == null ? "" : new string(P->tAliasSet1); } }
		public string tAliasSet2 { get { return P == null ? "" : new string(P->tAliasSet2); } }
		public sbyte get_byTempExp(int i) { return P == null || (uint)i > 2 ? (sbyte)0 : P->byTempExp[i]; }
		public sbyte get_byVelExp(int i) { return P == null || (uint)i > 2 ? (sbyte)0 : P->byVelExp[i]; }
		/// <summary>
		/// The float arrays accept only 0 or 1, so NaN marks both a null pointer and a bad index.
		/// </summary>
		public float get_fDraughtRating(int i) { return P == null || (uint)i > 1 ? float.NaN : P->fDraughtRating[i]; }
		public float get_fMeanFlowVelocity(int i) { return P == null || (uint)i > 1 ? float.NaN : P->fMeanFlowVelocity[i]; }
		public float get_fMeanTemperature(int i) { return P == null || (uint)i > 1 ? float.NaN : P->fMeanTemperature[i]; }
		public float get_fTurbulence(int i) { return P == null || (uint)i > 1 ? float.NaN : P->fTurbulence[i]; }
		/// <summary>
		/// Also requires pTemperatureCalInfo to be non-null before adding i; any failed check
		/// passes null to CopyOf.
		/// </summary>
		public _WTCALINFO get_tTemperatureCalInfo(int i) { return new _WTCALINFO { _m_pData = Module1.CopyOf(P == null || (uint)i > 2 || P->pTemperatureCalInfo == null ? null : P->pTemperatureCalInfo + i) }; }
		public _WTCALINFO get_tVelocityCalInfo(int i) { return new _WTCALINFO { _m_pData = Module1.CopyOf(P == null || (uint)i > 2 || P->pVelocityCalInfo == null ? null : P->pVelocityCalInfo + i) }; }
		public uint get_dwSerNr(int i) { return P == null || (uint)i > 2 ? 0u : P->dwSerNr[i]; }
		public ushort get_wTemperatureUnit(int i) { return P == null || (uint)i > 1 ? (ushort)0 : P->wTemperatureUnit[i]; }
		public ushort get_wTemperatureISOUnit(int i) { return P == null || (uint)i > 1 ? (ushort)0 : P->wTemperatureISOUnit[i]; }
		public ushort get_wFlowVelocityUnit(int i) { return P == null || (uint)i > 1 ? (ushort)0 : P->wFlowVelocityUnit[i]; }
		public ushort get_wFlowVelocityISOUnit(int i) { return P == null || (uint)i > 1 ? (ushort)0 : P->wFlowVelocityISOUnit[i]; }
		public void Dispose() { Module1.delete(_m_pData); _m_pData = null; }
	}

	public unsafe class _WMEASTURBVALUES : IDisposable
	{
		public void* _m_pData;
		private _MEASTURBVALUES* P { get { return (_MEASTURBVALUES*)_m_pData; } }
		public DateTime tTimeStamp { get { return P == null ? DateTime.MinValue : DateTime.FromFileTimeUtc(P->tTimeStamp); } }
		/// <summary>
		/// Each member repeats the 0..2 check, so probe 3 yields a struct holding NaN in both
		/// members.
		/// </summary>
		public _WTURBMEAS get_tMeas(int probe) { return new _WTURBMEAS { fTemperature = P == null || (uint)probe > 2 ? float.NaN : P->fTemperature[probe], fVelocity = P == null || (uint)probe > 2 ? float.NaN : P->fVelocity[probe] }; }
		public void Dispose() { Module1.delete(_m_pData); _m_pData = null; }
	}

	/// <summary>
	/// A plain value struct, so unlike the wrappers it owns no native memory and needs no Dispose.
	/// </summary>
	public struct _WTURBMEAS
	{
		public float fTemperature;
		public float fVelocity;
	}
}

namespace wrapmmgr
{
	public enum _WE_GEOMETRY : uint
	{
		WE_GEOMETRY_CIRCLE = 0,
		WE_GEOMETRY_NONE = 1,
		WE_GEOMETRY_RECTANGLE = 2,
		WE_GEOMETRY_SQUARE = 3,
		// not available here; these values only keep the kinds apart
		WE_GEOMETRY_KFAKTOR = 4,
		WE_GEOMETRY_FUNNEL_1 = 5,
		WE_GEOMETRY_FUNNEL_2 = 6
	}

	/* file protocol NET (a normal protocol with the NET/CET columns) */
	public class WMmFileProtocolNET : WMmFileProtocol
	{
	}

	/* program NET */
	public class WMmProgNET : WMmProg
	{
		public unsafe _WMEASNETDATA NetData
		{
			get { return new _WMEASNETDATA { _m_pData = Module1.CopyOf((_MEASNETDATA*)_m_pData) }; }
			// Struct assignment copies the whole _MEASNETDATA from the value's memory; it is
			// skipped if either pointer is null, and value keeps its own memory.
			set { var p = (_MEASNETDATA*)_m_pData; if (p != null && value._m_pData != null) *p = *(_MEASNETDATA*)value._m_pData; }
		}
	}

	public unsafe class _WMEASNETDATA : IDisposable
	{
		public void* _m_pData;
		public _WMEASPROGDATA tMeasProgData
		{
			get { var p = (_MEASNETDATA*)_m_pData; return new _WMEASPROGDATA { _m_pData = Module1.CopyOf(p == null ? null : &p->tMeasProgData) }; }
			// Assigns the nested struct by value rather than through CopyInto; nothing happens if
			// either side is null.
			set { var p = (_MEASNETDATA*)_m_pData; if (p != null && value._m_pData != null) p->tMeasProgData = *(_MEASPROGDATA*)value._m_pData; }
		}
		public void Dispose() { Module1.delete(_m_pData); _m_pData = null; }
	}

	public partial class WMmgr
	{
		public static int AddProgNet(string origFile, string szFilePath, string longName, ref WMmProgNET f)
		{
			WMmFile created;
			// File.Exists returns false instead of throwing for bad paths or denied access, so
			// such origFile values fall through to AddElement with an empty byte array.
			int result = !String.IsNullOrEmpty(origFile) && System.IO.File.Exists(origFile)
				? CopyElement(origFile, szFilePath, longName, "NET", out created)
				: AddElement(szFilePath, longName, "NET", new byte[0], out created);
			// f is always overwritten and becomes null when created is null or of another type;
			// the status from CopyElement or AddElement is returned unchanged.
			f = created as WMmProgNET;
			return result;
		}
	}
}
