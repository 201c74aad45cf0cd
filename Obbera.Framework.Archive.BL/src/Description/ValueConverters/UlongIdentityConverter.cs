/*
 * Ulong converter returning values unchanged in both directions; the methods are virtual so a
 * subclass can override either direction.
 */
using Obbera.Framework.Archive.BL.Interfaces.Description.ValueConverters;

namespace Obbera.Framework.Archive.BL.Description.ValueConverters
{
    class UlongIdentityConverter : IUlongValueConverter
    {
        public virtual ulong GetRawValue(ulong iUserValue)
        {
            return iUserValue;
        }
        public virtual ulong GetUserValue(ulong iRawValue)
        {
            return iRawValue;
        }
    }
}
