/*
 * Exercises the archive tree through ArchiveFixture the way the user does: adding, renaming,
 * editing, copying, cutting, removing, storing, reloading and searching nodes. Each test makes its
 * own fixture over a new temp file inside a using block, so Dispose deletes that file and no test
 * sees another's data. Several tests call Store first, so later edits start from stored nodes in
 * the Unchanged state rather than New. Parameter values are read and written by string key through
 * the node descriptions' parameter sets, with Converter.TypeToString making the keys.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Obbera.Base.StructureDescription;
using Obbera.Framework.Archive.BL;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Library.Measurement;
using Xunit;

namespace Obbera.Tests.Archive
{
    public class ArchiveJobsTests
    {
        /// <summary>
        /// Key of the customer's last-name string parameter. It is read only inside tests, after
        /// the fixture's constructor has set the converter that TypeToString relies on.
        /// </summary>
        private static string LastName { get { return Converter.TypeToString(StringAttributeType.CustomerLastName); } }

        private static void SetLastName(ArchiveFixture f, IArchiveNode customer, string value)
        {
            // Writes through the customer description's string parameter set, the same route
            // GetValue reads back in the load and search tests.
            f.Description.ObberaArchiveNodeDescriptions[NodeType.Customer].StringParameters.SetValue(customer, LastName, value);
        }

        [Fact]
        public void CreateTree_OnEmptyStore_GivesNewArchivePcRootThatTakesCustomers()
        {
            using (var f = new ArchiveFixture())
            {
                // The fixture opens over a file that does not exist yet, so the root is New, its
                // only add command makes customers, and nothing is written before Store.
                Assert.Same(f.NodeDescription(NodeType.ArchivePc), f.Root.Description);
                Assert.Same(Modification.New, f.Root.ModificationState);
                Assert.Equal(new[] { f.NodeDescription(NodeType.Customer) }, f.Root.AddCommands.Select(c => c.NodeDescription));
                Assert.False(File.Exists(f.FilePath));
            }
        }

        [Fact]
        public void AddNode_AddCommand_AddsNewUniquelyNamedSelectedChild()
        {
            using (var f = new ArchiveFixture())
            {
                var added = new List<IArchiveNode>();
                // The handler is attached before adding, so both adds are recorded in order.
                f.Tree.AfterAdd += added.Add;
                var first = f.Add(f.Root, NodeType.Customer);
                var second = f.Add(f.Root, NodeType.Customer);
                Assert.Equal(new[] { first, second }, added);
                // The second default name would clash with the first, so the tree appends a
                // counter: "New Node", then "New Node (1)".
                Assert.Equal(new[] { "New Node", "New Node (1)" }, new[] { first.Name, second.Name });
                Assert.Same(Modification.New, second.ModificationState);
                Assert.True(second.IsSelected);
            }
        }

        [Fact]
        public void Rename_StoredNode_BecomesChanged()
        {
            using (var f = new ArchiveFixture())
            {
                var customer = f.Add(f.Root, NodeType.Customer, "Smith");
                // Storing first makes the node Unchanged, so the rename alone is what moves it to
                // Changed and sets HasUnstoredData.
                f.Store();
                bool raised = false;
                customer.NameChanged += () => raised = true;
                customer.Name = "Jones";
                Assert.True(raised);
                Assert.Same(Modification.Changed, customer.ModificationState);
                Assert.True(f.Tree.HasUnstoredData);
            }
        }

        [Fact]
        public void EditParameter_UserValueInFeet_IsStoredInMetres()
        {
            string altitude = Converter.TypeToString(FloatAttributeType.MeasureSitesAltitude);
            // The layout is changed before the description is built from it. The measure site's
            // altitude attribute is switched to feet, so user values are in feet while the stored
            // value stays in metres.
            using (var f = new ArchiveFixture(s => s.RootDescription.Nodes.Single(n => n.Type == NodeType.MeasureSite).AttributeGroups
                .SelectMany(g => g.FloatAttributes).Single(a => a.TypeAsString == altitude).Unit = Unit.Foot))
            {
                var site = f.Add(f.Add(f.Root, NodeType.Customer), NodeType.MeasureSite);
                f.Store();
                var parameters = f.Description.ObberaArchiveNodeDescriptions[NodeType.MeasureSite].FloatParameters;
                var parameter = site.GetParameter(parameters.ObberaFrameworkParameters[altitude]);
                parameter.UserValue = 1000f;
                // 1000 ft × 0.3048 = 304.8 m. The comparison is to three decimal places to allow
                // for float rounding.
                Assert.Equal(304.8f, parameters.GetValue(site, altitude).Value, 3);
                // UserValue still reads back in feet, the unit set on the layout.
                Assert.Equal(1000f, parameter.UserValue);
                Assert.Same(Modification.Changed, site.ModificationState);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void CopyOrCutAndPaste_PastesMarkedNodeWithValuesUnderTarget(bool cut)
        {
            using (var f = new ArchiveFixture())
            {
                var from = f.Add(f.Root, NodeType.Customer, "From");
                var to = f.Add(f.Root, NodeType.Customer, "To");
                var site = f.Add(from, NodeType.MeasureSite, "Site");
                f.Store();
                var pasted = new List<IArchiveNode>();
                f.Tree.AfterPaste += pasted.Add;
                // Copy and cut act on marked nodes, so the site is marked before either command
                // runs.
                site.IsMarked = true;
                (cut ? site.CutCommand : site.CopyCommand).Execute(null);
                Assert.True(to.PasteCommand.CanExecute(null));
                to.PasteCommand.Execute(null);
                var copy = to.Children.Single();
                Assert.Equal(new[] { copy }, pasted);
                Assert.Equal("Site", copy.Name);
                Assert.Same(Modification.New, copy.ModificationState);
                // The pasted node holds its own data object rather than sharing the source's.
                Assert.NotSame(site.Data, copy.Data);
                // With cut, the source becomes Deleted and the paste list is empty after one
                // paste. With copy, the source stays Unchanged and remains listed for further
                // pastes.
                Assert.Same(cut ? Modification.Deleted : Modification.Unchanged, site.ModificationState);
                Assert.Equal(cut ? 0 : 1, f.Archive.NodesToPaste.Count);
            }
        }

        [Fact]
        public void Remove_MarkedNode_IsDeletedAndDroppedOnStore()
        {
            using (var f = new ArchiveFixture())
            {
                var customer = f.Add(f.Root, NodeType.Customer);
                f.Store();
                var removed = new List<IArchiveNode>();
                f.Tree.AfterRemove += removed.Add;
                customer.IsMarked = true;
                Assert.True(customer.RemoveCommand.CanExecute(null));
                customer.RemoveCommand.Execute(null);
                Assert.Same(Modification.Deleted, customer.ModificationState);
                Assert.Equal(new[] { customer }, removed);
                f.Store();
                // After the second Store the deleted customer is gone from the children, not just
                // flagged.
                Assert.Empty(f.Root.Children);
            }
        }

        [Fact]
        public void StoreAndLoad_GivesBackNodesAndValuesUnchanged()
        {
            using (var f = new ArchiveFixture())
            {
                var customer = f.Add(f.Root, NodeType.Customer, "Smith");
                SetLastName(f, customer, "Miller");
                f.Add(customer, NodeType.MeasureSite, "Site");
                // A node marked Deleted before storing must not come back, so the loaded customer
                // has exactly one child.
                f.Add(customer, NodeType.MeasureSite, "Removed").ModificationState = Modification.Deleted;
                f.Store();
                Assert.Same(Modification.Unchanged, customer.ModificationState);

                // Open builds a new archive and tree over the same file, so everything checked
                // below is read back from disk.
                var loaded = f.Open().RootNode.Children.Single();
                Assert.Equal("Smith", loaded.Name);
                Assert.Equal("Miller", f.Description.ObberaArchiveNodeDescriptions[NodeType.Customer].StringParameters.GetValue(loaded, LastName));
                Assert.Equal("Site", loaded.Children.Single().Name);
                Assert.Same(Modification.Unchanged, loaded.ModificationState);
                // Loaded nodes can be removed, just like nodes added in the same session.
                Assert.True(loaded.RemoveCommand.CanExecute(null));
            }
        }

        [Fact]
        public void Load_FileHoldingAnotherType_IsRefused()
        {
            using (var f = new ArchiveFixture())
            {
                using (var stream = File.Create(f.FilePath))
                {
                    // A valid BinaryFormatter stream of another type, which Open must refuse with
                    // a SerializationException instead of loading it.
                    new BinaryFormatter().Serialize(stream, new List<string> { "Smith" });
                }
                Assert.Throws<SerializationException>(() => f.Open());
            }
        }

        [Fact]
        public void Search_SimpleFindsParameterValueAndExtendedFindsByFilter()
        {
            using (var f = new ArchiveFixture())
            {
                var miller = f.Add(f.Root, NodeType.Customer, "A");
                SetLastName(f, miller, "Miller");
                f.Add(f.Root, NodeType.Customer, "B");
                var search = f.Tree.Search;

                // Simple search matches part of a parameter value: "Mill" finds Miller, and
                // customer B, which has no last name, is left out. Nothing is stored, so search
                // works on unstored nodes.
                search.Settings.SimpleSearchExpression = "Mill";
                search.SearchCmnd.Execute(null);
                Assert.Equal(new[] { miller }, search.Results.Select(r => r.ArchiveNode));

                var customer = f.NodeDescription(NodeType.Customer);
                var lastName = f.Description.ObberaArchiveNodeDescriptions[NodeType.Customer].StringParameters.ObberaFrameworkParameters[LastName];
                // The simple expression is cleared, so only the extended filter on the customer's
                // last name decides the result.
                search.Settings.SimpleSearchExpression = null;
                search.Settings.SelectedResultDescription = customer;
                search.Settings.GetNodeFilter(customer).GetFilter(lastName).SearchExpression = "Miller";
                search.SearchCmnd.Execute(null);
                Assert.Equal(new[] { miller }, search.Results.Select(r => r.ArchiveNode));
            }
        }

        [Fact]
        public void Store_T480StoreWithoutItsDatabase_Fails()
        {
            using (var f = new ArchiveFixture())
            {
                // EasyClimate's file-based store, set up as the explorer does, over a database that is not there
                Obbera.Modules.Interfaces.IPersistencyManagerFileBased store = new ElnoRex.Vellevia.T480PcPersistencyManager();
                // The .mdb beside the temp file is never created, so the Jet connection has no
                // database to open. ThrowsAny accepts whatever exception the provider raises.
                store.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.ChangeExtension(f.FilePath, ".mdb");
                store.TreeDescriptionData = f.Description.FrameworkArchiveTreeDescription.Data;
                store.ArchiveTreeDescription = f.Description;
                store.BasePath = Path.GetTempPath();
                // Root and customer data are made through the store itself, so Store has a tree to
                // write.
                var root = store.CreateRootNodeData("Archive", store.TreeDescriptionData.RootNodeDescription);
                root.Children.Add(store.CreateNodeData("Smith", f.NodeDescription(NodeType.Customer).Data));

                Assert.ThrowsAny<System.Exception>(() => store.Store());
            }
        }
    }
}
