/*
 * Declares the enums that name node types, attribute group types and the attribute types for each
 * kind of value, plus the EnumAttribute description class. Every enum starts with Unknown = 0,
 * which is both the default value of the type and what Converter returns when a string cannot be
 * parsed. Converter writes members as strings by name and parses them back by name. Renaming a
 * member therefore changes its string form, and strings that still use the old name parse to
 * Unknown.
 */
using System;
using System.Resources;

namespace Obbera.Base.StructureDescription
{
    /// <summary>
    /// Members after Unknown are numbered from 1 upwards in declaration order. Inserting or
    /// reordering members shifts the numbers of those after them; here HistoryPeekLevel is 9.
    /// </summary>
    public enum IntegerAttributeType
    {
        Unknown = 0,
        CarboxProbeStatusFlag,
        CarboxHighResOnFlag,
        CarboxErrorGroupMeasurement,
        CarboxProbeIsScaleAdapted,
        CarboxProbeIsOffsetAdapted,
        CarboxProbeIsSpanPointExternal,
        CarboxProbeOffset,
        CarboxProbeSpan,
        HistoryPeekLevel,
        TigoMeasexistcodeFlag,
        TigoCo2ValuesRealMeasured,
    }

    /// <summary>
    /// Type values for BoolAttribute: Unknown is 0, MaintenanceStatusFlag 1 and
    /// TgoLogTriggerActiveFlag 2.
    /// </summary>
    public enum BoolAttributeType
    {
        Unknown = 0,
        MaintenanceStatusFlag,
        TgoLogTriggerActiveFlag,
    }

    /// <summary>
    /// Type values for DateTimeAttribute, written with the "Enum.Archive.DateTimeAttribute."
    /// prefix.
    /// </summary>
    public enum DateTimeAttributeType
    {
        Unknown = 0,
        CarboxLtcDateTimeLastMaintenance,
        CarboxLtcDateTimeLastCalibration,
        TigoLastSpanpointPrompt,
        TigoLastMaintenancePrompt,
        TigoLastMaintenancePerformed,
        TigoLastCalibrationPerformed,
    }

    /// <summary>
    /// Type values for StringAttribute. NodeName is the first real member, with value 1.
    /// </summary>
    public enum StringAttributeType
    {
        Unknown = 0,
        NodeName,
        InstEquipmentIdent,
        MeasOperator,
        InstServiceContractIdent,
        InstWarrantyIdent,
        TigoProductOrderCode,
        TigoProductSerialnumber,
        TigoProductTestcode,
        CarboxProductIdentification,
    }

    /// <summary>
    /// Type values for LongAttribute. MeasSamplecount is 1 and HistorySampleCount is 8.
    /// </summary>
    public enum LongAttributeType
    {
        Unknown = 0,
        MeasSamplecount,
        HistoryMinAndMaxSampleIntervalSeconds,
        HistoryAvgSampleIntervalSeconds,
        MeasMinAndMaxSampleIntervalSeconds,
        MeasAvgSampleIntervalSeconds,
        MeasSampleStatistic,
        AlarmLevelHistorySampleCount,
        HistorySampleCount,
    }

