// Stand-in for the native structures of the mmgrw32 library that wrapmmgr links statically.
// The real native library isn't available here: only the fields the wrapper reads by name are declared,
// and the layouts are the stand-in's own. Where the wrapper reads a block by hand at fixed offsets, the block
// is sized (and its named fields placed) after those offsets, so both kinds of access meet the same bytes.
using System.Runtime.InteropServices;

namespace wrapmmgr
{
	// an open element of the memory: the stand-in's handle of its text (Module1)
	internal struct _MM_FILE { public uint hElement; }
	// Wt480dev and Wt480Probe clear ints at 0, 4 and 8 and a byte at 28 of the block and of its image at 288
	[StructLayout(LayoutKind.Sequential, Size = 320)] internal struct _devnative { }
	// the device image: the stand-in keeps the handle of its text in the first four bytes
	[StructLayout(LayoutKind.Sequential, Size = 32)] internal struct _eepimg { }
	internal struct _FileProtocolData { }
	internal struct _RLTFileProtocolData { }
	internal struct _RLT2FileProtocolData { }
	internal struct _TURBFileProtocolData { }
	internal struct _PMVFileProtocolData { }
	internal struct _EEPDEFVIEWLIST { }
	// _WEEPDEVICEOWNER reads ten texts up to byte 536, _WEEPENERGYMANGER five fields up to byte 7
	[StructLayout(LayoutKind.Sequential, Size = 536)] internal struct _EEPDEVICEOWNER { }
	[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct _EEPENERGYMANGER { }
	internal struct _EEPPRBDAMPING { }
	internal struct _LAYOUTDATA { }
	// _WMEASLOCATIONDATA reads five texts up to byte 190
	[StructLayout(LayoutKind.Sequential, Size = 190)] internal struct _MEASLOCATIONDATA { }
	internal struct _MEASAWWDATA { }
	internal struct _MEASNETWORKPOINTDATA { }
	internal struct _SYSTEMTIME { }
	internal struct _TCHANNELINFO { }
	internal struct _TDEFVIEWLIST { }
	internal struct _TMEASVALUE { }
	internal struct _TPROBEACCURACY { }
	internal struct _TPROCNORMDATA { }
	internal struct _TPSENSITIVITY { }
	internal struct _TTIME_ZONE_INFORMATION { }

	internal struct _TDATE { public ushort wYear; public byte byMonth; public byte byDay; }
	internal struct _TSDATE { public ushort wYear; public sbyte byMonth; public sbyte byDay; }

	internal struct _EEPCALCVAL { public byte byNum; }
	internal unsafe struct _PRINTSETTINGS
	{
		public byte bPrintMeasPlace, bPrintMeasPoint, bPrintAdjData, bPrintGraphics, bPrintParam, bPrintScaling, bPrintProbeCnfg;
		public fixed sbyte eszFreeText[41];
	}
	internal unsafe struct _TCALINFO
	{
		public byte byUsedPoints;
		public fixed sbyte szCalNumber[21];
		public _TDATE tCalDate, tExpiryDate;
		public int dwPhysVal;
		public ushort wIsoUnit, wCalUnit, wAproval;
		public fixed float fTargetValues[6];
		public fixed float fMeteredValues[6];
	}
	internal unsafe struct _TDEVCALCVAL { public fixed sbyte chLabel[9]; public ushort wUnit; public byte eOp; }
	internal struct _TDEVCALCVALPART { public int dwSerial, dwPhysVal; }
	internal struct _TOFFSET { public float fISOOffset; public int dwPhysVal; public _TSDATE tDate; }
	internal struct _TOPTIONS
	{
		public int dwDeviceOptions, dwProductionOptions, dwCountryOption;
		public ushort wMiscOptions;
		public byte byOptionCounter, byDeviceType;
	}
	internal struct _TPROCNORMBLOCK { public float fISOValue; public int dwPhysVal; public ushort wDispUnit; }
	internal struct _MEAS_RESULT { public float fMin, fMax, fMean; }
	internal struct _MEASPROGDATA
	{
		public ushort eMeasProgType, eMeasStartCriteria, eMeasEndCriteria;
		public int dwMeasRate, dwDuration, dwNumRecords;
		public long tStartTime, tEndTime;
	}
	// A protocol's data block (_FileProtocolData) begins with its header: WMmFileProtocol reads the counts at 0
	// and 4 and the names at 16, 50 and 84, one column record of 111 bytes per channel from 702 (probe serial at
	// +0, alias at +8, unit at +22) and the handle of the value table at 3781; the named fields lie between.
	[StructLayout(LayoutKind.Explicit)]
	internal unsafe struct _MEASPROTOCOLHEADER
	{
		[FieldOffset(0)] public int dwNumRecords;
		[FieldOffset(4)] public int dwNumParams;
		[FieldOffset(8)] public long tTimeStamp;
		[FieldOffset(16)] public fixed char ucszMeasLocName[17];
		[FieldOffset(50)] public fixed char ucszMeasPtName[17];
		[FieldOffset(84)] public fixed char ucszMeasProgName[17];
		[FieldOffset(120)] public _MEASLOCATIONDATA tMeasLocData;
		[FieldOffset(312)] public _MEASPROGDATA tMeasProgData;
		[FieldOffset(360)] public _MEAS_PARAM* pMeasParams;
		[FieldOffset(3792)] public _MEASPOINTDATA tMeasPtData;
	}
	internal unsafe struct _MEASNETWORKPROTOCOLDATA
	{
		public int dwNumMeasPoints;
		public float fVelocityUncertaintyValue, fVolFlowUncertaintyValue;
		public _MEASLOCATIONDATA tMeasLocData;
		public _MEASNETWORKDATA tMeasNetworkData;
		public _MEASPOINTDATA tMeasPtData;
		public _TMEASVALUE tVelocity, tVolFlow;
		public _MEASNETWORKPOINTDATA* pMeasPointList;
		public long tTimeStamp;
		public fixed char ucszMeasLocName[17], ucszMeasNetworkName[17], ucszMeasPtName[17];
	}
	internal unsafe struct _MEASURINGTURBULENCEPROTOCOLDATA
	{
		public float fDraughtRating, fMeanFlowVelocity, fMeanTemperature, fTurbulence;
		public long tTimeStamp;
		public _MEASLOCATIONDATA tMeasLocData;
		public _MEASPOINTDATA tMeasPtData;
		public _TCALINFO tTemperatureCalInfo, tVelocityCalInfo;
		public byte bySecsMeasured;
		public int dwSerNr;
		public ushort wFlowVelocityUnit, wFlowVelocityISOUnit, wTemperatureUnit, wTemperatureISOUnit;
		public fixed char ucszMeasLocName[17], ucszMeasPtName[17], ecAlias[9];
	}
	internal unsafe struct _MEASPMVDATA
	{
		public ushort wUnitClothIsolation, wUnitActivity;
		public _TMEASVALUE tActivity, tClothIsolation;
		public _MEASPROGDATA tMeasProgData;
		public fixed char ucszAliasProbe1[9], ucszAliasProbe2[9], ucszAliasProbe3[9], ucszAliasProbe4[9], ucszAliasProbe5[9], ucszAliasProbe6[9];
		public fixed char ucszMeasLocName[17], ucszMeasPMVName[17], ucszMeasPtName[17];
	}
	[StructLayout(LayoutKind.Sequential, Size = 14)] internal struct _EEPALIASSET { }
	// _WTPRBPHYSVAL reads the id at 0 and the exponent at 4
	[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct _TPRBPHYSVAL { }
	internal unsafe struct _EEPPRBPHYSVAL { public byte byNum; public _TPRBPHYSVAL* pPhysVals; }
	// byChannels counts the adjusted channels; pCalInfo holds byEntries adjustments (the probe's physical values)
	internal unsafe struct _EEPCALINFO_KPRO { public byte byChannels; public _TCALINFO* pCalInfo; public byte byEntries; }
	// _WMEAS_PARAM reads the serial at 0, the physical value at 4, the units at 22 and 24, the exponent at 26
	[StructLayout(LayoutKind.Explicit)]
	internal struct _MEAS_PARAM { [FieldOffset(8)] public _EEPALIASSET tAliasSet; [FieldOffset(28)] public _TCALINFO tCalInfo; }
	// _WMEASPOINTDATA reads its flags, values and units by hand up to byte 354
	[StructLayout(LayoutKind.Sequential, Size = 356)] internal struct _MEASPOINTBYHAND { }
	internal struct _MEASPOINTDATA
	{
		public _MEASPOINTBYHAND tByHand;
		public float fKFactorValue;
		public ushort wkFactorISOUnit, wkFactorUnit;
		public _TCALINFO tHumidityCalInfo, tPressureCalInfo, tTemperatureCalInfo;
	}
	internal struct _MEASWBGTDATA { public _MEASPROGDATA tMeasProgData; }
	internal struct _MEASRLTDATA { public _MEASNETWORKDATA tMeasNetworkData; public _MEASPROGDATA tMeasProgData; public _TARGETVALUEFLOWRATE tTargetValueFlowRate; }
	internal struct _MEASNETDATA { public _MEASPROGDATA tMeasProgData; }
	internal struct _MEASPMVPROTOCOLDATA { public ushort wUnitClothIsolation, wUnitActivity; public _TMEASVALUE tActivity, tClothIsolation; }
	internal struct _HOLEPOSITIONDATA { public _LAYOUTDATA tLayout; }
	internal struct _TPROBE { public _TCHANNELINFO ChannelInfo; }
	internal struct _MEASNETWORKDATA { public _HOLEPOSITIONDATA tHolePositionData; public _TPROBE tProbe; public _TCALINFO tCalInfoVelocity; }
	internal struct _TARGETVALUEFLOWRATE { public _TMEASVALUE tValueFlowRate; public ushort wViewUnit; }
	internal struct _MEASRLTPROTOCOLDATA { public _MEASPROTOCOLHEADER tMeasProtocolHeader; public _MEASNETWORKPROTOCOLDATA tMeasRLTProtocolData; public _TARGETVALUEFLOWRATE tTargetValueFlowRate; }
	internal unsafe struct _MEASTURBADDDATA
	{
		public ushort wNumProbes;
		public fixed float fDraughtRating[2], fMeanFlowVelocity[2], fMeanTemperature[2], fTurbulence[2];
		public _TCALINFO* pTemperatureCalInfo, pVelocityCalInfo;
		public fixed char tAliasSet1[9], tAliasSet2[9];
		public fixed sbyte byTempExp[3], byVelExp[3];
		public fixed uint dwSerNr[3];
		public fixed ushort wTemperatureUnit[2], wTemperatureISOUnit[2], wFlowVelocityUnit[2], wFlowVelocityISOUnit[2];
	}
	internal unsafe struct _MEASTURBVALUES { public long tTimeStamp; public fixed float fTemperature[3], fVelocity[3]; }
}
