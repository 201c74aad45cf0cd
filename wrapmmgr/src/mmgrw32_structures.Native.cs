/*
 * Exposes fields of native measurement, protocol and probe structures through wrapper classes that
 * hold a raw pointer in _m_pData or a native handle. Scalar fields are read and written directly
 * through that pointer; reads give zero and writes are dropped when it is null. Embedded
 * structures and array entries go through Module1.CopyOf into a new wrapper, and where a setter
 * exists, Module1.CopyInto writes a wrapper's data back into the parent field. Array accessors
 * check the index against a count stored in the native structure. The probe, climate and file
 * classes forward to Module1 native functions using their stored handles.
 */
using System;

namespace wrapmmgr
{
	// The other halves of the data wrappers used by the 480 archive converters: nested native structures are
	// handed out as copies (the caller disposes them) and written back by the setters.

	public unsafe partial class _WMEASPOINTDATA
	{
		/// <summary>
		/// Recasts _m_pData on every access, so it reflects whatever block the wrapper currently
		/// points at; null means the wrapper holds no data.
		/// </summary>
		private _MEASPOINTDATA* P { get { return (_MEASPOINTDATA*)_m_pData; } }
		/// <summary>
		/// A null wrapper reads as 0f, which cannot be told apart from a stored K factor of zero.
		/// </summary>
		public float fKFactorValue { get { return P == null ? 0f : P->fKFactorValue; } set { if (P != null) P->fKFactorValue = value; } }
		public ushort wkFactorISOUnit { get { return P == null ? (ushort)0 : P->wkFactorISOUnit; } set { if (P != null) P->wkFactorISOUnit = value; } }
		public ushort wkFactorUnit { get { return P == null ? (ushort)0 : P->wkFactorUnit; } set { if (P != null) P->wkFactorUnit = value; } }
		/// <summary>
		/// There is no setter for these calibration blocks, so edits to the returned copy never
		/// reach the parent structure.
		/// </summary>
		public _WTCALINFO tHumidityCalInfo { get { return new _WTCALINFO { _m_pData = Module1.CopyOf(P == null ? null : &P->tHumidityCalInfo) }; } }
		public _WTCALINFO tPressureCalInfo { get { return new _WTCALINFO { _m_pData = Module1.CopyOf(P == null ? null : &P->tPressureCalInfo) }; } }
		public _WTCALINFO tTemperatureCalInfo { get { return new _WTCALINFO { _m_pData = Module1.CopyOf(P == null ? null : &P->tTemperatureCalInfo) }; } }
	}

	public unsafe partial class _WMEAS_PARAM
	{
		/// <summary>
		/// Each read builds a separate copy, so two reads of tAliasSet give two independent
		/// objects.
		/// </summary>
		public _WEEPALIASSET tAliasSet { get { var p = (_MEAS_PARAM*)_m_pData; return new _WEEPALIASSET { _m_pData = Module1.CopyOf(p == null ? null : &p->tAliasSet) }; } }
		public _WTCALINFO tCalInfo { get { var p = (_MEAS_PARAM*)_m_pData; return new _WTCALINFO { _m_pData = Module1.CopyOf(p == null ? null : &p->tCalInfo) }; } }
	}

	public unsafe partial class _WMEASPROTOCOLHEADER
	{
		/// <summary>
		/// When the header pointer is null, null is handed to CopyOf instead of a field address, so
		/// no exception is raised here.
		/// </summary>
		public _WMEASLOCATIONDATA tMeasLocData { get { var p = (_MEASPROTOCOLHEADER*)_m_pData; return new _WMEASLOCATIONDATA { _m_pData = Module1.CopyOf(p == null ? null : &p->tMeasLocData) }; } }
		public _WMEASPOINTDATA tMeasPtData { get { var p = (_MEASPROTOCOLHEADER*)_m_pData; return new _WMEASPOINTDATA { _m_pData = Module1.CopyOf(p == null ? null : &p->tMeasPtData) }; } }
	}

	public unsafe partial class _WMEASNETWORKPROTOCOLDATA
	{
		public _WMEASLOCATIONDATA tMeasLocData { get { var p = (_MEASNETWORKPROTOCOLDATA*)_m_pData; return new _WMEASLOCATIONDATA { _m_pData = Module1.CopyOf(p == null ? null : &p->tMeasLocData) }; } }
	}

	public unsafe partial class _WMEASURINGTURBULENCEPROTOCOLDATA
	{
		/// <summary>
		/// Same recast-per-access pattern as in _WMEASPOINTDATA, over the turbulence protocol
		/// structure.
		/// </summary>
		private _MEASURINGTURBULENCEPROTOCOLDATA* P { get { return (_MEASURINGTURBULENCEPROTOCOLDATA*)_m_pData; } }
		public _WMEASLOCATIONDATA tMeasLocData { get { return new _WMEASLOCATIONDATA { _m_pData = Module1.CopyOf(P == null ? null : &P->tMeasLocData) }; } }
		public _WMEASPOINTDATA tMeasPtData { get { return new _WMEASPOINTDATA { _m_pData = Module1.CopyOf(P == null ? null : &P->tMeasPtData) }; } }
		public _WTCALINFO tTemperatureCalInfo { get { return new _WTCALINFO { _m_pData = Module1.CopyOf(P == null ? null : &P->tTemperatureCalInfo) }; } }
		public _WTCALINFO tVelocityCalInfo { get { return new _WTCALINFO { _m_pData = Module1.CopyOf(P == null ? null : &P->tVelocityCalInfo) }; } }
	}

