using Obbera.Framework.Archive.DA.Interfaces.Search;

namespace Obbera.Framework.Archive.DA.Search
{
    /// <summary>
    /// Search filter data with optional ulong lower and upper bounds, null until assigned.
    /// </summary>
    public class UlongFilterData : IUlongFilterData
    {
        public ulong? LowerBound { get; set; }
        public ulong? UpperBound { get; set; }
    }
}