    /// <summary>
    /// Type values for FloatAttribute, the longest of these enums, numbered from 1 in the order
    /// listed.
    /// </summary>
    public enum FloatAttributeType
    {
        Unknown = 0,
        InstLeftNominalAirflow,
        CarboxProbeO2Sensor,
        CarboxProbeCO2Sensor,
        CarboxProbePressureSensor,
        CarboxProbeCarbonMonoSensor,
        CarboxProbeCarbonDiSensor,
        CarboxProbeHumidityTemperatureSensor,
        CarboxProbeFlowSensor,
        CarboxProbeSerialNumber,
        CarboxProbeFirmwareVersion,
        CarboxProbeStatusCoreFailure,
        CarboxProbeStatusCoreCodeFailure,
        CarboxProbeStatusLutWriteFailure,
        CarboxProbeStatusParameterInitialisationFailure,
        CarboxProbeStatusLutCheckFailure,
        CarboxProbeStatusExternalRamCheckFailure,
        CarboxProbeStatusRamCheckFailure,
        CarboxProbeStatusHardwareFailure,
        CarboxProbeStatusCoDigitalConverter,
        CarboxProbeStatusCo2DigitalConverter,
        CarboxProbeStatusPressureDigitalConverter,
        CarboxProbeStatusAirMeasurement,
        CarboxProbeStatusHeater,
        CarboxProbeStatus30Degree,
        CarboxProbeStatusCo2Boundary,
        CarboxProbeStatusH2,
        CarboxCarbonMonoxideCompensationFactor,
        CarboxCarbonMonoxideCompensationFactorVariance,
        CarboxCarbonDioxideCompensationFactor,
        CarboxCarbonDioxideCompensationFactorVariance,
        CarboxHumidityTemperatureCompensationFactor,
        CarboxHumidityTemperatureCompensationFactorVariance,
        CarboxFlowCompensationFactor,
        CarboxFlowCompensationFactorVariance,
        CarboxOxygenCompensationFactor,
        CarboxOxygenCompensationFactorVariance,
        CarboxAirPressureCompensationFactor,
        CarboxAirPressureCompensationFactorVariance,
        CarboxParamCo2Reset,
        CarboxRunningTimeTotal,
        CarboxRunningTimeHeating,
        CarboxHeatphase,
        CarboxCo2ZeroTempValue,
        CarboxOxygenZeroValue,
        CarboxOxygenSpanTempValue,
        CarboxCo2SpanTempValue,
        CarboxAirPressure,
        HistoryPeekCoefficientForSimpleFilter,
        LeftMaximumFeature,
        LeftMaximumFeature10,
        LeftMaximumFeature100,
        LeftMaximumFeature1000,
        LeftIntensity,
        LeftBlockStepSizeO2,
        LeftBlockMaximumOptimizedO2,
        LeftCutOffStepSizeO2,
        LeftCutOffMaximumOptimizedO2,
        LeftBlockStepSizeCo2,
        LeftBlockMaximumOptimizedCo2,
        LeftCutOffStepSizeCo2,
        LeftCutOffMaximumOptimizedCo2,
        LeftMedianO2,
        LeftMedianCo2,
        LeftMedianIntensity,
        LeftAverageFlowBarMm,
        LeftSdevO2,
        LeftSdevCo2,
        LeftSdevIntensity,
        LeftMaximumSetPoint,
        LeftMinimumSetPoint,
        LeftControlCharDataXPIDyDZ,
        TestAlarmAlarmLimitChar,
        MaintenanceMeasurementTime,
        TigoAlarmLevel1Condition,
        TigoLoggerLevel1Condition,
        TigoAlarmLevel2Condition,
        TigoLoggerLevel2Condition,
        TigoAlarmLevel3Condition,
        TigoLoggerLevel3Condition,
        TigoCo2ValueInPpm,
        TigoTemperatureValue,
        TigoDifferentialPressureValue,
        TigoFanRevolutionValueInRpm,
        TigoCo2ValueInUserUnit,
        TigoStatusPropertyFlag,
        TigoTemperatureMax,
        TigoCo2ValueInPercent,
    }

