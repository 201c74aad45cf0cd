using Obbera.Framework.Archive.DA.Interfaces.Search;

namespace Obbera.Framework.Archive.DA.Search
{
    /// <summary>
    /// Search filter data holding a string value with a DoNotCare flag set true on construction.
    /// </summary>
    public class StringListFilterData : IStringListFilterData
    {
        public StringListFilterData()
        {
            DoNotCare = true;
        }
        public string Value { get; set; }
        public bool DoNotCare { get; set; }
    }
}
