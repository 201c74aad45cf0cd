/*
 * Filter value holders, one per parameter kind that the archive stores: bool, DateTime, enum,
 * float, int, long, string, string list and ulong. Numeric and date filters carry an optional
 * lower and upper bound of their own type. Enum and string list filters carry a value string with
 * a DoNotCare flag. The string filter carries a search expression with a case flag.
 */
using System;

namespace Obbera.Framework.Archive.DA.Interfaces.Search
{
    public interface INodeFilterData
    {
        string Name { get; set; }
    }

    public interface IBoolFilterData
    {
        /// <summary>
        /// Nullable, so the filter can hold no value as well as true or false.
        /// </summary>
        bool? Value { get; set; }
    }

    public interface IDateTimeFilterData
    {
        DateTime? LowerBound { get; set; }
        DateTime? UpperBound { get; set; }
    }

    public interface IEnumFilterData
    {
        /// <summary>
        /// Held as a string, although enum parameters are persisted as an integer index column.
        /// </summary>
        string Value { get; set; }
        bool DoNotCare { get; set; }
    }

    public interface IFloatFilterData
    {
        float? LowerBound { get; set; }
        float? UpperBound { get; set; }
    }

    public interface IIntFilterData
    {
        int? LowerBound { get; set; }
        int? UpperBound { get; set; }
    }

    public interface ILongFilterData
    {
        long? LowerBound { get; set; }
        long? UpperBound { get; set; }
    }

    public interface IStringFilterData
    {
        string SearchExpression { get; set; }
        bool IsCaseSensitive { get; set; }
    }

    public interface IStringListFilterData
    {
        /// <summary>
        /// Held as a string, although string list parameters are persisted as an integer index
        /// column.
        /// </summary>
        string Value { get; set; }
        bool DoNotCare { get; set; }
    }

    public interface IUlongFilterData
    {
        ulong? LowerBound { get; set; }
        ulong? UpperBound { get; set; }
    }
}
