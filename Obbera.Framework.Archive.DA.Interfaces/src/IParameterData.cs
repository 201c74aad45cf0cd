/*
 * Describes the stored value of a parameter: active and visible flags shared by all types, plus a
 * description id and a typed value for each type.
 */
using System;

namespace Obbera.Framework.Archive.DA.Interfaces
{
    public interface IParameterData
    {
        bool IsActive { get; set; }
        bool IsVisible { get; set; }
    }

    public interface IBoolData : IParameterData
    {
        int DescriptionId { get; }
        bool Value { get; set; }
    }

    public interface IDateTimeData : IParameterData
    {
        int DescriptionId { get; }
        DateTime Value { get; set; }
    }

    public interface IEnumData : IParameterData
    {
        int DescriptionId { get; }
        /// <summary>
        /// Enum values, like string list values, are stored as an index and not as text.
        /// </summary>
        int ValueIndex { get; set; }
    }

    public interface IFloatData : IParameterData
    {
        int DescriptionId { get; }
        /// <summary>
        /// Float and int values are nullable, so they can be absent; long, ulong, bool and date
        /// values always hold a value.
        /// </summary>
        float? Value { get; set; }
    }

    public interface IIntData : IParameterData
    {
        int DescriptionId { get; }
        int? Value { get; set; }
    }

    public interface ILongData : IParameterData
    {
        int DescriptionId { get; }
        /// <summary>
        /// LongParameter reads and writes this directly and compares before writing, so an
        /// unchanged write raises no event.
        /// </summary>
        long Value { get; set; }
    }

    public interface IStringData : IParameterData
    {
        int DescriptionId { get; }
        string Value { get; set; }
    }

    public interface IStringListData : IParameterData
    {
        int DescriptionId { get; }
        int ValueIndex { get; set; }
    }

    public interface IUlongData : IParameterData
    {
        int DescriptionId { get; }
        ulong Value { get; set; }
    }
}
