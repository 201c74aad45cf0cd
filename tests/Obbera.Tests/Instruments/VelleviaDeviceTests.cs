/*
 * Builds a Vellevia instrument image on disk as key=value lines under a system folder. It checks
 * three things: settings written through the driver survive a reconnect, a probe's second
 * calibration channel is saved beside the first, and an .ARG protocol is read by the T480
 * ProtocolPersistenceService. The constructor writes the image before every test and Dispose
 * deletes the whole folder, so each test starts from the same two device keys.
 */
using System;
using System.IO;
using System.Linq;
using ElnoRex.Interfaces;
using ElnoRex.Vellevia;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.BusinessObjects.Measurement.T480.Services;
using Obbera.Library.Measurement;
using Xunit;

namespace Obbera.Tests.Instruments
{
  // A 480 made by hand in the stand-in's plain form (stubs/mmgrw32): its image and its memory, read and
  // written through the driver and wrapmmgr.
  public class VelleviaDeviceTests : IDisposable
  {
    /// <summary>
    /// xUnit creates a new class instance for each test, so each test gets its own folder and no
    /// image is shared.
    /// </summary>
    private readonly string _dir = Path.Combine(Path.GetTempPath(), "obbera-480-" + Guid.NewGuid().ToString("N"));

    public VelleviaDeviceTests()
    {
      Directory.CreateDirectory(Path.Combine(_dir, "system"));
      // Only these two keys exist at the start. AutoOffTime is expected to read back as 10 from
      // EnergyManager.wAutoOff.
      File.WriteAllLines(Path.Combine(_dir, "system", "device"), new[] { "Sysname=480 hall", "EnergyManager.wAutoOff=10" });
    }

    public void Dispose() { Directory.Delete(_dir, true); }

    [Fact]
    public void EnergyManagerSaveIsReadBackFromTheImage()
    {
      using (var device = new Vellevia { DevicePath = _dir })
      {
        device.Connect();
        IEnergyManager page = device;
        Assert.Equal("10", page.AutoOffTime);
        page.AutoOffFlag = true;
        page.AutoOffTime = "15";
        page.BacklightTime = "5";
        page.Brightness = 80;
        // The values are saved and the device is disposed before the second connection, so the
        // next block reads them from the image on disk.
        page.SaveEnergyManager();
      }

      using (var device = new Vellevia { DevicePath = _dir })
      {
        device.Connect();
        // BacklightFlag was never set and is expected to be false. Brightness comes back as a
        // byte.
        Assert.Equal(new object[] { true, false, "15", "5", (byte)80 },
          new object[] { device.AutoOffFlag, device.BacklightFlag, device.AutoOffTime, device.BacklightTime, device.Brightness });
      }
    }

    [Fact]
    public void AdjustingAProbesSecondSensorIsSavedBesideTheFirst()
    {
      // The probe lists two physical values, 256 and 512, but holds calibration data only for
      // channel 0 (256, certificate C-7).
      File.WriteAllLines(Path.Combine(_dir, "system", "probe1"), new[]
      {
        "Serialnumber=815", "DeviceOptions.byDeviceType=10", "PhysVals=256;512",
        "CalInfo.byChannels=1", "CalInfo.0.dwPhysVal=256", "CalInfo.0.szCalNumber=C-7", "CalInfo.0.byUsedPoints=1"
      });
      using (var device = new Vellevia { DevicePath = _dir })
      {
        device.Connect();
        IT480Probe probe = device.Probes.Single();
        // The adjustment entry for 512 exists even though no calibration was saved for it. Here it
        // is switched on, filled with one point and saved.
        IT480AdjustmentData humidity = probe.T480AdjustmentList.Single(a => a.PhysVal == 512);
        humidity.UseAdjustmentData = true;
        humidity.CertificateNumber = "C-8";
        humidity.UsedPoints = 1;
        humidity.AdjustmentValues[0] = new AdjustmentValue("1", 50, 51);
        probe.SaveCalinfoData();
      }

      using (var device = new Vellevia { DevicePath = _dir })
      {
        device.Connect();
        // Both entries must come back, with 256 still on C-7 beside the new 512 on C-8. Sorting
        // the strings makes the check independent of list order.
        Assert.Equal(new[] { "256 C-7", "512 C-8" }, device.Probes.Single().T480AdjustmentList.Select(a => a.PhysVal + " " + a.CertificateNumber).OrderBy(s => s));
      }
    }

    [Fact]
    public void ArgProtocolIsReadThroughTheT480Service()
    {
      string file = Path.Combine(_dir, "PRT00001.ARG");
      // The second row has NaN in the RH column.
      File.WriteAllLines(file, new[]
      {
        "type=PRT", "name=Duct 3", "MeasPtName=Outlet", "tTimeStamp=2024-05-01T10:00:00",
        "column=1001;256;1;1;-1;T1", "column=1001;512;3;3;-1;RH",
        "row=2024-05-01T10:00:00;21.5;45", "row=2024-05-01T10:00:10;21.75;NaN"
      });

      var protocol = new ProtocolPersistenceService().Read(null, file, null);

      Assert.Equal(new[] { "T1 " + Unit.GradC, "RH " + Unit.RelFeuchte }, protocol.Channels.Select(c => c.Name + " " + c.Unit));
      // The NaN value is not valid, so filtering on valid leaves three floats: 21.5, 45 and 21.75.
      Assert.Equal(new[] { 21.5f, 45f, 21.75f }, protocol.MeasureDataRows.SelectMany(r => r.MeasureValues).Where(v => v.MeasError == MeasError.valid).Select(v => v.ValueAsFloat));
      Assert.Equal(new DateTime(2024, 5, 1, 10, 0, 10), protocol.MeasureDataRows[1].DateTime);
      // MeasPtName is expected to end up as the protocol's Comment.
      Assert.Equal("Outlet", protocol.Comment);
    }
  }
}
