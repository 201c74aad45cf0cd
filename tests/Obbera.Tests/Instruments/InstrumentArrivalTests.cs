using System;
using System.Collections.Generic;
using Autofac;
using ElnoRex;
using ElnoRex.Interfaces;
using ElnoRex.Obsator.Module;
using Obbera.BusinessObjects.Instrument;
using Obbera.BusinessObjects.Instrument.Interfaces;
using Xunit;

namespace Obbera.Tests.Instruments
{
  // An instrument plugged in after start: the main window's device change makes the connection source report it.
  public class InstrumentArrivalTests
  {
    [Fact]
    public void DeviceChangeReportsANewInstrumentOnce()
    {
      var builder = new ContainerBuilder();
      builder.RegisterModule(new CoreObsatorModule());
      builder.RegisterType<DeviceProvider>().As<IDeviceProvider>();
      using (var container = builder.Build())
      {
        var attached = new List<Analyzer>();
        var source = new UsbConnectionSource(() => attached, container.Resolve<IDeviceProvider>());
        var reported = new List<IDeviceDescription>();
        source.ConnectionChanged += (s, e) => reported.Add(e.DeviceDescription);
        Assert.Empty(source.GetDeviceDescriptions()); // at start (the connection informer's first scan)

        attached.Add(new Analyzer(ProductID.obsator, "12345678")); // plugged in
        source.WndProc(0x0219, (IntPtr)0x0007); // WM_DEVICECHANGE, DBT_DEVNODES_CHANGED
        source.WndProc(0x0219, (IntPtr)0x0007);

        Assert.Equal(DeviceFamily.obsator, Assert.Single(reported).DeviceFamily);
        reported[0].Dispose();
      }
    }
  }
}
