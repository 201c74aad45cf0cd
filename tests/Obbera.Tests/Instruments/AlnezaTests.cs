/*
 * Tests the Alneza driver with no instrument attached, and its parsing of the refrigerant count
 * from raw replies.
 */
using ElnoRex;
using ElnoRex.Alneza;
using ElnoRex.Interfaces;
using Xunit;

namespace Obbera.Tests.Instruments
{
  // The obbera 570 driver (Alneza) without an instrument: connect fails, refrigerant replies parsed.
  public class AlnezaTests
  {
    [Fact]
    public void ConnectWithoutDeviceFails()
    {
      // Connect throws NoConnection when no instrument answers, and IsConnected stays false.
      var alneza = new Alneza("12345678");
      var ex = Assert.Throws<DeviceException>(() => alneza.Connect());
      Assert.Equal(DeviceError.NoConnection, ex.DeviceError);
      Assert.False(alneza.IsConnected);
    }

    [Theory]
    [InlineData(0x6065, 1)]   // Refrigerant1
    [InlineData(0x6066, 2)]   // Refrigerant2
    [InlineData(0x1234, -1)]  // not a refrigerant id
    public void NumberOfRefrigerantsFromLastId(int id, int expected)
    {
      // A six-byte reply whose last two bytes hold the id, low byte first.
      byte[] reply = { 0, 0, 0, 0, (byte)id, (byte)(id >> 8) };
      Assert.Equal(expected, new Refrigerant570().ReadNumberOfValuesFromByteArray570(reply));
    }

    [Fact]
    public void RefrigerantReplyOfWrongLengthIsRejected()
    {
      // A four-byte reply is refused with InternalDataNull instead of being read.
      var ex = Assert.Throws<DeviceException>(() => new Refrigerant570().ReadNumberOfValuesFromByteArray570(new byte[4]));
      Assert.Equal(DeviceError.InternalDataNull, ex.DeviceError);
    }
  }
}
