/*
 * Tests DeviceDescription and DeviceProvider. It checks which driver a product id resolves to
 * through the Autofac modules, and how connecting and disconnecting change the state and raise
 * ConnectionStateChanged. It also checks which state a refused connect or a missing driver leaves.
 * A small Provider lets each test choose the device, and RefusingDevice fails Connect with a
 * chosen DeviceError.
 */
using System;
using System.Linq;
using Autofac;
using ElnoRex;
using ElnoRex.Interfaces;
using ElnoRex.Obsator;
using ElnoRex.Obsator.Module;
using ElnoRex.Soldalin;
using ElnoRex.Soldalin.Module;
using Obbera.BusinessObjects.Instrument;
using Obbera.BusinessObjects.Instrument.Interfaces;
using Xunit;

namespace Obbera.Tests.Instruments
{
  // Drivers picked by product id, connected and disconnected through DeviceDescription.
  public class DemoInstrumentTests
  {
    /// <summary>
    /// Hands every GetDevice call to Create, so each test decides which device, or which exception,
    /// comes back.
    /// </summary>
    class Provider : IDeviceProvider
    {
      public Func<string, IDevice> Create;
      public IDevice GetDevice(string productID) { return Create(productID); }
    }

    class RefusingDevice : Device
    {
      public DeviceError Error;
      public override void Connect() { ThrowError(Error); }
      public override void Disconnect() { }
      public override void IsAlive() { }
    }

    /// <summary>
    /// Every description here starts NotConnected, with an unknown device type and serial 12345678.
    /// </summary>
    static DeviceDescription Describe(IDeviceProvider provider, ProductID productID, DeviceFamily family)
    {
      return new DeviceDescription(provider, productID, "", family, DeviceType.unknown, ConnectionState.NotConnected, "12345678");
    }

    [Fact]
    public void ProviderPicksTheDriverByProductIdAndFallsBackToTheDemoInstrument()
    {
      var builder = new ContainerBuilder();
      builder.RegisterModule(new CoreObsatorModule());
      builder.RegisterModule(new CoreSoldalinModule());
      builder.RegisterType<DeviceProvider>().As<IDeviceProvider>();
      using (var container = builder.Build())
      {
        var provider = container.Resolve<IDeviceProvider>();
        // Ids are passed as four hex digits; 4711, which no module knows, still gives the demo
        // Obsator.
        Assert.IsType<Obsator>(provider.GetDevice(((int)ProductID.obsator).ToString("X04")));
        Assert.IsType<Obsator>(provider.GetDevice("4711"));
        Assert.IsType<Soldalin_Simulation>(provider.GetDevice(((int)ProductID.soldalin_Simulation).ToString("X04")));
        Assert.IsType<Soldalin>(provider.GetDevice(((int)ProductID.soldalin).ToString("X04")));
      }
    }

    [Fact]
    public void DemoInstrumentConnectsAndDisconnects()
    {
      using (var description = Describe(new Provider { Create = id => new Obsator() }, ProductID.obsator, DeviceFamily.obsator))
      {
        // Counts state changes: one for connect and one for disconnect.
        int changes = 0;
        description.ConnectionStateChanged += (s, e) => changes++;
        Assert.Equal("obbera 999", description.DeviceName);
        Assert.Equal("Obsator", description.DriverName);

        description.SwitchToConnected();
        Assert.Equal(ConnectionState.Connected, description.ConnectionState);
        // HasThisSerialAndIsConnected needs both the matching serial and the connected state, so
        // it turns false after disconnect.
        Assert.True(description.HasThisSerialAndIsConnected("12345678"));

        description.SwitchToDisconnected();
        Assert.Equal(ConnectionState.NotConnected, description.ConnectionState);
        Assert.False(description.HasThisSerialAndIsConnected("12345678"));
        Assert.Equal(2, changes);
      }
    }

    [Theory]
    [InlineData(DeviceError.PortInUse, ConnectionState.InUse)]
    [InlineData(DeviceError.NoConnection, ConnectionState.DeviceNotFound)]
    public void RefusedConnectSetsTheStateFromTheDeviceError(DeviceError error, ConnectionState state)
    {
      using (var description = Describe(new Provider { Create = id => new RefusingDevice { Error = error } }, ProductID.alneza, DeviceFamily.alneza))
      {
        description.SwitchToConnected();
        // The error thrown by Connect sets the state: PortInUse gives InUse, and NoConnection
        // gives DeviceNotFound.
        Assert.Equal(state, description.ConnectionState);
      }
    }

    [Fact]
    public void InstrumentWithoutDriverIsIgnoredAndNoDeviceIsNoFamily()
    {
      using (var description = Describe(new Provider { Create = id => { throw new ArgumentException(id); } }, ProductID.alneza, DeviceFamily.alneza))
      {
        // The provider throws while the description is built and no connect is attempted, yet the
        // description exists, with no device and state Ignored.
        Assert.Null(description.Device);
        Assert.Equal(ConnectionState.Ignored, description.ConnectionState);
      }
      using (var empty = DeviceDescription.Empty())
      {
        Assert.Equal(DeviceFamily.unknown, empty.DeviceFamily);
        // DoesNotHaveThisSerial returns false for this serial.
        Assert.False(empty.DoesNotHaveThisSerial("12345678"));
      }
    }
  }
}
