/*
 * Declares the closed sets of identifiers the structure description works with: kinds of attribute
 * group, kinds of tree node, and one attribute-identifier enum per value kind (bool, enum,
 * DateTime, float, long). No member has an explicit value, so each member's number is its position
 * counting from zero, and default(T) is the first member rather than Unknown. Members above each
 * Unknown carry a System.ComponentModel Description attribute, while the block listed after
 * Unknown carries none. NodeData keeps one dictionary per attribute enum it uses, so the same
 * member name in two enums never shares a key.
 */
using System.ComponentModel;

namespace Obbera.Base.StructureDescription
{
    /// <summary>
    /// Tags the groups created through Node.CreateParameterGroupDescription and
    /// CreateChoiceGroupDescription. Values follow position: Customer is 0, MeasureSite 3,
    /// Measurement 6, Unknown 17 and Address 18. Inserting a member anywhere but the end renumbers
    /// every member after it.
    /// </summary>
    public enum AttributeGroupType
    {
        /// <summary>
        /// At value 0, Customer is also what an unassigned AttributeGroupType field reads as.
        /// </summary>
        [Description("Attribute Group type customer.")]
        Customer,
        [Description("Attribute Group type cooling device.")]
        MeasureSitesCoolingDevice,
        /// <summary>
        /// The default structure tags both the measure-site address group and the customer address
        /// group with this type, so the type alone does not show which node a group belongs to.
        /// </summary>
        [Description("Attribute Group type address.")]
        MeasureSitesAddress,
        [Description("Attribute Group type measure sites.")]
        MeasureSite,
        [Description("Attribute Group type devices.")]
        Installation,
        [Description("Attribute Group type callibration device.")]
        Component,
        [Description("Attribute Group type measuring program.")]
        Measurement,
        /// <summary>
        /// MeasureSites (7) is a different member from MeasureSite (3); the default structure tags
        /// its measure-site group with MeasureSite.
        /// </summary>
        [Description("Attribute Group type measure sites.")]
        MeasureSites,
        [Description("Attribute Group type hole positions.")]
        HolePosition,
        [Description("Attribute Group type measuring points.")]
        MeasuringPoints,
        [Description("Attribute Group type Measuring program.")]
        MeasuringProgram,
        [Description("Attribute Group type Measuring point.")]
        MeasuringPoint,
        [Description("Attribute Group type Result measurement.")]
        RltMeasurementFolder,
        [Description("Attribute Group type Geometry.")]
        Geometry,
        [Description("Attribute Group type Geometry.")]
        PmvClothIsolation,
        [Description("Attribute Group type Geometry.")]
        PmvActivity,
        [Description("Attribute Groups of Measure sites and Installations.")]
        MeasureSiteInstallation,
        /// <summary>
        /// Unknown is 17, but it is not the last member: the untagged names below continue at 18.
        /// Unknown therefore cannot serve as a member count or as an upper bound when iterating or
        /// range-checking this enum.
        /// </summary>
        [Description("unknownAttribute Group type .")]
        Unknown,
        // used by 012, 041, 052, 054, 056, 057, 058
        Address, Channel, Common, Details, Device, DeviceAttributes, FolderAttributes, Group0, Group1, Group2, Group3,
        /// <summary>
        /// The digit in Group0 to Group6 is not the enum value. Counting on from Address at 18,
        /// Group0 is 25, and Group4, the first name on this line, is 29.
        /// </summary>
        Group4, Group5, Group6, Main, MeasurePoint, MeasureSiteAttributes, MeasuringPointAttributes,
        MeasuringPointExternalAttributes, MeasuringProgramAttributes, Name, PmvClimateTabAttributes,
        PmvNetTabAttributes, Protocol_Line, PyroGrafDoc, PyroGrafDocDevPhase, PyroGrafDocDevProc,
        PyroGrafDocDevSetPoint, RltProgramAttributes, RltRectangularFrameAttributes, t480Attributes,
        RltCircularFrameAttributes,
    }

