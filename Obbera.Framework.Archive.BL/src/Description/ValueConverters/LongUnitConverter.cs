/*
 * Converts longs between a user unit and the stored form with UnitConversion, rounding each result
 * to the nearest long.
 */
using System;
using Obbera.Framework.Archive.BL.Interfaces.Description.ValueConverters;
using Obbera.Library.Measurement;

namespace Obbera.Framework.Archive.BL.Description.ValueConverters
{
    class LongUnitConverter : ILongValueConverter
    {
        private Unit m_eUnitUser;

        public LongUnitConverter(Unit eUnitUser)
        {
            m_eUnitUser = eUnitUser;
        }

        public long GetRawValue(long iUserValue)
        {
            var fIso = UnitConversion.UserToISO(iUserValue, m_eUnitUser);
            // Math.Round sends midpoints to the even neighbour: 4.5 gives 4, 5.5 gives 6.
            return (long)Math.Round(fIso);
        }

        public long GetUserValue(long iRawValue)
        {
            var fUser = UnitConversion.ISOToUser(iRawValue, m_eUnitUser);
            return (long)Math.Round(fUser);
        }
    }
}
