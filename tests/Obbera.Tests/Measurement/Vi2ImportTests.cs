/*
 * Writes a small .vi2 text file by hand and reads it through a ProtocolManager as a
 * GeneralProtocol node. The read must raise Stopped on the protocol and fill in the instrument,
 * channels, rows, and start and end times.
 */
using System;
using System.IO;
using System.Linq;
using Obbera.BusinessObjects.Measurement;
using Obbera.Library.Measurement;
using Xunit;

namespace Obbera.Tests.Measurement
{
  public class Vi2ImportTests
  {
    [Fact]
    public void Vi2FileIsReadIntoTheProtocol()
    {
      string file = Path.Combine(Path.GetTempPath(), "obbera-" + Guid.NewGuid().ToString("N") + ".vi2");
      // After a comment line and an author line come two column lines of the form
      // name;number;number and two rows of a timestamp followed by one value per column.
      File.WriteAllLines(file, new[]
      {
        "# made by hand",
        "author t17c",
        "column Temperature;1;1",
        "column Humidity;4;2",
        "row 2024-03-01T10:00:00;21.5;45.25",
        "row 2024-03-01T10:01:00;22;46.5",
      });
      var proxy = new Obbera.BusinessObjects.Measurement.EasyClimate.ProtocolReaderWriter();
      proxy.Add("480", new Obbera.BusinessObjects.Measurement.T480.Services.ProtocolPersistenceService());
      proxy.Add("835", new Obbera.BusinessObjects.Measurement.T835.Services.ProtocolPersistenceService());
      var viewer = new ProtocolManager(proxy, null);
      bool stopped = false;
      viewer.Protocol.Stopped += (s, e) => stopped = true;

      viewer.ReadData(Obbera.Base.StructureDescription.NodeType.GeneralProtocol, file);
      // The file is deleted right after reading, so every check runs on the loaded protocol alone.
      File.Delete(file);
      var read = viewer.Protocol;

      Assert.True(stopped);
      // The author line's t17c is expected to come out as the instrument string shown here, not as
      // written in the file.
      Assert.Equal("obbera175-176-2010", read.Instrument);
      // The column lines are expected to become °C with precision -1 and relative humidity with
      // precision -2.
      Assert.Equal(new[] { Tuple.Create("Temperature", Unit.GradC, -1), Tuple.Create("Humidity", Unit.RelHumidity, -2) },
        read.Channels.Select(c => Tuple.Create(c.Name, c.Unit, c.Precision)));
      Assert.Equal(new[] { 21.5f, 45.25f, 22f, 46.5f }, read.MeasureDataRows.SelectMany(r => r.MeasureValues).Select(v => v.ValueAsFloat));
      Assert.Equal(new DateTime(2024, 3, 1, 10, 1, 0), read.MeasureDataRows[1].DateTime);
      // StartTime and EndTime are expected to match the first and last row timestamps.
      Assert.Equal(new[] { new DateTime(2024, 3, 1, 10, 0, 0), new DateTime(2024, 3, 1, 10, 1, 0) }, new[] { read.StartTime, read.EndTime });
    }
  }
}
