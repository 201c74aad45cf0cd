/*
 * Builds small in-memory protocols and checks the jobs done on them: computed channels and their
 * XML round trip, means and PPD, WBGT detection in the .arg reader, merging, XML save and read
 * through ProtocolManager, and the live min, max and average stream of ObservableProtocol. Make
 * and Fill are also used by ProtocolErrorPathTests. Record appends valid rows to a one-channel
 * protocol. Each test instance gets a fresh temp folder that Dispose deletes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Obbera.BusinessObjects.Measurement;
using Obbera.BusinessObjects.Measurement.ComputedChannel;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces.ComputedChannel;
using Obbera.BusinessObjects.Measurement.Interfaces.WBGT;
using Obbera.Library.Measurement;
using Xunit;

namespace Obbera.Tests.Measurement
{
  public class ProtocolJobsTests : IDisposable
  {
    private readonly string _dir = Path.Combine(Path.GetTempPath(), "obbera-measurement-" + Guid.NewGuid().ToString("N"));

    public ProtocolJobsTests() { Directory.CreateDirectory(_dir); }

    public void Dispose() { Directory.Delete(_dir, true); }

    /// <summary>A protocol with the named channels (all °C) and one row per value set.</summary>
    internal static Protocol Make(string[] channels, params float[][] rows)
    {
      return Fill(new Protocol(), channels, rows);
    }

    /// <summary>
    /// Fill accepts any IProtocol, so the protocol owned by a ProtocolManager can be filled too.
    /// Rows are stamped one second apart from StartTime, and every value is marked valid.
    /// </summary>
    internal static T Fill<T>(T protocol, string[] channels, params float[][] rows) where T : IProtocol
    {
      protocol.Name = "P";
      protocol.StartTime = new DateTime(2020, 1, 1, 8, 0, 0);
      foreach (var name in channels) protocol.AddChannel(new Channel { Name = name, Unit = Unit.GradC, Precision = -1 });
      // All rows go through a single recorder, which is closed once the last row is added.
      using (var recorder = protocol.StartRecording(true))
      {
        for (int r = 0; r < rows.Length; r++)
        {
          var row = recorder.GetNewMeasureDataRow();
          row.DateTime = protocol.StartTime.AddSeconds(r);
          for (int c = 0; c < rows[r].Length; c++)
          {
            var value = recorder.GetNewMeasureValue();
            // Each value is bound to the channel at its position, so every row array must follow
            // the channel order.
            value.Channel = protocol.Channels[c];
            value.MeasError = MeasError.valid;
            value.ValueAsFloat = rows[r][c];
            row.AddMeasureValue(value);
          }
          recorder.AddMeasureDataRow(row);
        }
      }
      return protocol;
    }

    [Fact]
    public void ComputedChannelIsEvaluatedSavedAndReadBack()
    {
      var protocol = Make(new[] { "T1", "T2" }, new[] { 20f, 5f }, new[] { 30f, 10f });
      new ComputedChannelModel().CreateComputedChannelAndAddToProtocol("Diff", "#T1GradC - #T2GradC * 2", Unit.GradC, protocol);
      // Trace: row 1 gives 20 - 5 * 2 = 10 and row 2 gives 30 - 10 * 2 = 10. Multiplication
      // therefore binds before subtraction.
      Assert.Equal(new[] { 10f, 10f }, protocol.MeasureDataRows.Select(r => r[2].ValueAsFloat));

      string file = Path.Combine(_dir, "p.xml");
      new ProtocolReaderWriterXml().SaveProtocolIntoFile(protocol, file);
      // The formulas go to a separate file named after the XML file with .computedchannels
      // appended.
      Assert.True(File.Exists(file + ".computedchannels"));

      // Reading the XML back must restore the third column as an IComputedChannel with the same
      // formula and values.
      var read = new ProtocolReaderWriterXml().ReadProtocolFromFile(new Protocol(), null, file);
      var computed = Assert.IsAssignableFrom<IComputedChannel>(read.Channels[2]);
      Assert.Equal("#T1GradC - #T2GradC * 2", computed.Formula);
      Assert.Equal(new[] { 10f, 10f }, read.MeasureDataRows.Select(r => r[2].ValueAsFloat));
    }

    [Fact]
    public void ComputedChannelWithLeadingMinus()
    {
      var protocol = Make(new[] { "T1" }, new[] { 20f });
      new ComputedChannelModel().CreateComputedChannelAndAddToProtocol("Diff", "-5 + #T1GradC", Unit.GradC, protocol);
      // 20 - 5 = 15, so a formula may start with a minus sign.
      Assert.Equal(15f, protocol.MeasureDataRows[0][1].ValueAsFloat);
    }

    [Fact]
    public void ColumnMeanAndPpd()
    {
      var protocol = Make(new[] { "T", "PMV" }, new[] { 20f, -1f }, new[] { 22f, 1f }, new[] { 27f, 0f });
      // Column T: (20 + 22 + 27) / 3 = 23. Column PMV: (-1 + 1 + 0) / 3 = 0.
      Assert.Equal(23f, protocol.ComputeMeanValue(0), 4);
      Assert.Equal(0f, protocol.ComputeMeanValue(1), 4);
      // ComputePPDValue takes a PMV value. The test expects 5 for a PMV of 0 and about 26.1 for a
      // PMV of 1.
      Assert.Equal(5f, protocol.ComputePPDValue(0f), 3);
      Assert.Equal(26.1f, protocol.ComputePPDValue(1f), 1);
    }

    // An .arg protocol of five temperature channels is a WBGT measurement: the reader stores each
    // channel's mean (radiation, ambient, humidity, WBGT, WBGT-S) for the WBGT tab.
    [Fact]
    public void WbgtMeansOfFiveTemperatureChannels()
    {
      var names = new[] { "Rad", "Amb", "Hum", "Wbgt", "WbgtS" };
      var protocol = Make(names, new[] { 40f, 30f, 20f, 25f, 28f }, new[] { 42f, 32f, 22f, 27f, 30f });
      // ProtocolReaderArg is loaded by name from the Protocol assembly and built around the
      // protocol. Its non-public steps are then called by reflection.
      Type reader = typeof(Protocol).Assembly.GetType("Obbera.BusinessObjects.Measurement.ProtocolReaderArg");
      object arg = Activator.CreateInstance(reader, protocol);
      Func<string, object> step = name => reader.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(arg, null);

      Assert.True((bool)step("IsWbgtMeasurement"));
      // Trace of the stored means: radiation (40 + 42) / 2 = 41, WBGT (25 + 27) / 2 = 26, WBGT-S
      // (28 + 30) / 2 = 29. The humidity channel's unit is stored alongside them.
      step("DetermineWbgtExtraData");
      Assert.Equal(41f, (float)protocol.ExtraMeasurementParameters[WbgtParameterKeys.RadiationValue], 4);
      Assert.Equal(26f, (float)protocol.ExtraMeasurementParameters[WbgtParameterKeys.WbgtValue], 4);
      Assert.Equal(29f, (float)protocol.ExtraMeasurementParameters[WbgtParameterKeys.WbgtSValue], 4);
      Assert.Equal(Unit.GradC, protocol.ExtraMeasurementParameters[WbgtParameterKeys.HumidityUnit]);

      // Giving just the humidity channel a percent unit is enough for the measurement to stop
      // counting as WBGT.
      protocol.Channels[2].Unit = Unit.Percent;
      Assert.False((bool)step("IsWbgtMeasurement"));
    }

    [Fact]
    public void MergeTwoProtocolsWithSectionChannel()
    {
      var first = Make(new[] { "A", "B" }, new[] { 1f, 2f });
      var second = Make(new[] { "C", "B", "A" }, new[] { 30f, 20f, 10f });
      // The second protocol starts an hour later but is merged first. The sort is expected to put
      // the earlier protocol's row first.
      second.StartTime = first.StartTime.AddHours(1);
      var merged = new CompositeProtocol();
      using (var context = new ProtocolMergeContext(merged, null, null))
      {
        context.MergeProtocol(second);
        context.MergeProtocol(first);
        // Sorting adds a leading section channel named Protocol. The data channels follow as A, B,
        // C, whatever order each source had.
        context.SortMergedProtocolsAndAddSectionChannel("Protocol", "Point");
      }

      Assert.Equal(new[] { "Protocol", "A", "B", "C" }, merged.Channels.Select(c => c.Name));
      var last = merged.MeasureDataRows[1];
      // The later row comes from the second protocol, which has section value 2 while the first
      // row has 1. Its C, B, A values 30, 20, 10 are reordered to A=10, B=20, C=30.
      Assert.Equal(new[] { 2f, 10f, 20f, 30f }, last.MeasureValues.Select(v => v.ValueAsFloat));
      // Each value must point at the merged protocol's own channel object in its column, not at a
      // source protocol's channel.
      Assert.All(last.MeasureValues.Select((v, i) => Tuple.Create(v, i)), t => Assert.Same(merged.Channels[t.Item2], t.Item1.Channel));
      Assert.Equal(1f, merged.MeasureDataRows[0][0].ValueAsFloat);
    }

    [Fact]
    public void SaveAsXmlAndReadBack()
    {
      // The proxy is given persistence services under the keys 480 and 835, and both
      // ProtocolManagers save and read through it.
      var proxy = new Obbera.BusinessObjects.Measurement.EasyClimate.ProtocolReaderWriter();
      proxy.Add("480", new Obbera.BusinessObjects.Measurement.T480.Services.ProtocolPersistenceService());
      proxy.Add("835", new Obbera.BusinessObjects.Measurement.T835.Services.ProtocolPersistenceService());
      var online = new ProtocolManager(proxy, null);
      // Row 2 holds NaN and is marked overrange, so the read-back must keep its error state and
      // timestamp even though it has no number.
      var protocol = Fill(online.Protocol, new[] { "T" }, new[] { 21.5f }, new[] { float.NaN });
      protocol.Comment = "site";
      protocol.MeasureDataRows[0][0].Comment = "door open";
      protocol.MeasureDataRows[1][0].MeasError = MeasError.overrange;
      string file = Path.Combine(_dir, "p.xml");

      online.SaveOnlineProtocolIntoXMLFile(file);
      var viewer = new ProtocolManager(proxy, null);
      // A second manager reads the file as a Measurement node, so only the file connects it to the
      // writer.
      viewer.ReadData(Obbera.Base.StructureDescription.NodeType.Measurement, file);
      var read = viewer.Protocol;

      Assert.Equal(new object[] { "P", "site", protocol.StartTime }, new object[] { read.Name, read.Comment, read.StartTime });
      var channel = Assert.Single(read.Channels);
      Assert.Equal(new object[] { "T", Unit.GradC, -1 }, new object[] { channel.Name, channel.Unit, channel.Precision });
      Assert.Equal(21.5f, read.MeasureDataRows[0][0].ValueAsFloat);
      Assert.Equal("door open", read.MeasureDataRows[0][0].Comment);
      Assert.Equal(MeasError.overrange, read.MeasureDataRows[1][0].MeasError);
      Assert.Equal(protocol.MeasureDataRows[1].DateTime, read.MeasureDataRows[1].DateTime);
    }

    [Fact]
    public void LiveMinMaxAverage()
    {
      var protocol = new Protocol();
      protocol.AddChannel(new Channel { Name = "T", Unit = Unit.GradC, Precision = -1 });
      var observable = new ObservableProtocol(protocol);
      var seen = new List<float>();
      observable.Subscribe(new Observer(r => seen.Add(r[0].ValueAsFloat)));

      Record(protocol, 5f, 2f);
      observable.MaximaOnly();
      Record(protocol, 9f, 1f);
      observable.MinimaOnly();
      observable.Averages();

      // Expected sequence: 5 and 2 are pushed as they are recorded. MaximaOnly pushes the current
      // maximum 5. Recording 9 pushes the new maximum and 1 pushes nothing. MinimaOnly pushes 1,
      // and Averages pushes (5 + 2 + 9 + 1) / 4 = 4.25.
      Assert.Equal(new[] { 5f, 2f, 5f, 9f, 1f, 17f / 4 }, seen);
    }

    [Fact]
    public void LiveAverageLeavesOutRowsWithoutValue()
    {
      var protocol = new Protocol();
      protocol.AddChannel(new Channel { Name = "T", Unit = Unit.GradC, Precision = -1 });
      var observable = new ObservableProtocol(protocol);
      var seen = new List<float>();
      observable.Subscribe(new Observer(r => seen.Add(r[0].ValueAsFloat)));
      // Averages is chosen before any row is recorded, so every recorded row is averaged as it
      // arrives.
      observable.Averages();

      using (var recorder = protocol.StartRecording())
      {
        foreach (var v in new[] { 4f, float.NaN, 8f })
        {
          var row = recorder.GetNewMeasureDataRow();
          var value = recorder.GetNewMeasureValue();
          value.Channel = protocol.Channels[0];
          // For NaN, neither a float nor a MeasError is set, so that row carries no value.
          if (!float.IsNaN(v)) value.ValueAsFloat = v;
          row.AddMeasureValue(value);
          recorder.AddMeasureDataRow(row);
        }
      }

      // The row without a value is left out of the average, giving (4 + 8) / 2 = 6 instead of a
      // mean over three rows.
      Assert.Equal(6f, seen.Last());
    }

    /// <summary>
    /// Unlike Fill, Record appends one single-value row per argument to a protocol whose rows may
    /// already exist, and it sets no timestamp.
    /// </summary>
    internal static void Record(IProtocol protocol, params float[] values)
    {
      using (var recorder = protocol.StartRecording())
      {
        foreach (var v in values)
        {
          var row = recorder.GetNewMeasureDataRow();
          var value = recorder.GetNewMeasureValue();
          value.Channel = protocol.Channels[0];
          value.MeasError = MeasError.valid;
          value.ValueAsFloat = v;
          row.AddMeasureValue(value);
          recorder.AddMeasureDataRow(row);
        }
      }
    }

    /// <summary>
    /// Wraps a lambda as an IObserver. Errors and completion are ignored.
    /// </summary>
    private sealed class Observer : IObserver<IMeasureDataRow>
    {
      private readonly Action<IMeasureDataRow> _next;
      public Observer(Action<IMeasureDataRow> next) { _next = next; }
      public void OnNext(IMeasureDataRow value) { _next(value); }
      public void OnError(Exception error) { }
      public void OnCompleted() { }
    }
  }
}
