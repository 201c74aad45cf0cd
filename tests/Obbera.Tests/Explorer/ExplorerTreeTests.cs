/*
 * Tests the archive explorer tree built over an ArchiveFixture: which child nodes the add menu
 * offers, where the import-measurements command appears, which table holds the EasyClimate root,
 * and that the root cannot be removed. Most tests add nodes under f.Root and check the commands of
 * the nodes they get back. One test builds the PC explorer by hand over the fixture's archive.
 * Another calls the OleDb persistency manager's private create-table method through reflection.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Obbera.Base;
using Obbera.Base.StructureDescription;
using Obbera.Base.StructureDescription.EasyClimate;
using Obbera.BusinessObjects.Archive;
using IDatabase = Obbera.DataAccess.Interfaces.IDatabase;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Modules;
using Obbera.Tests.Archive;
using Xunit;

namespace Obbera.Tests.Explorer
{
    /// <summary>The explorer tree's add menu, import command, root row and root removal.</summary>
    public class ExplorerTreeTests
    {
        [Fact]
        public void AddMenu_OffersTheChildrenTheLayoutAllows()
        {
            using (var f = new ArchiveFixture())
            {
                var pc = Explorers.Over(f.Description).PcExplorer;
                // Keeps only the add commands that the PC explorer's filter allows and maps them
                // to node descriptions, so the assertions compare descriptions in the order the
                // node lists them.
                System.Func<IArchiveNode, IEnumerable<object>> offered = node =>
                    node.AddCommands.Where(c => AddChildCommandFilter.IsAllowedNodeCommand(pc, c)).Select(c => c.NodeDescription);
                // The root offers only a customer, and a customer then offers a measure site and a
                // measurement, in that order.
                Assert.Equal(new[] { f.NodeDescription(NodeType.Customer) }, offered(f.Root));
                var customer = f.Add(f.Root, NodeType.Customer);
                Assert.Equal(new[] { f.NodeDescription(NodeType.MeasureSite), f.NodeDescription(NodeType.Measurement) }, offered(customer));
            }
        }

        // The PC explorer as ArchiveExplorer.CreatePcExplorer builds it, over the default layout.
        [Fact]
        public void ImportMeasurements_IsOfferedOnNodesTakingMeasurements()
        {
            using (var f = new ArchiveFixture())
            {
                // GetUninitializedObject makes the ArchiveExplorer without running any of its
                // constructors.
                var archiveExplorer = (ArchiveExplorer)FormatterServices.GetUninitializedObject(typeof(ArchiveExplorer));
                // The fake database answers DataFolder with the temp folder.
                var database = Fake<IDatabase>.With(new Dictionary<string, object> { { "DataFolder", Path.GetTempPath() } });
                var pc = new PcExplorer(archiveExplorer, ProgramType.EasyKool, database, null, f.Archive, new DescriptionConverterDefault(), f.Structure,
                    new MeasurementImportDefault(), new ArchiveNodeImportDefault(), null, null);
                // The fixture's description is replaced before Open, so the opened tree is built
                // over the PC explorer's description.
                f.Description = (ObberaArchiveTreeDescription)pc.ExplorerDescription;
                f.Open();
                var customer = f.Add(f.Root, NodeType.Customer);
                Assert.Contains(customer.CustomCommands, c => c.Description is CommandDescriptionImportMeasurement);
                Assert.DoesNotContain(f.Root.CustomCommands, c => c.Description is CommandDescriptionImportMeasurement);
            }
        }

        // 025 keeps the root in its description's table; the upgrade task inserts the root row
        // into A_ARCHIVEPC, and the EasyClimate explorer loads the root from that table.
        [Fact]
        public void EasyClimateRoot_LivesInTheTableTheUpgradeTaskFills()
        {
            // Sets the converter first, then passes the EasyClimate description's root node
            // description to the private GetCreateTableStatement, called by reflection.
            Converter.SetConverter(new DescriptionConverterDefault());
            var data = new ObberaArchiveTreeDescription(new StructureDescriptionEasyClimate(null)).FrameworkArchiveTreeDescription.Data;
            var pm = new Framework.Archive.DA.OleDb.PersistencyManager("", data);
            var create = (string)pm.GetType().GetMethod("GetCreateTableStatement", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(pm, new object[] { data.RootNodeDescription });
            // Only the table name at the start of the statement is checked, not the columns.
            Assert.StartsWith("CREATE TABLE A_ArchivePc (", create);
        }

        [Fact]
        public void Remove_LeavesTheRootThoughItsRowAllowsRemoval()
        {
            using (var f = new ArchiveFixture())
            {
                var customer = f.Add(f.Root, NodeType.Customer, "Smith");
                // 025 stores and loads removeSupported=1 on every row, the root's included
                f.Root.Data.IsRemoveSupported = true;
                // The root's remove command stays disabled even though its data now allows
                // removal, while a customer's remove command is enabled.
                Assert.False(f.Root.RemoveCommand.CanExecute(null));
                Assert.True(customer.RemoveCommand.CanExecute(null));
                // With only the root marked, the marked-remove command cannot execute.
                f.Root.IsMarked = true;
                Assert.False(new MarkedRemoveCmnd(f.Tree).CanExecute(null));
            }
        }
    }
}
