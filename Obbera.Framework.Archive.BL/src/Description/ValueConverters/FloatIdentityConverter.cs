/*
 * Float converter that leaves values unchanged in both directions, null included; the methods are
 * virtual so a subclass can replace either direction.
 */
using Obbera.Framework.Archive.BL.Interfaces.Description.Values;

namespace Obbera.Framework.Archive.BL.Description.ValueConverters
{
    class FloatIdentityConverter : IFloatValueConverter
    {
        public virtual float? GetRawValue(float? fUserValue)
        {
            return fUserValue;
        }
        public virtual float? GetUserValue(float? fRawValue)
        {
            return fRawValue;
        }
    }
}
