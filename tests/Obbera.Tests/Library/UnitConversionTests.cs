/*
 * Checks UnitConversion between ISO and user units in both directions, and that a display exponent
 * survives a Fahrenheit to Celsius change.
 */
using Obbera.Library.Measurement;
using Xunit;

namespace Obbera.Tests.Library
{
  public class UnitConversionTests
  {
    [Theory]
    [InlineData(Unit.GradF, 20f, 68f)]
    [InlineData(Unit.psi, 689.476f, 10f)]
    [InlineData(Unit.gperm3, 0.5f, 500f)]
    [InlineData(Unit.grperfeet3, 1f, 436.99573f)]
    public void IsoToUserAndBack(Unit unit, float iso, float user)
    {
      float converted = UnitConversion.ISOToUser(iso, unit);
      // Trace of the first case: 20 °C gives 68 °F to two decimals, and converting back gives 20
      // to three decimals.
      Assert.Equal(user, converted, 2);
      Assert.Equal(iso, UnitConversion.UserToISO(converted, unit), 3);
    }

    [Fact]
    public void DestinationExponentFromFahrenheitIgnoresOffset()
    {
      Assert.Equal(-1, UnitConversion.GetDestinationExponent(-1, Unit.GradF, Unit.GradC));
    }
  }
}