    /// <summary>
    /// Type values for EnumAttribute, written with the "Enum.Archive.EnumAttribute." prefix by
    /// Converter.
    /// </summary>
    public enum EnumAttributeType
    {
        Unknown = 0,
        AlarmLevel,
        LeftNominalAirflowUnit,
        InstSamplingInterval,
        InstLtcRTCOffsetUnit,
        CarboxAlarmLevel1Co2,
        CarboxAlarmLevel2Co2,
        CarboxAlarmLevel3Co2,
        CarboxAlarmLevel4Co2,
        HistoryPeekType,
        HistoryPeekShortterm,
        HistoryPeekMediumterm,
        HistoryPeekLongterm,
        EnclosingTimeSpanSamples,
        SubfolderType,
        TestAlarmShowAlarmMessages,
        LeftO2SensorMode,
        LeftCo2SensorMode,
        LeftNumberOfSensorUpdates,
        LeftDataSetCount,
        Left10SecondO2SensorMode,
        Left10SecondCo2SensorMode,
        TgoLoggerMode,
        TgoBeepConfiguration,
        TigoAlarmLevel1State,
        TigoLoggerLevel1State,
        TigoAlarmLevel2State,
        TigoLoggerLevel2State,
        TigoAlarmLevel3State,
        TigoLoggerLevel3State,
    }

    /// <summary>
    /// Group types passed to Node.CreateParameterGroupDescription. Converter uses the
    /// "Enum.Archive.AttributeGroup." prefix for them.
    /// </summary>
    public enum AttributeGroupType
    {
        Unknown = 0,
        AlarmGroup,
        LeftSensorGroup,
        InstrumentGroup,
        CarboxStatusGroup,
        CarboxAlarmLimitGroup,
        HistoryGroup,
        HistoryPeekGroup,
        EnclosingTimeSpan,
        SubfolderGroup,
        TestAlarmGroup,
        MaintenanceGroup,
        LeftGaseousGroup,
        CarboxHeaderGroup,
        TigoOptionsGroup,
        TigoStatusGroup,
        TigoAlarmsGroup,
    }

    /// <summary>
    /// Node types used by Node and by Converter's image lookups. In those lookups the group types,
    /// Subfolder, ArchiveDevicePrototype and ObberaArchive have no image of their own and get
    /// "ExplorerTreeViewOrdner".
    /// </summary>
    public enum NodeType
    {
        /// <summary>
        /// Converter's fallback value, and also the value of a NodeType field that has not been
        /// assigned.
        /// </summary>
        Unknown = 0,
        ObberaArchive,
        Subfolder,
        CustomerGroup,
        Customer,
        MeasureSitesGroup,
        MeasureSite,
        MeasurementsGroup,
        Measurement,
        Installation,
        Component,
        ArchiveDevicePrototype,
        ArchiveDevice,
        ArchivePc,
    }

    /// <summary>
    /// Describes one enumerated field in a node's attribute layout: its row, type, default,
    /// trailing text, and visible and read-only flags. The default is held as a plain int rather
    /// than as a member of a particular enum.
    /// </summary>
    public class EnumAttribute
    {
        string _trailingText;
        int _row;
        EnumAttributeType _type;
        int _defaultValue;
        bool _visible;
        bool _readOnly;

        /// <summary>
        /// Starts visible and editable with empty trailing text. iDefault is stored without any
        /// range check.
        /// </summary>
        public EnumAttribute(int row, EnumAttributeType type, int iDefault)
        {
            TrailingText = "";
            Row = row;
            Type = type;
            IsReadOnly = false;
            IsVisible = true;
            DefaultValue = iDefault;
        }

        #region PROPERTIES

        public int Row
        {
            // Row is stored as given. Nothing here checks that rows are unique.
            get { return _row; }
            set { _row = value; }
        }

        public EnumAttributeType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public string TypeAsString
        {
            // Example: HistoryPeekType gives "Enum.Archive.EnumAttribute.HistoryPeekType".
            get { return Converter.TypeToString(_type); }
        }

        public string TrailingText
        {
            get { return _trailingText; }
            set { _trailingText = value; }
        }

        public int DefaultValue
        {
            // The int is not tied to any enum type here, so nothing limits which values it holds.
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }

        public bool IsReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; }
        }

        public bool IsVisible
        {
            get { return _visible; }
            set { _visible = value; }
        }
        #endregion
    }

}