    /// <summary>
    /// Identifies a kind of tree node. A Node description, StructureRoot.RootNodeType and each
    /// NodeData hold one, and Node's child lists store these values rather than Node objects.
    /// Because MeasureSite is 0, an unassigned NodeType reads as MeasureSite, not Unknown.
    /// </summary>
    public enum NodeType
    {
        [Description("Node Type A measure site.")]
        MeasureSite,
        [Description("Node Type A measurement.")]
        Measurement,
        [Description("Node Type A installation.")]
        Installation,
        [Description("Node Type A customer.")]
        Customer,
        [Description("Node Type A component.")]
        Component,
        [Description("Node Type Archive device.")]
        ArchiveDevice,
        /// <summary>
        /// Value 6. The default structure passes this as its root node type and builds the root
        /// description from it with isRemoveable false.
        /// </summary>
        [Description("Node Type Archive PC.")]
        ArchivePc,
        [Description("Node Type A measuring program.")]
        MeasuringProgram,
        [Description("Node Type A folder.")]
        Folder,
        [Description("Node Type A measuring point.")]
        MeasuringPoint,
        [Description("Node Type A default measuring point.")]
        DefaultMeasuringPoint,
        [Description("Node Type A Report Template.")]
        Report,
        [Description("Node Type Turbulence result measurement folder.")]
        TurbulenceIntensityMeasurementFolder,
        [Description("Node Type Result measurement folder.")]
        RltMeasurementFolder,
        [Description("Node Type Result measurement.")]
        RltMeasurement,
        [Description("Node Type turbulence measurement.")]
        TurbulenceIntensityMeasurement,
        [Description("Node Type Date folder.")]
        SD_DateFolder,
        [Description("Node Type Date folder.")]
        SD_ROOTFolder,
        [Description("Node Type A T835 measurement.")]
        T835Measurement,
        [Description("Node Type A WBGT measurement folder.")]
        WBGTMeasurementFolder,
        [Description("Node Type A WBGT measurement.")]
        WBGTMeasurement,
        [Description("Node Type A PMV measurement folder.")]
        PMVMeasurementFolder,
        [Description("Node Type A PMV measurement.")]
        PMVMeasurement,
        [Description("Node Type A mean measurement.")]
        MeanMeasurement,
        [Description("Node Type A RLT mean measurement.")]
        RltMeanMeasurement,
        [Description("Node Type A PMV mean measurement.")]
        PMVMeanMeasurement,
        [Description("Node Type a NET measurement folder.")]
        NETMeasurementFolder,
        [Description("Node Type a NET measurement.")]
        NETMeasurement,
        [Description("Node Type a NET mean measurement.")]
        NETMeanMeasurement,
        /// <summary>
        /// Unknown is 29, and the untagged block continues from Archives at 30. InvalidNode and
        /// None below are separate members with their own numbers, so a check against Unknown does
        /// not catch them.
        /// </summary>
        [Description("Node Type undefined node type.")]
        Unknown,
        // used by 012, 017, 041, 052, 054, 056, 057, 058, 059, 068
        Archives, Array, ArrayElement, Atmosphere, CEBChillerMeasurement, Clathrane, ClimateEasySensors,
        ClimaVeriFyMeasurement, CompressionMeasurement, Compressor, Computer, DataLogger, DataNode, DataStorageRoot,
        DateTimeFormat, Delphin, Device, Device_Average, Device_AverageEnergy, Device_AveragePower,
        Device_EnergyCounter, Device_Instantaneously, Device_MinMax, Device_Statistic, Device_Threshold,
        DeviceMeasurement, DeviceSdCard, DeviceSetting, DeviceSettings, Diagram, EventNode, ExhaustHoodMeasurement,
        ExpertModel, FixedBuildingMeasureFolder, FolderNode, FolderProtocols, GeneralProtocol,
        GeneralProtocolPunctual, Group, InfoNode, InfoQAProtocolNode, InternalSensor, InvalidNode, KLIMAElementGroup,
        Laplace, Location, LocationNode, Logbook, MeanMeasurementNET, MeanMeasurementPMV, MeanValueRlt,
        /// <summary>
        /// MeasPoint and Measpoint are distinct members with distinct numbers because C# names are
        /// case-sensitive. A name lookup that ignores case cannot tell such a pair apart.
        /// </summary>
        MeasChannelNode, MeasDataBase, MeasDataFolder, MeasFileNode, MeasPoint, Measpoint, MeasPointValFound,
        MeasProt, MeasSettings, MeasurementData, MeasurementDirect, MeasurementFile, MeasurementFolder,
        MeasurementFolderNet, MeasurementFolderPmv, MeasurementFolderRlt, MeasurementFolderTurb,
        MeasurementFolderWbgt, MeasurementInstrumentArchive, MeasurementInstrumentArchives,
        MeasurementIstInternalMinuteSeries1, MeasurementIstLocalMinuteSeries1, MeasurementList, MeasurementNET,
        MeasurementNode, MeasurementPMV, MeasurementPoint, MeasurementPointNode, MeasurementProgramFolder,
        MeasurementProtocol, MeasurementProtocolFolder, MeasurementResult, MeasurementResultNode, Measurements,
        MeasurementSeries, MeasurementSite, MeasurementValueRlt, MeasurementValueTurbulence, MeasurementView,
        MeasuringPointBasedOnSite, MeasuringPointDefault, MeasuringProgramNode1, Meter, MT980MeasurementProtocol,
        MultiChannelMeasurement, MultiChannelMeasurementSeries, NetMeasurement, NetMeasurementFolder,
        NetMeasurementLimitsFolder, NetMeasurementProtocol, NetMeasurementProtocolArchive,
        NetMeasurementProtocolArchiveFolder, NetMeasurementProtocolFolder, NetParam, NextDaysRoot, Node,
        /// <summary>
        /// PC and Pc differ only in letter case and have different numbers. The same holds for
        /// NetMeasurement and NETMeasurement, PmvMeasurement and PMVMeasurement, and
        /// WbgtMeasurement and WBGTMeasurement elsewhere in this enum.
        /// </summary>
        NODETYPE_PROTOCOL, None, Oxygen, PartialMeasurementEntry, PartialProbeEntry, PC, Pc,
        PFanSecurityLoggerMeasurement, Plant, PmdNode, Pmv, PmvMean, PmvMeasurement, PmvNetMeasurementFolders,
        PmvNetMeasurementProtocolFolders, PmvParam, PmvTaskFolders, Point, PresetValuesRoot, PressurePumpControl,
        Probe, ProbeEntry, ProductionController, Prog, ProgExternal, ProgExternal2, ProgMeas, ProgNet, ProgPmv,
        Program, ProgramNode, ProgTurb, ProgWbgt, Protocol, ProtocolConfig, Protocolline, ProtocolRLT,
        ProtocolRltPunctual, ProtocolTURB, PTSBusMeasurement, RemoteDisplayMeasurement, ResolutionValue, Rlt, RltMean,
        RltMeasurementArchive, RltMeasurementExtended, RltMeasurementProgramFolder,
        RltMeasurementProgramFolderExtended, RltMeasurementProtocolFolders, RltMeasurementUpdate,
        RltMeasurementUpdateExtended, RltMeasuringProgram, RltParameter, RLTProgram, RLTProtocol,
        Robo_Atex_Smart_Q_Motor, Root, RootNode, RootNodeType, SavedArea, SensorIndication, Setting,
        ShortTermMeasurement, SigmaL, Signal_Measurement, SingleChannelMeasurement, SingleChannelMeasurementSeries,
        SingleObject, Site, StandardLogbook, StandardMeasurement, StandardMeasurementSeries, StandardSetting,
        SubArray, SubElement, SyncRoot, T480, T480Mean, T480Mv, T835, TemperatureLimit, TemplateCO2,
        TemplateCO2PointNode, TemplateIAQ, TemplateIAQPointNode, TemplateRH, TemplateRHPointNode, TemplateTC,
        TemplateTCPointNode, TMS_MSRPRT_TYPE_PROTOCOLS_CHART, TMS_MSRPRT_TYPE_PROTOCOLS_INDOOR_AIR_CLIMATE,
        TMS_MSRPRT_TYPE_REPORT_INSTRUMENT, TrendDataGroup, TRltDefault, TRltDefaultMean, TRltDefaultMeasurement,
        TRPlusMeasurement, TURBProgram, TURBProtocol, Turbulence, TurbulenceAverage,
        TurbulenceIntensityMeasurementProgram, TurbulenceMeasurement, TurbulenceMeasuringProgram, TurbulenceParameter,
        UnknownFile, UserDefinedBoolProperty, UserProfile, ValuesFormat, ValuesNode, ValuesNode24h,
        ValuesNode30min, ValuesNodeWithLimit, ValuesRecoNode, ValuesReducedNode, ValVerFormat,
        VirtPipeEstimateProtocol, VirtPipeEstimateProtocolPunctual, WBGT, WbgtMeasurement, WBGTMeasurementFolders,
        WBGTMeasurementProtocol, WbgtParam, WbgtProtocol, WbgtProtocolPunctual,
    }

