using System;
using Obbera.Framework.Archive.DA.Interfaces.Search;

namespace Obbera.Framework.Archive.DA.Search
{
    /// <summary>
    /// Search filter data with optional lower and upper DateTime bounds, both null until set.
    /// </summary>
    public class DateTimeFilterData : IDateTimeFilterData
    {
        public DateTime? LowerBound { get; set; }
        public DateTime? UpperBound { get; set; }
    }
}
