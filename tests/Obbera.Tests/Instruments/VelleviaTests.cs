/*
 * Builds an Autofac container from CoreVelleviaModule and DeviceProvider and resolves a device for
 * two product ids. Both must be Vellevia drivers whose Connect throws NoConnection and leaves
 * IsConnected false. One case has no device path; the other points at the system temp folder,
 * where no instrument image is expected.
 */
using System.IO;
using Autofac;
using ElnoRex;
using ElnoRex.Interfaces;
using ElnoRex.Vellevia;
using ElnoRex.Vellevia.Module;
using Obbera.BusinessObjects.Instrument;
using Obbera.BusinessObjects.Instrument.Interfaces;
using Xunit;

namespace Obbera.Tests.Instruments
{
  // The 480 driver, picked by product id, finds no instrument behind its path.
  public class VelleviaTests
  {
    [Theory]
    [InlineData("0016", null)]
    [InlineData("1016", "temp")]
    public void ProviderPicksVelleviaAndConnectFindsNoInstrument(string productID, string path)
    {
      var builder = new ContainerBuilder();
      builder.RegisterModule(new CoreVelleviaModule());
      builder.RegisterType<DeviceProvider>().As<IDeviceProvider>();
      using (var container = builder.Build())
      {
        var device = Assert.IsType<Vellevia>(container.Resolve<IDeviceProvider>().GetDevice(productID));
        // The path argument only chooses between null and the temp folder; its text is never used.
        device.DevicePath = path == null ? null : Path.GetTempPath();
        var ex = Assert.Throws<DeviceException>(() => device.Connect());
        Assert.Equal(DeviceError.NoConnection, ex.DeviceError);
        Assert.False(device.IsConnected);
      }
    }
  }
}
