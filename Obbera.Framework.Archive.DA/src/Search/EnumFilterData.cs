/*
 * Search filter data holding an enum value as a string, with DoNotCare set true on construction.
 */
using Obbera.Framework.Archive.DA.Interfaces.Search;

namespace Obbera.Framework.Archive.DA.Search
{
    public class EnumFilterData : IEnumFilterData
    {
        public EnumFilterData()
        {
            this.DoNotCare = true;
        }
        public string Value { get; set; }
        public bool DoNotCare { get; set; }
    }
}