    /// <summary>
    /// Keys NodeData.BoolAttributes and names the attributes added with Node.AddBoolAttribute.
    /// MeasureSitesOwnerAddress is 0 and doubles as default(BoolAttributeType).
    /// </summary>
    public enum BoolAttributeType
    {
        [Description("Bool Attribute Type Flag if the owners address shall be used.")]
        MeasureSitesOwnerAddress,
        [Description("Bool Attribute Type Flag if décor temperature is measured.")]
        AbsolutePressureMeasured,
        [Description("Bool Attribute Type Flag if temperature is measured.")]
        TemperaturMeasured,
        [Description("Bool Attribute Type Flag if humidity is measured.")]
        RelativeHumidityMeasured,
        /// <summary>
        /// Unknown is 4. None, listed later in the untagged block, is a different member with a
        /// higher number.
        /// </summary>
        [Description("Unknown Attribute Type Type.")]
        Unknown,
        // used by 012, 041, 052, 058, 059
        ARG_Point_MeasureP, ARG_Point_MeasureRH, ARG_Point_MeasureT, BackendTranslation, HasHumidity, HasPressure,
        HasTemperature, HumidityDetermination, HumidityMeasured, IsInMonitoringSystem, MeasureHumidity,
        /// <summary>
        /// MeasureTemperatur and MeasureTemperature are separate members, as are TemperaturMeasured
        /// above and TemperatureMeasured below. A value stored under one is not found under the
        /// other in a dictionary keyed on this enum.
        /// </summary>
        MeasurePressure, MeasureTemperatur, MeasureTemperature, MeasuringLocation_SystemDataSameAsCustomerData, None,
        PressureMeasured, SpeedOfAirDetermination, T770DF__00000c38, TemperatureDetermination, TemperatureMeasured,
    }

