using Obbera.Framework.Archive.DA.Interfaces.Search;

namespace Obbera.Framework.Archive.DA.Search
{
    /// <summary>
    /// Search filter data pairing a search expression with a case-sensitivity flag that the
    /// constructor requires, so no default applies.
    /// </summary>
    public class StringFilterData : IStringFilterData
    {
        public StringFilterData(bool bCaseSensitive)
        {
            this.IsCaseSensitive = bCaseSensitive;
        }
        public string SearchExpression { get; set; }
        public bool IsCaseSensitive { get; set; }
    }
}
