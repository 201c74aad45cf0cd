using Obbera.Framework.Archive.DA.Interfaces.Search;

namespace Obbera.Framework.Archive.DA.Search
{
    /// <summary>
    /// Search filter data with optional int lower and upper bounds.
    /// </summary>
    public class IntFilterData : IIntFilterData
    {
        public int? LowerBound { get; set; }
        public int? UpperBound { get; set; }
    }
}
