/*
 * Describes the stored form of a parameter description: members common to every parameter, then
 * one interface per value type. Each of those adds its default and, where it applies, a range, a
 * precision, a maximum length or a list of possible values.
 */
using System;

namespace Obbera.Framework.Archive.DA.Interfaces.Description
{
    public interface IParameterDescriptionData
    {
        int Id { get; }
        int Order { get; }
        string Name { get; }
        string TrailingText { get; }
        VisibilityDescriptionData Visibility { get; }
        bool IsReadOnly { get; }
        bool IsUnique { get; }
        /// <summary>
        /// The data holds only a flag; the choice group object itself goes to the parameter
        /// description when that description is created.
        /// </summary>
        bool IsInChoiceGroup { get; }
        bool IsVisibilityDynamic { get; }
    }

    public interface IBoolParameterDescriptionData : IParameterDescriptionData
    {
        bool Default { get; }
    }

    public interface IDateTimeParameterDescriptionData : IParameterDescriptionData
    {
        DateTime Default { get; }
    }

    public interface IEnumParameterDescriptionData : IParameterDescriptionData
    {
        /// <summary>
        /// Enum and string list descriptions have the same shape: a default index and an array of
        /// possible values.
        /// </summary>
        int DefaultIndex { get; }
        string[] PossibleValues { get; }
    }

    public interface IFloatParameterDescriptionData : IParameterDescriptionData
    {
        float Min { get; }
        float Max { get; }
        int Precision { get; }
        /// <summary>
        /// The float default is nullable, unlike the int, long and ulong defaults, in line with the
        /// nullable value in IFloatData.
        /// </summary>
        float? Default { get; }
    }

    public interface IIntParameterDescriptionData : IParameterDescriptionData
    {
        int Min { get; }
        int Max { get; }
        int Default { get; }
    }

    public interface ILongParameterDescriptionData : IParameterDescriptionData
    {
        long Min { get; }
        long Max { get; }
        long Default { get; }
    }

    public interface IStringParameterDescriptionData : IParameterDescriptionData
    {
        int MaxLength { get; }
        string Default { get; }
        bool IsMultiLine { get; }
        char[] InvalidChars { get; }
    }

    public interface IStringListParameterDescriptionData : IParameterDescriptionData
    {
        int DefaultIndex { get; }
        string[] PossibleValues { get; }
    }

    public interface IUlongParameterDescriptionData : IParameterDescriptionData
    {
        ulong Min { get; }
        ulong Max { get; }
        ulong Default { get; }
    }
}
