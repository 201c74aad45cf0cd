/*
 * Int converter returning each nullable value unchanged in both directions; the virtual methods
 * let a subclass override either direction.
 */
using Obbera.Framework.Archive.BL.Interfaces.Description.ValueConverters;

namespace Obbera.Framework.Archive.BL.Description.ValueConverters
{
    class IntIdentityConverter : IIntValueConverter
    {
        public virtual int? GetRawValue(int? iUserValue)
        {
            return iUserValue;
        }
        public virtual int? GetUserValue(int? iRawValue)
        {
            return iRawValue;
        }

    }
}
