/*
 * Describes each kind of archive parameter: bool, date-time, enum, float, int, long, string list,
 * string and ulong. Each kind is an IParameterDescription plus its own limits, a list of
 * validators typed to that kind, and a Data object from the data-access layer. The numeric kinds
 * also carry a GetRawValue/GetUserValue pair with the same signatures as the value converter
 * interfaces, and the search filters use the same types for their bounds.
 */
using System.Collections.Generic;
using Obbera.Framework.Archive.DA.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Validators;

namespace Obbera.Framework.Archive.BL.Interfaces.Description.Parameters
{
    public interface IBoolParameterDescription : IParameterDescription
    {
        List<IBoolValidator> Validators { get; }
        IBoolParameterDescriptionData Data { get; }
    }

    public interface IDateTimeParameterDescription : IParameterDescription
    {
        DateTimeDisplayMode DisplayMode { get; }
        List<IDateTimeValidator> Validators { get; }
        IDateTimeParameterDescriptionData Data { get; }
    }

    public interface IEnumParameterDescription : IParameterDescription
    {
        /// <summary>
        /// DefaultIndex is an int kept next to this string array rather than a default string, so a
        /// valid value lies within the array's bounds.
        /// </summary>
        string[] PossibleValues { get; }
        int DefaultIndex { get; }
        List<IEnumValidator> Validators { get; }
        IEnumParameterDescriptionData Data { get; }
    }

    public interface IFloatParameterDescription : IParameterDescription
    {
        float Min { get; }
        float Max { get; }
        int Precision { get; }
        /// <summary>
        /// Both directions take and return float?, so a conversion can accept and yield no value;
        /// Min, Max and Precision above give the float limits.
        /// </summary>
        float? GetRawValue(float? fUserValue);
        float? GetUserValue(float? fRawValue);
        List<IFloatValidator> Validators { get; }
        IFloatParameterDescriptionData Data { get; }
    }

    public interface IIntParameterDescription : IParameterDescription
    {
        List<IIntValidator> Validators { get; }
        int Min { get; }
        int Max { get; }
        /// <summary>
        /// Like the float pair, the int conversions are nullable in both directions.
        /// </summary>
        int? GetRawValue(int? iUserValue);
        int? GetUserValue(int? iRawValue);
        IIntParameterDescriptionData Data { get; }
    }

    public interface ILongParameterDescription : IParameterDescription
    {
        long Min { get; }
        long Max { get; }
        List<ILongValidator> Validators { get; }
        /// <summary>
        /// Unlike the int and float pairs, the long conversions are not nullable, so the caller
        /// must have a value before converting.
        /// </summary>
        long GetRawValue(long iUserValue);
        long GetUserValue(long iRawValue);
        ILongParameterDescriptionData Data { get; }
    }

    /// <summary>
    /// Base of every typed description, holding what all kinds share: identity, display order,
    /// name, trailing text, visibility, read-only and uniqueness flags, an image and a choice
    /// group. Kind-specific limits live only in the derived interfaces.
    /// </summary>
    public interface IParameterDescription
    {
        int Id { get; }
        int Order { get; }
        string Name { get; }
        string TrailingText { get; }
        IVisibilityDescription Visibility { get; }
        bool IsReadOnly { get; }
        bool IsUnique { get; }
        IImageDescription Image { get; }
        /// <summary>
        /// Comes from IParameterGroupDescription.CreateChoiceGroup and carries only a string Id.
        /// </summary>
        IChoiceGroupDescription ChoiceGroup { get; }
    }

    public interface IStringListParameterDescription : IParameterDescription
    {
        string[] PossibleValues { get; }
        List<IStringListValidator> Validators { get; }
        IStringListParameterDescriptionData Data { get; }
    }

    public interface IStringParameterDescription : IParameterDescription
    {
        /// <summary>
        /// MaxLength, IsMultiLine and InvalidChars are fixed when the description is built by
        /// CreateStringParameter, and the typed validators below add further checks.
        /// </summary>
        int MaxLength { get; }
        bool IsMultiLine { get; }
        char[] InvalidChars { get; }
        List<IStringValidator> Validators { get; }
        IStringParameterDescriptionData Data { get; }
    }

    public interface IUlongParameterDescription : IParameterDescription
    {
        ulong Min { get; }
        ulong Max { get; }
        List<IUlongValidator> Validators { get; }
        /// <summary>
        /// Non-nullable in both directions, like the long pair.
        /// </summary>
        ulong GetRawValue(ulong iUserValue);
        ulong GetUserValue(ulong iRawValue);
        IUlongParameterDescriptionData Data { get; }
    }
}
