using Obbera.Framework.Archive.DA.Interfaces.Search;

namespace Obbera.Framework.Archive.DA.Search
{
    /// <summary>
    /// Search filter data with optional long lower and upper bounds, null until assigned.
    /// </summary>
    public class LongFilterData : ILongFilterData
    {
        public long? LowerBound { get; set; }
        public long? UpperBound { get; set; }
    }
}
