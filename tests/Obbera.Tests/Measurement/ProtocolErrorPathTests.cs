/*
 * Covers edge cases on protocols built with ProtocolJobsTests.Make. A computed channel can refer
 * to a missing channel, or be removed again. A mean can meet invalid values. A merge can hold a
 * single protocol. An .arg file can fail to open.
 */
using System;
using System.IO;
using System.Linq;
using Obbera.BusinessObjects.Measurement;
using Obbera.BusinessObjects.Measurement.ComputedChannel;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces.ComputedChannel;
using Obbera.Library.Measurement;
using Xunit;

namespace Obbera.Tests.Measurement
{
  public class ProtocolErrorPathTests
  {
    [Fact]
    public void ComputedChannelWithoutItsChannelHasNoData()
    {
      var protocol = ProtocolJobsTests.Make(new[] { "T1" }, new[] { 20f });
      // The formula names #T9GradC, which this protocol lacks, so the new second column gets
      // NoData instead of a value.
      new ComputedChannelModel().CreateComputedChannelAndAddToProtocol("X", "#T9GradC + 1", Unit.GradC, protocol);
      Assert.Equal(MeasError.NoData, protocol.MeasureDataRows[0][1].MeasError);
    }

    [Fact]
    public void RemovingAComputedChannelKeepsTheOtherColumns()
    {
      var protocol = ProtocolJobsTests.Make(new[] { "T1", "T2" }, new[] { 20f, 5f });
      var model = new ComputedChannelModel();
      model.CreateComputedChannelAndAddToProtocol("Sum", "#T1GradC + #T2GradC", Unit.GradC, protocol);
      // The computed channel sits in the third column (index 2), after T1 and T2.
      model.RemoveComputedChannelFromProtocol((IComputedChannel)protocol.Channels[2], protocol);
      Assert.Equal(new[] { "T1", "T2" }, protocol.Channels.Select(c => c.Name));
      // Removing it must leave the remaining values in their own columns, 20 then 5.
      Assert.Equal(new[] { 20f, 5f }, protocol.MeasureDataRows[0].MeasureValues.Select(v => v.ValueAsFloat));
    }

    [Fact]
    public void MeanSkipsInvalidValuesAndIsNaNWithoutAny()
    {
      var protocol = ProtocolJobsTests.Make(new[] { "A", "B" }, new[] { 1f, 4f }, new[] { 3f, 8f });
      protocol.MeasureDataRows[1][0].MeasError = MeasError.overrange;
      protocol.MeasureDataRows[0][1].MeasError = MeasError.defect;
      protocol.MeasureDataRows[1][1].MeasError = MeasError.defect;
      // In column A, 1 is valid and 3 is overrange, so the mean is 1. Both values in column B are
      // defect, which gives NaN instead of zero.
      Assert.Equal(1f, protocol.ComputeMeanValue(0));
      Assert.True(float.IsNaN(protocol.ComputeMeanValue(1)));
    }

    [Fact]
    public void MergingOneProtocolIsRefused()
    {
      var context = new ProtocolMergeContext(new CompositeProtocol(), null, null);
      context.MergeProtocol(ProtocolJobsTests.Make(new[] { "A" }, new[] { 1f }));
      // A merge of only one protocol is rejected when the context is disposed, not when the
      // protocol is added.
      Assert.Throws<InvalidOperationException>(() => context.Dispose());
    }

    [Fact]
    public void ArgFileThatCannotBeOpenedGivesAnEmptyProtocol()
    {
      // A random name in the temp folder means no such file exists. Reading is expected to give a
      // protocol with no channels and no rows instead of throwing.
      string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".arg");
      var protocol = new ProtocolReaderWriterArg().ReadProtocolFromFile(new Protocol(), null, file);
      Assert.Empty(protocol.Channels);
      Assert.Empty(protocol.MeasureDataRows);
    }
  }
}
