/*
 * Search filter data holding one optional boolean value, null until assigned.
 */
using Obbera.Framework.Archive.DA.Interfaces.Search;

namespace Obbera.Framework.Archive.DA.Search
{
    public class BoolFilterData : IBoolFilterData
    {
        public bool? Value { get; set; }
    }
}
