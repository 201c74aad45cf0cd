/*
 * Converts nullable floats between a user unit chosen at construction and the stored form via
 * UnitConversion.UserToISO and ISOToUser. Null is passed through unchanged in both directions
 * instead of being converted.
 */
using Obbera.Framework.Archive.BL.Interfaces.Description.Values;
using Obbera.Library.Measurement;

namespace Obbera.Framework.Archive.BL.Description.ValueConverters
{
    class FloatUnitConverter : IFloatValueConverter
    {
        /// <summary>
        /// Unit the user works in; assigned only in the constructor.
        /// </summary>
        private Unit m_eUnitUser;

        public FloatUnitConverter(Unit eUnitUser)
        {
            m_eUnitUser = eUnitUser;
        }


        public float? GetRawValue(float? fUserValue)
        {
            if (fUserValue == null)
            {
                return null;
            }

            return UnitConversion.UserToISO((float)fUserValue, m_eUnitUser);
        }
        public float? GetUserValue(float? fRawValue)
        {
            if (fRawValue == null)
            {
                return null;
            }

            return UnitConversion.ISOToUser((float)fRawValue, m_eUnitUser);
        }
    }
}
