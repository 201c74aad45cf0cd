/*
 * Converts ulongs between a user unit and the stored form with UnitConversion, rounding each
 * result to the nearest whole number before casting.
 */
using System;
using Obbera.Framework.Archive.BL.Interfaces.Description.ValueConverters;
using Obbera.Library.Measurement;

namespace Obbera.Framework.Archive.BL.Description.ValueConverters
{
    class UlongUnitConverter : IUlongValueConverter
    {
        private Unit m_eUnitUser;

        public UlongUnitConverter(Unit eUnitUser)
        {
            m_eUnitUser = eUnitUser;
        }

        public ulong GetRawValue(ulong iUserValue)
        {
            var fIso = UnitConversion.UserToISO(iUserValue, m_eUnitUser);
            // Rounding is to the nearest value with midpoints to even, so 7.5 becomes 8 and 6.5
            // becomes 6.
            return (ulong)Math.Round(fIso);
        }

        public ulong GetUserValue(ulong iRawValue)
        {
            var fUser = UnitConversion.ISOToUser(iRawValue, m_eUnitUser);
            return (ulong)Math.Round(fUser);
        }
    }
}
