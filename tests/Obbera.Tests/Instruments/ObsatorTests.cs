/*
 * Checks the Obsator demo instrument through three interfaces: device information and clock
 * through IBasicInfos, a stream of live values through IOnline, and its memory through
 * ObsatorStorage. The memory tests first set the global Converter, because the archive tree
 * description and the NodeData type names are built after it and go through it. Each test builds
 * its own instrument or storage object.
 */
using System;
using System.Linq;
using ElnoRex.Interfaces;
using ElnoRex.Obsator;
using Obbera.BusinessObjects.Archive;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.Base.StructureDescription;
using Xunit;

namespace Obbera.Tests.Instruments
{
  // The demo instrument obbera 999 (Obsator): device information, online values, memory.
  public class ObsatorTests
  {
    [Fact]
    public void DeviceInformationAndClock()
    {
      IBasicInfos info = new Obsator();
      Assert.Equal("obbera 999", info.Name);
      Assert.Equal("12345678", info.SerialNumber);
      Assert.Equal("4.11", info.FirmwareVersion);
      // The instrument clock is expected to run about two minutes ahead of the PC clock. The 1.9
      // to 2.1 minute window absorbs the time between the two reads.
      Assert.InRange((info.DateTime - DateTime.Now).TotalMinutes, 1.9, 2.1);

      // Writing the current time must remove that offset, so the read-back lands within five
      // seconds of now.
      info.DateTime = DateTime.Now;
      Assert.InRange((info.DateTime - DateTime.Now).TotalSeconds, -5, 5);
    }

    [Fact]
    public void OnlineValuesStartAndStop()
    {
      IOnline online = new Obsator();
      Assert.True(online.IsOnlineReady());
      Assert.Equal(new[] { "AT", "PAbs", "NO2", "Fuel", "Humidity", "DeltaT" }, online.GetOnlineChannels().Select(c => c.Name));
      online.StartOnline();

      // Twenty reads are taken because one change appears only at the end. The second channel is
      // valid in round 19 (index 18) and defect in round 20 (index 19).
      var rounds = Enumerable.Range(1, 20).Select(i => online.GetOnlineValues()).ToList();
      online.StopOnline();

      Assert.All(rounds, values => Assert.InRange(values[0].ValueAsFloat, 5f, 21f));
      Assert.All(rounds, values => Assert.Equal(MeasError.defect, values[2].MeasError));
      // The fourth channel carries a string instead of a float, so it is read through
      // ValueAsString.
      Assert.Equal(MeasValueType.IsString, rounds[0][3].MeasValueType);
      Assert.Equal("Heizöl EL", rounds[0][3].ValueAsString);
      Assert.Equal(MeasError.valid, rounds[18][1].MeasError);
      Assert.Equal(MeasError.defect, rounds[19][1].MeasError);
    }

    [Fact]
    public void MemoryLoadsIntoArchiveNodesAndStoresBack()
    {
      Converter.SetConverter(new DescriptionConverterDefault());
      var tree = new ObberaArchiveTreeDescription(new ObsatorStorageStructure());
      var storage = new ObsatorStorage(null);

      // The loaded root is expected to have three customers, with four locations under each and
      // two children under each location.
      var root = storage.Load("obbera 999", tree, tree.FrameworkArchiveTreeDescription.Data.RootNodeDescription, null, null);

      Assert.Equal(new[] { "Kunde0", "Kunde1", "Kunde2" }, root.Children.Select(c => c.Name));
      Assert.All(root.Children, customer => Assert.Equal(4, customer.Children.Count));
      Assert.All(root.Children.SelectMany(c => c.Children), location => Assert.Equal(2, location.Children.Count));

      // The first customer is removed, so Kunde1 moves to index 0. Its last location is then
      // dropped, leaving three. Store writes this edited tree back, and the reads below see it.
      root.Children.RemoveAt(0);
      root.Children[0].Children.RemoveAt(3);
      storage.Store(root, null);

      var customers = storage.GetRootChildren();
      Assert.Equal(new[] { "Kunde1", "Kunde2" }, customers.Select(c => c.Name));
      // GetChildren is given the type of the parent node. A customer's children are its Messort
      // locations, and a Messort node's children are listed under NodeType.MeasurementPoint.
      var locations = storage.GetChildren(NodeType.Customer, customers[0]);
      Assert.Equal(new[] { "Messort0", "Messort1", "Messort2" }, locations.Select(l => l.Name));
      Assert.Equal(2, storage.GetChildren(NodeType.MeasurementPoint, locations[0]).Count);
    }

    [Fact]
    public void MeasurementAddedTwiceIsKeptOnce()
    {
      Converter.SetConverter(new DescriptionConverterDefault());
      var storage = new ObsatorStorage(null);
      // The path holds a customer, a measurement point and a measurement, each with its own Id.
      // Only the point gets a ParentId, which links it to the customer.
      var path = new System.Collections.Generic.Dictionary<NodeType, NodeData>
      {
        { NodeType.Customer, new NodeData(Converter.TypeToString(NodeType.Customer), "Kunde9") { Id = Guid.NewGuid() } },
        { NodeType.MeasurementPoint, new NodeData(Converter.TypeToString(NodeType.MeasurementPoint), "Messort9") { Id = Guid.NewGuid() } },
        { NodeType.Measurement, new NodeData(Converter.TypeToString(NodeType.Measurement), "M") { Id = Guid.NewGuid() } },
      };
      path[NodeType.MeasurementPoint].ParentId = path[NodeType.Customer].Id;

      storage.AddNodePath(path);
      // The same path is added a second time. The point must still have exactly one child, so the
      // repeated measurement is not stored twice.
      storage.AddNodePath(path);

      Assert.Single(storage.GetChildren(NodeType.MeasurementPoint, path[NodeType.MeasurementPoint]));
    }
  }
}