    /// <summary>
    /// There are only two members: MeasureSitesRefrigerant is 0 and Unknown is 1. Unlike the other
    /// enums here, Unknown is the last and highest value.
    /// </summary>
    public enum EnumAttributeType
    {
        [Description("Enum Attribute Type Type of refrigerant.")]
        MeasureSitesRefrigerant,
        [Description("Unknown Attribute Type Type.")]
        Unknown
    }

    /// <summary>
    /// Keys NodeData.DateTimeAttributes. The default measurement group uses MeasurementStart (0)
    /// and MeasurementEnd (1), and the untagged block starts at 6.
    /// </summary>
    public enum DateTimeAttributeType
    {
        [Description("DateTime Attribute Type Start time of a measurement.")]
        MeasurementStart,
        [Description("DateTime Attribute Type End time of a measurement.")]
        MeasurementEnd,
        [Description("DateTime Attribute Type End date of the measurement period.")]
        EndDate,
        [Description("DateTime Attribute Type Starting date of the measurement period.")]
        StartDate,
        /// <summary>
        /// This member is scoped to the enum and is written DateTimeAttributeType.DateTime, so it
        /// does not hide System.DateTime in code that uses both.
        /// </summary>
        [Description("DateTime Attribute Type Date.")]
        DateTime,
        /// <summary>
        /// Unknown is 5, followed by ARG_Program_Starttime at 6.
        /// </summary>
        [Description("Unknown Attribute Type Type.")]
        Unknown,
        // used by 012, 041, 052, 054, 056, 057, 058
        ARG_Program_Starttime, ARG_Program_Stoptime, Changed, Created, Date, DateTimeAttributeIndex1, DateTimeUtc,
        EndTime, MeasStartTime, MeasStopTime, MeasurementDate, MeasurementTimeStamp, MeasuringStartCriterionTimeStamp,
        MeasuringStopCriterionTimeStamp, ReadingTime, RecordingStartTime, StartTime, StopTime, T770DF__00005468, Time,
        TimeStamp, ValidFrom, ValuesOff, ValuesOn,
    }

