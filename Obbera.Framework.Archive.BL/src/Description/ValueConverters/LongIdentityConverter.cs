/*
 * Long converter returning values unchanged in both directions; the methods are virtual so a
 * subclass can override either direction.
 */
using Obbera.Framework.Archive.BL.Interfaces.Description.ValueConverters;

namespace Obbera.Framework.Archive.BL.Description.ValueConverters
{
    class LongIdentityConverter : ILongValueConverter
    {
        public virtual long GetRawValue(long iUserValue)
        {
            return iUserValue;
        }
        public virtual long GetUserValue(long iRawValue)
        {
            return iRawValue;
        }
    }
}
