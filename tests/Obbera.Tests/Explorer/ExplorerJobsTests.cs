/*
 * Drives the archive explorer's commands and importers against an ArchiveFixture tree. It covers
 * renaming, removing marked nodes, importing measurement files and node spreadsheets, enabling
 * exports, building viewer parameters and running the search window's query. Some tests call Store
 * and reopen the tree to check what was saved. Files the commands read are written to the temp
 * folder and deleted in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using ClosedXML.Excel;
using Obbera.Base;
using Obbera.Base.StructureDescription;
using Obbera.BusinessObjects.Archive;
using Obbera.Framework.Archive.BL;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Modules;
using Obbera.Modules.Archive;
using Obbera.Tests.Archive;
using Xunit;

namespace Obbera.Tests.Explorer
{
    public class ExplorerJobsTests
    {
        /// <summary>
        /// Writes the content to a uniquely named temp file with the given extension and returns
        /// its path. By default the content is a single empty XML element.
        /// </summary>
        private static string TempFile(string extension, string content = "<protocol/>")
        {
            string path = Path.Combine(Path.GetTempPath(), "explorer-" + System.Guid.NewGuid() + extension);
            File.WriteAllText(path, content);
            return path;
        }

        [Fact]
        public void Rename_ContextRename_RenamesNodeAndStoresNewName()
        {
            using (var f = new ArchiveFixture())
            {
                var customer = f.Add(f.Root, NodeType.Customer, "Smith");
                f.Store();
                // The command gets the resources, the node to rename and a null third argument;
                // the new name is passed to Execute.
                var rename = new RenameCmnd(Explorers.Resources, customer, null);
                Assert.True(rename.CanExecute(null));
                rename.Execute("Jones");
                // Renaming sets the node's state to Changed, and the following Store writes the
                // new name, as reopening shows.
                Assert.Same(Modification.Changed, customer.ModificationState);
                f.Store();
                Assert.Equal("Jones", f.Open().RootNode.Children.Single().Name);
            }
        }

        [Fact]
        public void RemoveMarked_ToolbarRemove_DeletesMarkedNodesWithChildren()
        {
            using (var f = new ArchiveFixture())
            {
                var smith = f.Add(f.Root, NodeType.Customer, "Smith");
                var site = f.Add(smith, NodeType.MeasureSite, "Site");
                f.Add(f.Root, NodeType.Customer, "Jones");
                f.Store();
                var removed = new List<IArchiveNode>();
                // AfterRemove reports removed nodes; the test requires only that the marked node
                // is among them.
                f.Tree.AfterRemove += removed.Add;
                // Only Smith is marked. Its child Site goes with it, and Jones stays.
                smith.IsMarked = true;
                var remove = new MarkedRemoveCmnd(f.Tree);
                Assert.True(remove.CanExecute(null));
                remove.Execute(null);
                // The child is flagged Deleted in the tree and disappears from storage only after
                // Store.
                Assert.Same(Modification.Deleted, site.ModificationState);
                Assert.Contains(smith, removed);
                f.Store();
                Assert.Equal(new[] { "Jones" }, f.Open().RootNode.Children.Select(c => c.Name));
            }
        }

        [Fact]
        public void ImportMeasurement_CopiesFileAndSetsMeasurementNode()
        {
            string source = TempFile(".xml");
            // The copy's path is learned during the test and kept so that finally can delete it;
            // it stays null if the test fails before that.
            string copy = null;
            try
            {
                using (var f = new ArchiveFixture())
                {
                    var customer = f.Add(f.Root, NodeType.Customer, "Smith");
                    // The importer reaches the tree description through
                    // ArchiveExplorer.PcExplorer.ExplorerDescription, the only chain these fakes
                    // answer.
                    var import = new MeasurementImportDefault { ArchiveExplorer = Explorers.Over(f.Description) };
                    import.Import(customer, new[] { source });
                    // Exactly one child is created: a measurement node named after the file
                    // without its extension.
                    var measurement = customer.Children.Single();
                    Assert.Same(f.NodeDescription(NodeType.Measurement), measurement.Description);
                    Assert.Equal(Path.GetFileNameWithoutExtension(source), measurement.Name);
                    // The stored MeasurementFile differs from the source but has the same
                    // extension and content, so the import copies the file instead of pointing to
                    // it.
                    copy = f.Description.GetStringValue(measurement, NodeType.Measurement, StringAttributeType.MeasurementFile);
                    Assert.NotEqual(source, copy);
                    Assert.Equal(".xml", Path.GetExtension(copy));
                    Assert.Equal("<protocol/>", File.ReadAllText(copy));
                }
            }
            finally
            {
                File.Delete(source);
                if (copy != null) File.Delete(copy);
            }
        }

        [Fact]
        public void ExportMarkedMeasurements_EnabledByMarkedMeasurementWithFile()
        {
            string file = TempFile(".xml");
            try
            {
                using (var f = new ArchiveFixture())
                {
                    var measurement = f.Add(f.Add(f.Root, NodeType.Customer), NodeType.Measurement, "Run");
                    f.Description.SetStringValueToNode(measurement, StringAttributeType.MeasurementFile, file);
                    var pc = Explorers.Over(f.Description).PcExplorer;
                    // Export is built for EasyKool and the Excel export for EasyClimate; both
                    // write to the temp folder.
                    var export = new CommandDescriptionExportMeasurements(pc, Path.GetTempPath(), ProgramType.EasyKool);
                    var excel = new CommandDescriptionExportMeasurementsExcel(pc, Path.GetTempPath(), ProgramType.EasyClimate, null, null);
                    // Nothing is marked yet, so export is disabled.
                    Assert.False(export.CanExecute(f.Tree));
                    measurement.IsMarked = true;
                    Assert.True(export.CanExecute(f.Tree));
                    Assert.True(excel.CanExecute(f.Tree));
                    // Deleting the file disables export again, so the check needs the file to
                    // exist, not just the attribute to be set.
                    File.Delete(file);
                    Assert.False(export.CanExecute(f.Tree));
                }
            }
            finally
            {
                // File.Delete does not throw for a missing file, so this is harmless after the
                // in-test delete.
                File.Delete(file);
            }
        }

        // Opening the viewer on a marked measurement and a marked customer (a node that holds no
        // file) passes on the measurement's file alone.
        [Fact]
        public void ViewerParameter_MarkedNodeWithoutFile_IsLeftOut()
        {
            string file = TempFile(".xml");
            try
            {
                using (var f = new ArchiveFixture())
                {
                    var customer = f.Add(f.Root, NodeType.Customer);
                    var run = f.Add(customer, NodeType.Measurement, "Run");
                    f.Description.SetStringValueToNode(run, StringAttributeType.MeasurementFile, file);
                    // Both nodes are marked, in this order; the customer carries no
                    // MeasurementFile.
                    var parameter = new Obbera.Modules.Explorer.MeasurementViewerParameter(Explorers.Over(f.Description).PcExplorer,
                        new List<IArchiveNode> { run, customer }, ProgramType.EasyClimate, null);
                    // Only the measurement's file is passed on, and the parameter is not empty.
                    Assert.Equal(new[] { file }, parameter.ProtocolFileNames);
                    Assert.False(parameter.IsEmpty);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ImportArchiveNodes_FromSheets_CreatesNamedNodesUnderTheirParents()
        {
            // The workbook gets a unique name in the temp folder and is deleted in finally.
            string book = Path.Combine(Path.GetTempPath(), "nodes-" + System.Guid.NewGuid() + ".xlsx");
            try
            {
                using (var wb = new XLWorkbook())
                {
                    // Each sheet is named after a NodeType, and row 1 is a header. Data rows hold
                    // an id and a name, and a child sheet adds the parent's id in the third
                    // column; here Hall's c1 links it to Smith.
                    var customers = wb.Worksheets.Add("Customer");
                    customers.Cell(1, 1).Value = "Id";
                    customers.Cell(2, 1).Value = "c1";
                    customers.Cell(2, 2).Value = "Smith";
                    var sites = wb.Worksheets.Add("MeasureSite");
                    sites.Cell(1, 1).Value = "Id";
                    sites.Cell(2, 1).Value = "s1";
                    sites.Cell(2, 2).Value = "Hall";
                    sites.Cell(2, 3).Value = "c1";
                    wb.SaveAs(book);
                }
                using (var f = new ArchiveFixture())
                {
                    // This importer takes the explorer and the resources through its constructor
                    // rather than a property.
                    var import = new ArchiveNodeImportDefault(Explorers.Over(f.Description), Explorers.Resources);
                    import.Import(f.Root, new[] { book });
                    // The Customer sheet yields one node under the root, and the MeasureSite sheet
                    // places Hall under it with the MeasureSite description.
                    var smith = f.Root.Children.Single();
                    Assert.Equal("Smith", smith.Name);
                    Assert.Equal("Hall", smith.Children.Single().Name);
                    Assert.Same(f.NodeDescription(NodeType.MeasureSite), smith.Children.Single().Description);
                }
            }
            finally
            {
                File.Delete(book);
            }
        }

        // The search window's query (EasySoftSearchCmnd without its WPF view model): a simple search
        // ignoring case; when nodes but not the root are marked, only marked matches are kept.
        [Fact]
        public void SearchWindowQuery_FindsNamesAndKeepsMarkedMatchesWhenNodesAreMarked()
        {
            using (var f = new ArchiveFixture())
            {
                var first = f.Add(f.Root, NodeType.Customer, "Miller A");
                var second = f.Add(f.Root, NodeType.Customer, "Miller B");
                f.Add(f.Root, NodeType.Customer, "Smith");
                // GetUninitializedObject creates the command without running any constructor. Only
                // ArchiveTree is set, so the test works while the two private methods read nothing
                // else.
                var cmnd = (EasySoftSearchCmnd)FormatterServices.GetUninitializedObject(typeof(EasySoftSearchCmnd));
                cmnd.ArchiveTree = f.Tree;
                Func<IEnumerable<IArchiveNode>> search = () =>
                {
                    // Clearing before each run keeps results from an earlier call out of the
                    // comparison.
                    f.Tree.Search.Results.Clear();
                    // CreateQuery is called with false, and its result goes straight to
                    // ExecuteAndCopyResults.
                    var query = typeof(EasySoftSearchCmnd).GetMethod("CreateQuery", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cmnd, new object[] { false });
                    typeof(EasySoftSearchCmnd).GetMethod("ExecuteAndCopyResults", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cmnd, new[] { query });
                    return f.Tree.Search.Results.Select(r => r.ArchiveNode);
                };

                // The lower-case expression matches both Miller names but not Smith.
                f.Tree.Search.Settings.SimpleSearchExpression = "miller";
                Assert.Equal(new[] { first, second }, search());
                second.IsMarked = true;
                // With one non-root node marked, only marked matches are kept.
                Assert.Equal(new[] { second }, search());
                f.Root.IsMarked = true;
                // Marking the root as well brings all matches back.
                Assert.Equal(new[] { first, second }, search());
            }
        }
    }
}
