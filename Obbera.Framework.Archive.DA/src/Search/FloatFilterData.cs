using Obbera.Framework.Archive.DA.Interfaces.Search;

namespace Obbera.Framework.Archive.DA.Search
{
    /// <summary>
    /// Search filter data with optional float lower and upper bounds, null until assigned.
    /// </summary>
    public class FloatFilterData : IFloatFilterData
    {
        public float? LowerBound { get; set; }
        public float? UpperBound { get; set; }
    }
}
