// Stand-in for the native structures of the mmgrw32 library that wrapmmgr links statically.
// The real native library isn't available here: only the fields the wrapper reads by name are declared;
// the layouts are not the real ones (no native data is ever produced by this stand-in).
namespace wrapmmgr
{
	internal struct _MM_FILE { }
	internal struct _devnative { }
	internal struct _eepimg { }
	internal struct _FileProtocolData { }
	internal struct _RLTFileProtocolData { }
	internal struct _RLT2FileProtocolData { }
	internal struct _TURBFileProtocolData { }
	internal struct _PMVFileProtocolData { }
	internal struct _EEPDEFVIEWLIST { }
	internal struct _EEPDEVICEOWNER { }
	internal struct _EEPENERGYMANGER { }
	internal struct _EEPPRBDAMPING { }
	internal struct _LAYOUTDATA { }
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
	internal unsafe struct _MEASPROTOCOLHEADER
	{
		public int dwNumRecords, dwNumParams;
		public long tTimeStamp;
		public _MEASLOCATIONDATA tMeasLocData;
		public _MEASPOINTDATA tMeasPtData;
		public _MEASPROGDATA tMeasProgData;
		public _MEAS_PARAM* pMeasParams;
		public fixed char ucszMeasLocName[17], ucszMeasPtName[17], ucszMeasProgName[17];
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
	internal struct _MEASLOCATIONDATA { }
	internal struct _EEPALIASSET { }
	internal struct _TPRBPHYSVAL { }
	internal unsafe struct _EEPPRBPHYSVAL { public byte byNum; public _TPRBPHYSVAL* pPhysVals; }
	internal unsafe struct _EEPCALINFO_KPRO { public byte byChannels; public _TCALINFO* pCalInfo; }
	internal struct _MEAS_PARAM { public _EEPALIASSET tAliasSet; public _TCALINFO tCalInfo; }
	internal struct _MEASPOINTDATA
	{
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
