using Obbera.Base;
using Xunit;

namespace Obbera.Tests.Base
{
    public class CharsetCheckerTests
    {
        [Theory]
        [InlineData("Müller & Söhne 25°C", true)]
        [InlineData("line\nbreak", false)]
        [InlineData("€ 10", false)]
        public void PrinterTextsAreLatin1Printable(string text, bool printable)
        {
            Assert.Equal(printable, CharsetChecker.IsPrintableWithObberaPrinters(text));
        }

        [Theory]
        [InlineData("Abc123", true)]
        [InlineData("abc 12", false)]
        [InlineData("pässwd", false)]
        public void DevicePasswordsAreLettersAndDigits(string password, bool valid)
        {
            Assert.Equal(valid, CharsetChecker.IsValidDevicePassword(password));
        }
    }
}
