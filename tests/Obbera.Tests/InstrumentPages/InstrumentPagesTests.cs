/*
 * Tests instrument view models and helpers without the WPF pages: device names, which
 * configuration tabs the demo driver supports, the measurement viewer's row, the formula editor
 * that adds computed channels, and the RLT average grid. Protocols come from
 * ProtocolJobsTests.Make. The grid tests drive a FakeRltModel whose Read stores a table and raises
 * NotifyDataRead, and the grid rebuilds its DataMatrix from that event.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using ElnoRex.Interfaces;
using ElnoRex.Obsator;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces.RLT;
using Obbera.Modules.Instrument;
using Obbera.Modules.Instrument.MeasurementViewer;
using Obbera.Modules.Instrument.MeasurementViewer.RLT;
using Obbera.Modules.Instrument.MeasurementViewer.Table.ComputedChannel;
using Obbera.Modules.Instrument.TabPagesConfiguration;
using Obbera.Tests.Measurement;
using Xunit;

namespace Obbera.Tests.InstrumentPages
{
  // The view models below WPF: the pages themselves (ObberaPage, OnlineViewModel) need PresentationFramework.
  public class InstrumentPagesTests
  {
    [Fact]
    public void ConnectionManagerNamesTheDemoInstrument()
    {
      // An unknown device type still gives the obsator family's name, and an unknown family gives
      // question marks.
      Assert.Equal("obbera 999", InstrumentUI.GetName(DeviceFamily.obsator, DeviceType.obsator));
      Assert.Equal("obbera 835 Simulation", InstrumentUI.GetName(DeviceFamily.soldalin, DeviceType.soldalin_Simulation));
      Assert.Equal("obbera 999", InstrumentUI.GetName(DeviceFamily.obsator, DeviceType.unknown));
      Assert.Equal("obbera ???", InstrumentUI.GetName(DeviceFamily.unknown, DeviceType.unknown));
    }

    // The configuration container keeps a demanded tab only when the driver implements all of the
    // tab's RequiredInterfaces (the tabs' export metadata).
    [Theory]
    [InlineData(true, typeof(IBasicInfos))]          // Device
    [InlineData(true, typeof(IUnits))]               // UnitsAlneza
    [InlineData(true, typeof(ILanguage))]            // Language
    [InlineData(true, typeof(IRefrigerants))]        // Refrigerants
    [InlineData(true, typeof(IPrinterTexts))]        // PrinterTexts
    [InlineData(false, typeof(IProbeList), typeof(IPassword))] // Probes (480 only)
    [InlineData(false, typeof(IUnits), typeof(IUnitsVellevia))]
    public void ContainerPicksTheTabsTheDemoDriverSupports(bool shown, params Type[] required)
    {
      // The demo driver implements each single interface listed, but not the probe list together
      // with the password, nor IUnits together with IUnitsVellevia.
      Assert.Equal(shown, typeof(Obsator).ImplementsAllInterfaces(required));
    }

    [Fact]
    public void ViewerRowShowsTheProtocolValuesWithoutChangingThem()
    {
      var protocol = ProtocolJobsTests.Make(new[] { "T1" }, new[] { 21.46f });
      // PrependValue puts the protocol's start time in front of the channel values, so T1's value
      // moves to index 1.
      var row = new MeasureDataModel(null, protocol.MeasureDataRows[0]).PrependValue(protocol.StartTime);

      Assert.Equal(protocol.StartTime.ToString("G"), row[0].Value);
      // The row shows 21.46 rounded to one decimal, while the protocol still holds 21.46.
      Assert.Equal(21.5f.ToString("F1"), row[1].Value);
      Assert.Equal(21.46f, protocol.MeasureDataRows[0][0].ValueAsFloat);
    }

    [Fact]
    public void FormulaEditorCreatesAComputedChannel()
    {
      // Two channels, T1 and T2, with rows (20, 5) and (30, 10).
      var protocol = ProtocolJobsTests.Make(new[] { "T1", "T2" }, new[] { 20f, 5f }, new[] { 30f, 10f });
      var editor = new FormulaEditorViewModel(new ObservableCollection<IChannel>(protocol.Channels), protocol, null);

      // Selecting a channel adds it to the formula, so these steps build T1 - T2.
      editor.SelectedChannel = protocol.Channels[0];
      editor.Formula += " - ";
      editor.SelectedChannel = protocol.Channels[1];
      editor.NameOfNewChannel = "Diff";
      Assert.True(editor.UserInputCompleted);
      editor.OkCommand.Execute(null);

      Assert.Equal("Diff", protocol.Channels[2].Name);
      // T1 - T2 per row gives 20 - 5 = 15 and 30 - 10 = 20. The new channel is appended as the
      // third, and the formula is empty after OK.
      Assert.Equal(new[] { 15f, 20f }, protocol.MeasureDataRows.Select(r => r[2].ValueAsFloat));
      Assert.Equal(string.Empty, editor.Formula);
    }

    [Fact]
    public void RedefineModeListsEachComputedChannelOnce()
    {
      var protocol = ProtocolJobsTests.Make(new[] { "T1", "T2" }, new[] { 20f, 5f });
      var editor = new FormulaEditorViewModel(new ObservableCollection<IChannel>(protocol.Channels), protocol, null);
      editor.SelectedChannel = protocol.Channels[0];
      editor.NameOfNewChannel = "Copy";
      editor.OkCommand.Execute(null);

      var redefine = new FormulaEditorViewModel(new ObservableCollection<IChannel>(protocol.Channels), protocol, null);
      // Turning the mode on twice must still list the single computed channel only once.
      redefine.ModeRedefineComputedChannels = true;
      redefine.ModeRedefineComputedChannels = true;
      Assert.Single(redefine.ComputedChannels);
    }

    [Fact]
    public void RedefiningWithNoComputedChannelChangesNothing()
    {
      var protocol = ProtocolJobsTests.Make(new[] { "T1" }, new[] { 20f });
      var editor = new FormulaEditorViewModel(new ObservableCollection<IChannel>(protocol.Channels), protocol, null);
      // With no computed channel to redefine, OK adds no channel.
      editor.ModeRedefineComputedChannels = true;
      editor.OkCommand.Execute(null);

      Assert.Single(protocol.Channels);
    }

    [Fact]
    public void CancelledFormulaAddsNoChannel()
    {
      var protocol = ProtocolJobsTests.Make(new[] { "T1" }, new[] { 20f });
      var editor = new FormulaEditorViewModel(new ObservableCollection<IChannel>(protocol.Channels), protocol, null);
      editor.SelectedChannel = protocol.Channels[0];
      // A channel, a digit and a name are entered and then cancelled: no channel is added, and the
      // input counts as incomplete afterwards.
      editor.DigitCommand.Execute("2");
      editor.NameOfNewChannel = "X";
      editor.CancelCommand.Execute(null);

      Assert.Single(protocol.Channels);
      Assert.False(editor.UserInputCompleted);
    }

    [Fact]
    public void RltDataReadIntoTheModelFillsTheAverageGrid()
    {
      var model = new FakeRltModel();
      var grid = new AverageDataGridViewModel(model, null);
      // The grid has no matrix until the model raises NotifyDataRead.
      Assert.Null(grid.DataMatrix);

      // A 2 by 3 table: the columns are named 1 to 3, each cell shows its ValueAsString, and the
      // null cell shows as an empty string.
      model.Read(new IMeasuredDataObject[,] { { new Point("1.0"), new Point("2.0"), null }, { new Point("3.0"), new Point("4.0"), new Point("5.0") } });
      Assert.Equal(new[] { "1", "2", "3" }, grid.DataMatrix.Columns.Select(c => c.Name));
      Assert.Equal(new[] { "1.0", "2.0", "" }, grid.DataMatrix.Rows[0]);
      Assert.Equal("5.0", grid.DataMatrix.Rows[1][2]);

      // After DeactivateNotification a further read leaves the matrix unchanged, so both rows
      // stay.
      grid.DeactivateNotification();
      model.Read(null);
      Assert.Equal(2, grid.DataMatrix.Rows.Count);
    }

    [Fact]
    public void AverageGridOfAnEmptyReadIsEmpty()
    {
      var model = new FakeRltModel();
      var grid = new AverageDataGridViewModel(model, null);
      // A null table gives an empty matrix rather than no matrix.
      model.Read(null);
      Assert.Empty(grid.DataMatrix.Rows);
      Assert.Empty(grid.DataMatrix.Columns);
    }

    /// <summary>
    /// A cell value filled only through its text; the other members keep their defaults.
    /// </summary>
    class Point : IMeasuredDataObject
    {
      public Point(string text) { ValueAsString = text; }
      public float Error { get; set; }
      public float Value { get; set; }
      public float CoorX { get; set; }
      public float CoorY { get; set; }
      public sbyte Exp { get { return 0; } }
      public string ValueAsString { get; private set; }
    }

    /// <summary>
    /// Read replaces MeasuredDataTable and then raises NotifyDataRead, so subscribers see the new
    /// table. The other members only hold values, and ReadData does nothing.
    /// </summary>
    class FakeRltModel : IRltModel
    {
      public void Read(IMeasuredDataObject[,] table)
      {
        MeasuredDataTable = table;
        NotifyDataRead?.Invoke(this, EventArgs.Empty);
      }
      public float Diameter { get; set; }
      public GeometryKind Geometry { get; set; }
      public HoleLocation HolePosition { get; set; }
      public int NumberOfAxes { get; set; }
      public int PointsHorizontal { get; set; }
      public int PointsPerSemiAxis { get; set; }
      public int PointsVertical { get; set; }
      public float RectangleA { get; set; }
      public float RectangleB { get; set; }
      public IMeasuredDataObject[,] MeasuredDataTable { get; private set; }
      public Obbera.Library.Measurement.Unit PointCoorUnit { get; set; }
      public DateTime TimeStamp { get; set; }
      public IMeasurementValue Velocity { get; set; }
      public IMeasurementValue VolumeFlow { get; set; }
      public IMeasurementValue ReferenceVolumeFlow { get; set; }
      public int? MeasurementType { get; set; }
      public long? MeasurementRate { get; set; }
      public long? MeasurementDuration { get; set; }
      public uint ProbeIdent { get; set; }
      public MeasIdent ProbeSerialNumber { get; set; }
      public void ReadData(Obbera.DataAccess.Interfaces.IUnitConfig config, string fileName) { }
      public event EventHandler NotifyDataRead;
    }
  }
}
