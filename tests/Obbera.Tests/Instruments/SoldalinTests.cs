/*
 * Exercises the Soldalin drivers: Soldalin_Simulation for its clock, online values and memory, and
 * the real Soldalin driver with no device behind it. Unanswering puts a driver handle into the
 * base class by reflection and empties the connection check, so calls that talk to an instrument
 * run against one that never replies. LanguageMap chains the two protected language conversions so
 * they can be checked as a round trip. The memory test points TEMP at a fresh folder for its
 * duration and restores it afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using ElnoRex;
using ElnoRex.Interfaces;
using ElnoRex.Soldalin;
using Obbera.Base.StructureDescription;
using Obbera.BusinessObjects.Archive;
using Obbera.BusinessObjects.Instrument;
using Obbera.BusinessObjects.Instrument.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.Framework.Archive.DA;
using T835UsbSer;
using Xunit;

namespace Obbera.Tests.Instruments
{
  // obbera 835: the simulated instrument (Soldalin_Simulation) and the real driver without a device.
  public class SoldalinTests
  {
    [Fact]
    public void SimulationInformationAndClock()
    {
      var simulation = new Soldalin_Simulation();
      simulation.Connect();
      Assert.True(simulation.IsConnected);
      Assert.Equal(DeviceType.soldalin_Simulation, simulation.DeviceType);
      Assert.Equal("12345678", simulation.SerialNumber);
      Assert.Equal("0.01", simulation.FirmwareVersion);
      // The simulated clock is expected to run about one hour behind the PC clock.
      Assert.InRange((simulation.DateTime - DateTime.Now).TotalMinutes, -61, -59);

      simulation.DateTime = DateTime.Now;
      Assert.InRange((simulation.DateTime - DateTime.Now).TotalSeconds, -5, 5);
    }

    [Fact]
    public void SimulationOnlineValuesCarryTheInstrumentErrorCodes()
    {
      IOnline online = new Soldalin_Simulation();
      int channels = online.GetOnlineChannels().Count;
      online.StartOnline();
      // Ten reads cover both injected errors: overrange on channel 0 in round 5 (index 4) and
      // defect on channel 1 in round 10 (index 9). Round 1 is still valid.
      var rounds = Enumerable.Range(1, 10).Select(i => online.GetOnlineValues()).ToList();
      online.StopOnline();

      Assert.All(rounds, values => Assert.Equal(channels, values.Count));
      Assert.Equal(MeasError.overrange, rounds[4][0].MeasError);
      Assert.Equal(MeasError.defect, rounds[9][1].MeasError);
      Assert.Equal(MeasError.valid, rounds[0][0].MeasError);
    }

    [Fact]
    public void DriverWithoutInstrumentStaysDisconnectedAndRefuses()
    {
      var soldalin = new Soldalin();
      // With no instrument, Connect is expected to throw NoConnection. A later device call must
      // throw the same error instead of running.
      var connectError = Assert.Throws<DeviceException>(() => soldalin.Connect());
      Assert.Equal(DeviceError.NoConnection, connectError.DeviceError);

      Assert.False(soldalin.IsConnected);
      var error = Assert.Throws<DeviceException>(() => soldalin.ReadEmissivityTableFromDevice());
      Assert.Equal(DeviceError.NoConnection, error.DeviceError);
    }

    // the driver on an instrument that answers no request: the stand-in's driver handle, taken as connected
    class Unanswering : Soldalin
    {
      public Unanswering() { Attach(); }
      /// <summary>
      /// Attach is public so that a test can give the driver a new handle after Disconnect.
      /// </summary>
      public void Attach()
      {
        // InternalDevice is non-public on Soldalin, so it is set by reflection. The T835Driver is
        // built through its non-public parameterless constructor, which the true argument of
        // Activator.CreateInstance allows.
        typeof(Soldalin).GetProperty("InternalDevice", BindingFlags.NonPublic | BindingFlags.Instance)
          .SetValue(this, Activator.CreateInstance(typeof(T835Driver), true));
      }
      /// <summary>
      /// With the connection check emptied, calls go straight through to the handle set by Attach.
      /// </summary>
      protected override void ThrowIfNotConnected(string function) { }
    }

    [Fact]
    public void EmissivityTableIsReadAgainFromTheNextInstrument()
    {
      // After Disconnect and a new handle, EmissivityTable must be a different object. A table
      // cached from the first instrument is then not handed out for the next one.
      var soldalin = new Unanswering();
      var first = soldalin.EmissivityTable;
      soldalin.Disconnect();
      soldalin.Attach();

      Assert.NotSame(first, soldalin.EmissivityTable);
    }

    [Fact]
    public void DeviceStoreThatCannotBeCountedIsNotReadAsEmpty()
    {
      // An instrument that answers nothing must make ReadDeviceStore throw NoConnection, not
      // return an empty store.
      var error = Assert.Throws<DeviceException>(() => new Unanswering().ReadDeviceStore());
      Assert.Equal(DeviceError.NoConnection, error.DeviceError);
    }

    // the driver's two language maps, the one read from the instrument and the one written to it
    class LanguageMap : Soldalin
    {
      public T835DeviceLanguage WrittenBack(T835DeviceLanguage read) { return ConvertDeviceLanguage(ConvertT835DeviceLanguage(read)); }
    }

    [Fact]
    public void EveryInstrumentLanguageIsWrittenBackAsItself()
    {
      var map = new LanguageMap();
      // Every T835DeviceLanguage value is tried. A value that one conversion maps differently from
      // the other makes the round trip fail.
      foreach (T835DeviceLanguage language in Enum.GetValues(typeof(T835DeviceLanguage)))
      {
        Assert.Equal(language, map.WrittenBack(language));
      }
    }

    class Provider : IDeviceProvider
    {
      /// <summary>
      /// Hands back a new Soldalin_Simulation for any product id, so the DeviceDescription below
      /// reaches the simulation.
      /// </summary>
      public IDevice GetDevice(string productID) { return new Soldalin_Simulation(); }
    }

    [Fact]
    public void SimulationMemoryStoresAndLoadsLocations()
    {
      // The old TEMP value is kept so the finally block can restore it. Anything written under
      // TEMP during the test lands in the throwaway folder, which is deleted afterwards.
      string temp = Environment.GetEnvironmentVariable("TEMP");
      string folder = Path.Combine(Path.GetTempPath(), "soldalin-" + Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(folder);
      Environment.SetEnvironmentVariable("TEMP", folder);
      try
      {
        Converter.SetConverter(new DescriptionConverterDefault());
        var structure = new SoldalinStorageStructure(null);
        var tree = new ObberaArchiveTreeDescription(structure);
        var rootDescription = tree.FrameworkArchiveTreeDescription.Data.RootNodeDescription;
        // The DeviceDescription carries the provider and the storage structure, and Store and Load
        // both receive it.
        using (var device = new DeviceDescription(new Provider(), ProductID.soldalin_Simulation, "", DeviceFamily.soldalin, DeviceType.unknown, ConnectionState.NotConnected, "12345678"))
        {
          device.StorageStructure = structure;
          var root = new ArchiveNodeData("obbera 835", rootDescription);
          root.Children.Add(new ArchiveNodeData("Hall A", tree.ObberaArchiveNodeDescriptions[NodeType.Folder].FrameworkNodeDescription.Data));
          var storage = new SoldalinStorage(null);

          // Store and then Load round-trip a root with one folder child. The loaded root must list
          // just that folder by name.
          storage.Store(root, device);
          var loaded = storage.Load("obbera 835", tree, rootDescription, null, device);

          Assert.Equal(new[] { "Hall A" }, loaded.Children.Select(c => c.Name));
        }
      }
      finally
      {
        Environment.SetEnvironmentVariable("TEMP", temp);
        Directory.Delete(folder, true);
      }
    }
  }
}