    /// <summary>
    /// Keys NodeData.FloatAttributes, whose values are nullable floats. The default structure uses
    /// RefrigerantAmount (0) and MeasureSitesAltitude (1). The 43 described members run from 0 to
    /// 42, Unknown is 43, and the untagged block follows.
    /// </summary>
    public enum FloatAttributeType
    {
        [Description("Float Attribute Type Amount of refrigerant.")]
        RefrigerantAmount,
        /// <summary>
        /// LongAttributeType has a member with the same name, but the two are unrelated values of
        /// different enums. The default structure stores site altitude through this float one.
        /// </summary>
        [Description("Float Attribute Type Altitude.")]
        MeasureSitesAltitude,
        [Description("Float Attribute Type Flow rate correction factor.")]
        FlowRateCorrectionFactor,
        [Description("Float Attribute Type Absolute pressure.")]
        AbsolutePressure,
        [Description("Float Attribute Type Diameter.")]
        Diameter,
        [Description("Float Attribute Type Electric power.")]
        ElectricPower,
        [Description("Float Attribute Type Accuracy of duct dimensions.")]
        AccuracyOfDuctDimensions,
        [Description("Float Attribute Type Horizontal edge spacing.")]
        HorizontalEdgeSpacing,
        [Description("Float Attribute Type Square side length.")]
        SquareSideLength,
        [Description("Float Attribute Type Edge spacing circle.")]
        EdgeSpacingCircle,
        [Description("Float Attribute Type Edge spacing square.")]
        EdgeSpacingSquare,
        [Description("Float Attribute Type Rectangle a side length.")]
        RectangleASideLength,
        [Description("Float Attribute Type Rectangle B side length.")]
        RectangleBSideLength,
        [Description("Float Attribute Type Relative humidity.")]
        RelativeHumidity,
        [Description("Float Attribute Type Pitot factor.")]
        PitotFactor,
        [Description("Float Attribute Type Temperatur.")]
        Temperatur,
        [Description("Float Attribute Type Uncertainty of air density.")]
        UncertaintyOfAirDensity,
        [Description("Float Attribute Type Vertical edge spacing.")]
        VerticalEdgeSpacing,
        [Description("Float Attribute Type Draught rating.")]
        DraughtRating,
        [Description("Float Attribute Type Mean flow velocity.")]
        MeanFlowVelocity,
        [Description("Float Attribute Type Mean temperature.")]
        MeanTemperature,
        [Description("Float Attribute Type Turbulence.")]
        Turbulence,
        [Description("Float Attribute Type Mean volume flow.")]
        MeanVolFlow,
        [Description("Float Attribute Type Uncertainty of the velocity.")]
        VelocityUncertainty,
        [Description("Float Attribute Type Uncertainty of the volume flow.")]
        VolFlowUncertainty,
        [Description("Float Attribute Type Value of the pyrometer emissivity")]
        PyroEmissivity,
        [Description("Float Attribute Type Maximum general heat.")]
        PyroIrMax,
        [Description("Float Attribute Type Minimum general heat.")]
        PyroIrMin,
        [Description("Float Attribute Type General heat.")]
        PyroIr,
        [Description("Float Attribute Type Operation temperature.")]
        PyroTc,
        [Description("Float Attribute Type Relative humidity.")]
        PyroRh,
        [Description("Float Attribute Type Dew point temperature.")]
        PyroTd,
        [Description("Float Attribute Type Atmospheric temerature.")]
        PyroAt,
        [Description("Float Attribute Type Tempature difference dew point calculation.")]
        PyroDeltaTd,
        [Description("Float Attribute Type Maximum temperature difference dew point calculation.")]
        PyroDeltaTdMax,
        [Description("Float Attribute Type Minimum temperature difference dew point calculation.")]
        PyroDeltaTdMin,
        [Description("Float Attribute Type Relative humidity of the steel.")]
        PyroRhsi,
        [Description("Float Attribute Type Maximum relative humidity.")]
        PyroRhMax,
        [Description("Float Attribute Type Minimum relative humidity.")]
        PyroRhMin,
        /// <summary>
        /// PmvClothIsolation and PmvActivity also exist in AttributeGroupType. Those members are
        /// values of a different type and are kept in no dictionary alongside these.
        /// </summary>
        [Description("Float Attribute Type Cloth isolation for PMV measuring.")]
        PmvClothIsolation,
        [Description("Float Attribute Type Activity for PMV measuring.")]
        PmvActivity,
        [Description("This is the volume flow at the vent temperature at this position.")]
        ReferenceVolumeFlow,
        [Description("This is the k-factor at the vent temperature at this position.")]
        KFactor,
        /// <summary>
        /// Unknown is 43; Activity, first in the block below, is 44.
        /// </summary>
        [Description("Unknown Attribute Type Type.")]
        Unknown,
        // used by 012, 041, 052, 054, 056, 058, 059
        Activity, ActivityValue, AirMass, AirPressure, AirVelocityDeviationEasyClimate, AirVelocityEasyClimate,
        AirVelocityHumidityEasyClimate, AirVelocityMaxEasyClimate, AirVelocityMinEasyClimate, AirvolumeFlow, Altitude,
        ArchiveRelativeHumidity, ARG_Point_FlowRateCorrectionFactor, ARG_Point_GeometryDiameter,
        ARG_Point_GeometryRectangleA, ARG_Point_GeometryRectangleB, ARG_Point_P, ARG_Point_PitotFactor,
        ARG_Point_Power, ARG_Point_RH, ARG_Point_T, ArithmeticMeanTemperatureEasyClimate, AtmosphericPressure,
        AverageTemperature, AverageVelocity, AvgTemp, CircularPipelineDiameter, ClothIsolationValue, Co2Content,
        ColdFlag, DefaultTemp, DimensionsBoundaries, DividerFlagColdFlag, DividerFlagHotFlag, Draught,
        DuctCrossSection, EdgeSpacingCircleValue, EdgeSpacingHorizontalValue, EdgeSpacingRectangleHorizontal,
        EdgeSpacingRectangleSquare, EdgeSpacingRectangleVertical, EdgeSpacingSquareValue, EdgeSpacingVerticalValue,
        EvaporationTemperature, FG_AmbientTemp, FlowFactor, FlowProfileFactor, GeometryCircleDiameter,
        GeometryDiameter, GeometryRectangleA, GeometryRectangleB, GeometryRectangleSideALength,
        GeometryRectangleSideBLength, Humidity, HumidityValue, Illumination1EasyClimate, Illumination2EasyClimate,
        Illumination3EasyClimate, LevelAbs, LocationHeightClimate, LocationHeightNet, MaxDeltaFlagColdFlag,
        MaxDeltaFlagHotFlag, MaximalValueEasyClimate, MaxOutputPower, MaxTempCold, MaxTempHot, MeanAirVelocity,
        MeasurementSetup_AltitudeASL, MinClothIsolation, MinimalValueEasyClimate, MinTempCold, MinTempHot,
        NumberOfPixelsColdFlag, NumberOfPixelsHotFlag, OxygenContent, PercentageFlagColdFlag, PercentageFlagHotFlag,
        PipeDiameter, Power, PressureA, PressureValue, RectangleLength, RectangleWidth, RectangularDuctA,
        RectangularDuctB, RectangularPipelineA, RectangularPipelineB, RefrigerantWeightKG, RltVolumeFlow,
        RoughTemperature, RoundPipeDiameter, SizeX, SizeY, Speed, StandardDeviation, StandardDeviationEasyClimate,
        /// <summary>
        /// Temperature here is a separate member from the described Temperatur member above.
        /// </summary>
        Surface, TargetValueFlowRate, Temperature, TemperatureEasyClimate, TemperatureHumidityEasyClimate,
        TemperatureValue, TurbulenceIntensityEasyClimate, UncertaintyChannel, UncertaintyChannelValue,
        UncertaintyDensity, UncertaintyDensityValue,
    }

