using Obbera.Library.Measurement;
using Xunit;

namespace Obbera.Tests.Settings
{
    /// <summary>
    /// Units the program settings offer beside 027's own (climate pressure at 60 °F, oil amounts):
    /// the preferred unit is applied through UnitConversion, so it must convert both ways.
    /// </summary>
    public class SettingsUnitTests
    {
        [Theory]
        [InlineData(Unit.HgFarenheit, 33.7685f, 1f)]   // hPa -> inHg (60 °F)
        [InlineData(Unit.MmFarenheit, 1.32947f, 1f)]   // hPa -> mmHg (60 °F)
        [InlineData(Unit.Milliliter, 0.25f, 250f)]     // l -> ml
        [InlineData(Unit.FluidOunce, 0.0295735f, 1f)]  // l -> fl oz
        public void PreferredUnitConvertsFromAndToIso(Unit unit, float iso, float user)
        {
            Assert.Equal(user, UnitConversion.ISOToUser(iso, unit), 3);
            Assert.Equal(iso, UnitConversion.UserToISO(user, unit), 4);
        }
    }
}
