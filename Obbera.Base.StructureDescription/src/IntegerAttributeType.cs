/*
 * Lists the identifiers for integer attributes. NodeData keys its nullable-int dictionary on them,
 * and Node.AddIntegerAttribute names each attribute with one. Values follow position, so
 * MeasureSitesYearOfManufacture, the member the default structure uses, is 0 and also
 * default(IntegerAttributeType).
 */
using System.ComponentModel;

namespace Obbera.Base.StructureDescription
{
    public enum IntegerAttributeType
    {
        [Description("Integer Attribute Type Year of manufacture.")]
        MeasureSitesYearOfManufacture,

        [Description("Integer Attribute Type Geometric form.")]
        Geometry,
        [Description("Integer Attribute Type Measuring type.")]
        MeasuringType,
        [Description("Integer Attribute Type Start criteria.")]
        StartCriteria,
        [Description("Integer Attribute Type End criteria.")]
        EndCriteria,
        [Description("Integer Attribute Type Unit of cloth isolation.")]
        UnitClothIsolation,
        [Description("Integer Attribute Type Unit of activity.")]
        UnitActivity,
        [Description("Integer Attribute Type Unit of k-factor.")]
        KFactorUnit,
        [Description("Integer Attribute Type Unit of length.")]
        LengthUnit,
        /// <summary>
        /// Unknown is 9, and ActivityClimate, first in the untagged block, continues at 10. Unknown
        /// is therefore no upper bound for this enum.
        /// </summary>
        [Description("Unknown Attribute Type Type.")]
        Unknown,
        // used by 012, 041, 052, 058, 059
        ActivityClimate, ActivityNet, ActivityUnit, ARG_Point_GeometryType, ARG_Program_Measmode,
        ARG_Program_Startmode, ARG_Program_Stopmode, CalculationType, ClothIsolationUnit, DiskOverflow, EndCondition,
        FP_BL_RefTemp, FurnanceYear, GeometryAmbition, GeometryAshraeVrt, GeometryRectangleUnit, GeometryType,
        GeometryUnit, MeasProgType, MeasurementInterval, MeasurementMode, MeasuringEndCriteria,
        MeasuringLocation_System_BoilerType_YearOfManufacture, MeasuringStartCriteria, ProgramType, RLTLayout,
        StartCondition, StartTrigger, StopCriteria, StopTrigger, Year,
    }
}