	public unsafe partial class _WMEASPMVDATA
	{
		private _MEASPMVDATA* P { get { return (_MEASPMVDATA*)_m_pData; } }
		/// <summary>
		/// An edit only reaches native memory in order: read the copy, change it, then assign it
		/// back, which copies value._m_pData into the embedded field.
		/// </summary>
		public _WTMEASVALUE tActivity { get { return new _WTMEASVALUE { _m_pData = Module1.CopyOf(P == null ? null : &P->tActivity) }; } set { if (P != null) Module1.CopyInto(&P->tActivity, value._m_pData); } }
		public _WTMEASVALUE tClothIsolation { get { return new _WTMEASVALUE { _m_pData = Module1.CopyOf(P == null ? null : &P->tClothIsolation) }; } set { if (P != null) Module1.CopyInto(&P->tClothIsolation, value._m_pData); } }
		public _WMEASPROGDATA tMeasProgData { get { return new _WMEASPROGDATA { _m_pData = Module1.CopyOf(P == null ? null : &P->tMeasProgData) }; } set { if (P != null) Module1.CopyInto(&P->tMeasProgData, value._m_pData); } }
	}

	public unsafe partial class _WMEASWBGTDATA
	{
		public _WMEASPROGDATA tMeasProgData
		{
			get { var p = (_MEASWBGTDATA*)_m_pData; return new _WMEASPROGDATA { _m_pData = Module1.CopyOf(p == null ? null : &p->tMeasProgData) }; }
			// Writes are silently skipped when this wrapper has no native block.
			set { var p = (_MEASWBGTDATA*)_m_pData; if (p != null) Module1.CopyInto(&p->tMeasProgData, value._m_pData); }
		}
	}

	public unsafe partial class _WMEASRLTDATA
	{
		/// <summary>
		/// All three setters overwrite the whole embedded structure, not single members.
		/// </summary>
		private _MEASRLTDATA* P { get { return (_MEASRLTDATA*)_m_pData; } }
		public _WMEASNETWORKDATA tMeasNetworkData { get { return new _WMEASNETWORKDATA { _m_pData = Module1.CopyOf(P == null ? null : &P->tMeasNetworkData) }; } set { if (P != null) Module1.CopyInto(&P->tMeasNetworkData, value._m_pData); } }
		public _WMEASPROGDATA tMeasProgData { get { return new _WMEASPROGDATA { _m_pData = Module1.CopyOf(P == null ? null : &P->tMeasProgData) }; } set { if (P != null) Module1.CopyInto(&P->tMeasProgData, value._m_pData); } }
		public _WTARGETVALUEFLOWRATE tTargetValueFlowRate { get { return new _WTARGETVALUEFLOWRATE { _m_pData = Module1.CopyOf(P == null ? null : &P->tTargetValueFlowRate) }; } set { if (P != null) Module1.CopyInto(&P->tTargetValueFlowRate, value._m_pData); } }
	}

	public unsafe partial class _WEEPCALINFO_KPRO
	{
		// every entry is reachable: T480Probe reads one per physical value and writes them all before it sets byChannels
		public _WTCALINFO get_tCalInfo(int index) { var p = (_EEPCALINFO_KPRO*)_m_pData; return new _WTCALINFO { _m_pData = Module1.CopyOf(p == null || index < 0 || index >= p->byEntries ? null : p->pCalInfo + index) }; }
		/// <summary>
		/// Out-of-range indexes are ignored without error; with byEntries = 3, indexes 0 to 2 are
		/// written through pCalInfo and index 3 does nothing.
		/// </summary>
		public void set_tCalInfo(int index, _WTCALINFO value) { var p = (_EEPCALINFO_KPRO*)_m_pData; if (p != null && index >= 0 && index < p->byEntries) Module1.CopyInto(p->pCalInfo + index, value._m_pData); }
	}

	public unsafe partial class _WEEPPRBPHYSVAL
	{
		/// <summary>
		/// Bounded by byNum; an index outside 0 to byNum - 1 yields a wrapper built from a null
		/// source.
		/// </summary>
		public _WTPRBPHYSVAL get_tPhysVal(int index) { var p = (_EEPPRBPHYSVAL*)_m_pData; return new _WTPRBPHYSVAL { _m_pData = Module1.CopyOf(p == null || index < 0 || index >= p->byNum ? null : p->pPhysVals + index) }; }
	}

	public partial class Wt480Probe
	{
		public unsafe _WEEPCALINFO_KPRO CalInfo
		{
			// Every get copies the block DEV_GetCalInfo returns for the device handle, so changes
			// apply only after assigning the object back through the setter.
			get { return new _WEEPCALINFO_KPRO { _m_pData = Module1.CopyOf(Module1.DEV_GetCalInfo((_devnative*)m_hData)) }; }
			set { Module1.CopyInto(Module1.DEV_GetCalInfo((_devnative*)m_hData), value._m_pData); }
		}

		/// <summary>
		/// Read-only: physical values can be inspected through the copy but never written back by
		/// this property.
		/// </summary>
		public unsafe _WEEPPRBPHYSVAL PhysVals { get { return new _WEEPPRBPHYSVAL { _m_pData = Module1.CopyOf(Module1.DEV_GetPhysVals((_devnative*)m_hData)) }; } }
	}

	public partial class Fw2009KlimalibFunctions
	{
		/// <summary>Density of the humid air, computed by the native climate library.</summary>
		public static float Bib_GetDensity(float pressure, float humidity, float temperature) { return Module1.KL_GetDensity(pressure, humidity, temperature); }
	}

	public partial class WMmFile
	{
		public unsafe int GetFileInfo(out WMmFileInfoEntry entry)
		{
			// Passes the native file handle straight through; the result code comes from
			// MM_GetFileInfo, which also fills entry.
			return Module1.MM_GetFileInfo((_MM_FILE*)m_hFile, out entry);
		}
	}
}
