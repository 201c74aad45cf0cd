using System.ComponentModel;

namespace Obbera.Base.StructureDescription
{
    public enum AttributeGroupType
    {
        [Description("Attribute Group type customer.")]
        Customer,
        [Description("Attribute Group type cooling device.")]
        MeasureSitesCoolingDevice,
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
        [Description("unknownAttribute Group type .")]
        Unknown
    }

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
        [Description("Node Type undefined node type.")]
        Unknown
    }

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
        [Description("Unknown Attribute Type Type.")]
        Unknown
    }

    public enum EnumAttributeType
    {
        [Description("Enum Attribute Type Type of refrigerant.")]
        MeasureSitesRefrigerant,
        [Description("Unknown Attribute Type Type.")]
        Unknown
    }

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
        [Description("DateTime Attribute Type Date.")]
        DateTime,
        [Description("Unknown Attribute Type Type.")]
        Unknown
    }

    public enum FloatAttributeType
    {
        [Description("Float Attribute Type Amount of refrigerant.")]
        RefrigerantAmount,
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
        [Description("Float Attribute Type Cloth isolation for PMV measuring.")]
        PmvClothIsolation,
        [Description("Float Attribute Type Activity for PMV measuring.")]
        PmvActivity,
        [Description("This is the volume flow at the vent temperature at this position.")]
        ReferenceVolumeFlow,
        [Description("This is the k-factor at the vent temperature at this position.")]
        KFactor,
        [Description("Unknown Attribute Type Type.")]
        Unknown
    }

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
        [Description("Long Attribute Type Unknown.")]
        Unknown
    }
}