    /// <summary>
    /// Keys NodeData.LongAttributes, whose values are plain Int64. Unlike the float and integer
    /// dictionaries, a long entry cannot hold null.
    /// </summary>
    public enum LongAttributeType
    {
        [Description("Long Attribute Type Altitude.")]
        MeasureSitesAltitude,
        [Description("Length Attribute Type Number of values.")]
        NumberOfValues,
        [Description("Long Attribute Type Duration.")]
        Duration,
        [Description("Long Attribute Type Horizontal Layout.")]
        HorizontalLayout,
        [Description("Long Attribute Type Measuring rate.")]
        MeasuringRate,
        [Description("Long Attribute Type Vertical Layout.")]
        VerticalLayout,
        [Description("Long Attribute Type Number of parameters.")]
        NumberOfParameters,
        [Description("Long Attribute Type Hole position circle.")]
        HolePositionCircle,
        [Description("Long Attribute Type Hole position rectangle.")]
        HolePositionRectangle,
        [Description("Long Attribute Type Points in the semi axis.")]
        PointsSemiAxis,
        [Description("Long Attribute Type Number of additional rows/columns.")]
        NumberOfAxis,
        [Description("Long Attribute Type Measuring duration of turbulence intensity.")]
        TurbulenceMeasurementDuration,
        /// <summary>
        /// Unknown is 12; ARG_Program_Duration, first in the untagged block, is 13.
        /// </summary>
        [Description("Long Attribute Type Unknown.")]
        Unknown,
        // used by 012, 041, 052, 058
        ARG_Program_Duration, ARG_Program_MeasInterval, ARG_Program_Nummea,
        ArithmeticMeanTemperatureDurationEasyClimate, Cols, FDEV_Av_DEV__00000e38, Grid, GridPointsAxis,
        GridPointsHorizontal, GridPointsSemiAxis, GridPointsVertical, HolePosition_PointsAxis,
        HolePosition_PointsHorizontal, HolePosition_PointsSemiAxis, HolePosition_PointsVertical,
        /// <summary>
        /// LongAttributeIndex0, LongAttributeIndex1 and LongAttributeIndex11 are 30, 31 and 32; the
        /// digits in their names are not their values.
        /// </summary>
        HolePositionQuadratic, Interval, LongAttributeIndex0, LongAttributeIndex1, LongAttributeIndex11,
        MeasTotalNbOfRecords, MeasTotalNbOfSeconds, MeasuredValuesCount, MeasurementDuration, MeasurementPointAmount,
        MeasurementRate, MeasuringInterval, Method, NoOfChannels, NoOfValues, NrChannels, NrSamples, NumberOfColumn,
        NumberOfColumns, NumberOfLine, NumberOfLines, NumberOfStoredValues, Radials, Rate, RecordingTime, Rows,
        Semiaxes, SequenceNumber, TypeOfMeasure, TypeOfMeasuring,
    }
}
