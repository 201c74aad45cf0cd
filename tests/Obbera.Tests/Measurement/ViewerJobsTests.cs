/*
 * Exercises the measurement viewer's work below the screens through the business objects directly.
 * It covers the CSV export of value error codes, the start and end times a recorder leaves on a
 * protocol, and the dirty flag a comment edit sets. It also covers adding, changing and removing a
 * computed channel on a merged protocol, and the WBGT keys present when Stopped fires. Each test
 * builds its own protocol, either with the ProtocolJobsTests helpers or directly, so no state
 * passes between tests. The WBGT test reaches the reader type by name and its non-public
 * ReadDataFromFile method through reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Obbera.BusinessObjects.Measurement;
using Obbera.BusinessObjects.Measurement.ComputedChannel;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces.ComputedChannel;
using Obbera.BusinessObjects.Measurement.Interfaces.WBGT;
using Obbera.Library.Measurement;
using Obbera.Modules.Instrument.MeasurementViewer;
using Xunit;

namespace Obbera.Tests.Measurement
{
  // The measurement viewer's jobs below its screens: value texts, a live recording's times,
  // comment dirtiness, computed channels of a merged view, the WBGT keys.
  public class ViewerJobsTests
  {
    // The export writes the display text of each value: the device codes have one each.
    [Fact]
    public void DeviceCodesAreExportedAsTheirValueTexts()
    {
      // Both constructor arguments are null; the test relies on the export working from
      // manager.Protocol alone.
      var manager = new ProtocolManager(null, null);
      var protocol = ProtocolJobsTests.Fill(manager.Protocol, new[] { "A", "B", "C", "D" }, new[] { 1f, 2f, 3f, 4f });
      var errors = new[] { MeasError.overrange, MeasError.underrange, MeasError.defect, MeasError.empty };
      // Each of the four channels of row 0 gets a different error, in channel order A to D, so the
      // last line of the file lists their texts in that order.
      for (int i = 0; i < errors.Length; i++) protocol.MeasureDataRows[0][i].MeasError = errors[i];
      // A fresh Guid file name keeps runs from sharing a file, and the finally block deletes it
      // even when the assertion fails.
      string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
      try
      {
        manager.SaveAsExcel(file, null);
        // Only the end of the last line is compared, so the columns before the four values don't
        // matter; the expected text is the four value texts joined by semicolons, with a closing
        // semicolon.
        Assert.EndsWith(";+----+;-++++-;-;", File.ReadAllLines(file).Last());
      }
      finally { File.Delete(file); }
    }

    // A recording (as the live measurement's recorder adds its rows) runs from its first to its last
    // row; a new recording after ClearWithoutChannels starts afresh.
    [Fact]
    public void RecordingHasItsStartAndEndTime()
    {
      var protocol = new Protocol();
      protocol.AddChannel(new Channel { Name = "T", Unit = Unit.GradC });
      var t0 = new DateTime(2020, 1, 1, 8, 0, 0);
      // Each row comes from GetNewMeasureDataRow, gets its time and is added; disposing the
      // recorder ends the recording before the times are checked.
      Action<DateTime[]> record = times =>
      {
        using (var recorder = protocol.StartRecording())
        {
          foreach (var t in times)
          {
            var row = recorder.GetNewMeasureDataRow();
            row.DateTime = t;
            recorder.AddMeasureDataRow(row);
          }
        }
      };
      record(new[] { t0, t0.AddSeconds(1), t0.AddSeconds(2) });
      // Three rows at 8:00:00, 8:00:01 and 8:00:02 give start 8:00:00 and end 8:00:02, the first
      // and last rows' times.
      Assert.Equal(new[] { t0, t0.AddSeconds(2) }, new[] { protocol.StartTime, protocol.EndTime });

      // ClearWithoutChannels keeps channel T for the next recording; its single row at 9:00 must
      // be both start and end, which proves the first recording's times were dropped.
      protocol.ClearWithoutChannels();
      record(new[] { t0.AddHours(1) });
      Assert.Equal(new[] { t0.AddHours(1), t0.AddHours(1) }, new[] { protocol.StartTime, protocol.EndTime });
    }

    [Fact]
    public void CommentEditorMarksTheProtocolsCommentsDirty()
    {
      var protocol = ProtocolJobsTests.Make(new[] { "T" }, new[] { 20f });
      var editor = new CommentEditorViewModel(protocol.MeasureDataRows[0][0], null, null) { Text = "door open" };
      // Setting Text alone leaves the flag false; only executing OkCmd marks the comments dirty.
      Assert.False(protocol.AreCommentsDirty);
      editor.OkCmd.Execute(null);
      Assert.True(protocol.AreCommentsDirty);
    }

    [Fact]
    public void ComputedChannelOfAMergedViewIsChangedAndDeleted()
    {
      var first = ProtocolJobsTests.Make(new[] { "A", "B" }, new[] { 1f, 2f });
      var second = ProtocolJobsTests.Make(new[] { "A", "B" }, new[] { 3f, 5f });
      // The second protocol starts an hour later, so sorting by time keeps first at row 0 and
      // second at row 1, which the row-index assertions below rely on.
      second.StartTime = first.StartTime.AddHours(1);
      var merged = new CompositeProtocol();
      using (var context = new ProtocolMergeContext(merged, null, null))
      {
        context.MergeProtocol(first);
        context.MergeProtocol(second);
        context.SortMergedProtocolsByDateTime();
      }
      var model = new ComputedChannelModel();
      // Sum is created as channel 2 and then replaced in place by Diff, B minus A; both formulas
      // refer to channels A and B in the GradC unit.
      model.CreateComputedChannelAndAddToProtocol("Sum", "#AGradC + #BGradC", Unit.GradC, merged);
      model.UpdateComputedChannelInProtocol((IComputedChannel)merged.Channels[2], "Diff", "#BGradC - #AGradC", Unit.GradC, merged);

      Assert.Equal(new[] { "A", "B", "Diff" }, merged.Channels.Select(c => c.Name));
      // Diff is 2 - 1 = 1 for the first protocol and 5 - 3 = 2 for the second, so the update
      // recomputed the values instead of keeping the sums 3 and 8.
      Assert.Equal(new[] { 1f, 2f }, merged.MeasureDataRows.Select(r => r[2].ValueAsFloat));

      model.RemoveComputedChannelFromProtocol((IComputedChannel)merged.Channels[2], merged);
      Assert.Equal(new[] { "A", "B" }, merged.Channels.Select(c => c.Name));
      // The second row again holds only its original 3 and 5, so removal took the computed value
      // out of the rows as well as the channel list.
      Assert.Equal(new[] { 3f, 5f }, merged.MeasureDataRows[1].MeasureValues.Select(v => v.ValueAsFloat));
    }

    // The WBGT tab refreshes when the reader's recording stops: the WBGT keys must be there by then.
    [Fact]
    public void WbgtKeysAreThereWhenReadingStops()
    {
      var protocol = new Protocol();
      bool keysAtStop = false;
      // The handler samples the keys at the moment Stopped fires; a check after the read returns
      // would also pass if the keys were added only after the event.
      protocol.Stopped += (s, e) => keysAtStop = protocol.ExtraMeasurementParameters.ContainsKey(WbgtParameterKeys.IsWbgtMeasurement);
      // The reader is constructed with the protocol it fills.
      Type reader = typeof(Protocol).Assembly.GetType("Obbera.BusinessObjects.Measurement.ProtocolReaderArg");
      object arg = Activator.CreateInstance(reader, protocol);
      reader.GetMethod("ReadDataFromFile", BindingFlags.NonPublic | BindingFlags.Instance)
        .Invoke(arg, new object[] { new wrapmmgr.WMmFileProtocol(), "empty.arg" });
      Assert.True(keysAtStop);
    }
  }
}
