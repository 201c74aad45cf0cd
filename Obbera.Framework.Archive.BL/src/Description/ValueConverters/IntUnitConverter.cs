/*
 * Converts nullable ints between a user unit and the stored form by going through float with
 * UnitConversion and rounding back to int; null passes through unchanged.
 */
using System;
using Obbera.Framework.Archive.BL.Interfaces.Description.ValueConverters;
using Obbera.Library.Measurement;

namespace Obbera.Framework.Archive.BL.Description.ValueConverters
{
    class IntUnitConverter : IIntValueConverter
    {
        private Unit m_eUnitUser;

        public IntUnitConverter(Unit eUnitUser)
        {
            m_eUnitUser = eUnitUser;
        }


        public int? GetRawValue(int? iUserValue)
        {
            if (iUserValue == null)
            {
                return null;
            }

            var fIso = UnitConversion.UserToISO((float)iUserValue, m_eUnitUser);
            // Math.Round rounds to the nearest integer with midpoints to even, so 2.5 becomes 2
            // and 3.5 becomes 4 before the cast.
            return (int)Math.Round(fIso);
        }
        public int? GetUserValue(int? iRawValue)
        {
            if (iRawValue == null)
            {
                return null;
            }

            var fUser = UnitConversion.ISOToUser((float)iRawValue, m_eUnitUser);
            return (int)Math.Round(fUser);
        }
    }
}
