/*
 * Checks the tree's rules for order, names, depth, child counts, paste, store and search. Some
 * tests use the fixture's own archive tree. Others build a small framework tree with SmallTree
 * over the fixture's archive and file, so the limits are set by hand. Error messages are compared
 * by resource id, reached by casting the localizable string to ResourceString. Cancel handlers on
 * BeforePaste and BeforeStore check that a cancelled command leaves the tree and the file as they
 * were.
 */
using System.IO;
using System.Linq;
using Obbera.Base.StructureDescription;
using Obbera.BusinessObjects.Archive;
using Obbera.Framework.Archive.BL;
using Obbera.Framework.Archive.BL.Description;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.DA.Serialization;
using Xunit;

namespace Obbera.Tests.Archive
{
    public class ArchiveRulesTests
    {
        private static string ResourceId(ILocalizableString error)
        {
            // Throws InvalidCastException if the message is some other ILocalizableString. A null
            // message must be checked before this is called, as the invalid-characters test does.
            return ((ResourceString)error).ResourceId;
        }

        /// <summary>A framework tree with manual sort: a root taking up to two leaves of at most 8 characters, no '/'.</summary>
        private static ArchiveTree SmallTree(ArchiveFixture f, int maxDepth)
        {
            var description = new ArchiveTreeDescription(maxDepth, new ManualSortMode(), true, ResourceType.None, false);
            var images = new ArchiveNodeImageSet(ResourceType.None);
            var root = description.CreateNode("Root", 20, images, 2, true, true, true, false, true, 1, null);
            var leaf = description.CreateNode("Leaf", 8, images, 2, true, true, true, true, true, 5, new[] { '/' });
            root.AddAllowedChild(leaf);
            // A leaf may also hold leaves, so only maxDepth stops the nesting, which the depth
            // test relies on.
            leaf.AddAllowedChild(leaf);
            description.RootNodeDescription = root;
            // This tree is not added to f.Archive, unlike the fixture's own tree in Open.
            return new ArchiveTree(f.Archive, description, new PersistencyManager(f.FilePath, description.Data));
        }

        private static IArchiveNode AddLeaf(IArchiveNode parent)
        {
            // Single() works because root and leaf each allow exactly one child type, so each has
            // exactly one add command.
            parent.AddCommands.Single().Execute(null);
            return parent.Children.Last();
        }

        [Fact]
        public void MoveUpAndDown_SwapsManualSortIndexWithNeighbour()
        {
            using (var f = new ArchiveFixture())
            {
                var tree = SmallTree(f, 3);
                var a = AddLeaf(tree.RootNode);
                var b = AddLeaf(tree.RootNode);
                // With manual sort, a later child gets a higher index. Moving b up swaps its index
                // with a's, and moving it down swaps them back.
                Assert.True(a.ManualSortIndex < b.ManualSortIndex);
                b.MoveUpCommand.Execute(null);
                Assert.True(b.ManualSortIndex < a.ManualSortIndex);
                b.MoveDownCommand.Execute(null);
                Assert.True(a.ManualSortIndex < b.ManualSortIndex);
            }
        }

        [Fact]
        public void DuplicateName_IsReportedOnTheParent()
        {
            using (var f = new ArchiveFixture())
            {
                f.Add(f.Root, NodeType.Customer, "Smith");
                var other = f.Add(f.Root, NodeType.Customer, "Jones");
                Assert.False(f.Root.HasNodeValidationErrors);
                // Renaming to a sibling's name puts the error on the parent, not on the renamed
                // node.
                other.Name = "Smith";
                Assert.Equal("FW.ARCHIVE.Error_DuplicateChildName", ResourceId(f.Root.NodeValidationErrorMessage));
                // A Deleted sibling no longer counts in the duplicate check.
                other.ModificationState = Modification.Deleted;
                Assert.False(f.Root.HasNodeValidationErrors);
            }
        }

        /// <summary>
        /// '/' is the leaf's only forbidden character, so "a-b" passes and "a/b" does not.
        /// </summary>
        [Theory]
        [InlineData("a/b", true)]
        [InlineData("a-b", false)]
        public void InvalidNameCharacters_AreReported(string name, bool invalid)
        {
            using (var f = new ArchiveFixture())
            {
                var leaf = AddLeaf(SmallTree(f, 3).RootNode);
                leaf.Name = name;
                // A null message means no error, so ResourceId's cast is only reached when there
                // is an error.
                Assert.Equal(invalid ? "FW.ARCHIVE.Error_InvalidCharactersInNodeName" : null,
                    leaf.NodeValidationErrorMessage == null ? null : ResourceId(leaf.NodeValidationErrorMessage));
            }
        }

        [Fact]
        public void DepthLimit_StopsAddingBelowTheDeepestLevel()
        {
            using (var f = new ArchiveFixture())
            {
                // With maxDepth 2 there is no level below the root's leaf, so the leaf cannot add.
                // With 3 there is one more level, so it can.
                var leaf = AddLeaf(SmallTree(f, 2).RootNode);
                Assert.False(leaf.AddCommands.Single().CanExecute(null));
                Assert.True(AddLeaf(SmallTree(f, 3).RootNode).AddCommands.Single().CanExecute(null));
            }
        }

        [Fact]
        public void ChildrenLimit_CountsOnlyNodesNotDeleted()
        {
            using (var f = new ArchiveFixture())
            {
                var root = SmallTree(f, 3).RootNode;
                AddLeaf(root);
                var second = AddLeaf(root);
                // Two leaves reach the root's limit of two children.
                Assert.False(root.AddCommands.Single().CanExecute(null));
                // Marking one leaf Deleted frees a place without removing it from the children.
                second.ModificationState = Modification.Deleted;
                Assert.True(root.AddCommands.Single().CanExecute(null));
            }
        }

        [Fact]
        public void PasteCancelled_AddsNothingAndKeepsTheCutSource()
        {
            using (var f = new ArchiveFixture())
            {
                var from = f.Add(f.Root, NodeType.Customer, "From");
                var to = f.Add(f.Root, NodeType.Customer, "To");
                var site = f.Add(from, NodeType.MeasureSite);
                bool afterPaste = false;
                // Cancelling in BeforePaste stops the paste before AfterPaste runs. The cut source
                // stays New instead of becoming Deleted.
                f.Tree.BeforePaste += e => e.Cancel = true;
                f.Tree.AfterPaste += n => afterPaste = true;
                site.IsMarked = true;
                site.CutCommand.Execute(null);
                to.PasteCommand.Execute(null);
                Assert.Empty(to.Children);
                Assert.False(afterPaste);
                Assert.Same(Modification.New, site.ModificationState);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ExplorerPaste_HonoursCancelAndRaisesAfterPaste(bool cancel)
        {
            using (var f = new ArchiveFixture())
            {
                var site = f.Add(f.Add(f.Root, NodeType.Customer, "From"), NodeType.MeasureSite, "Site");
                var to = f.Add(f.Root, NodeType.Customer, "To");
                IArchiveNode pasted = null;
                f.Tree.BeforePaste += e => e.Cancel = cancel;
                f.Tree.AfterPaste += n => pasted = n;
                // InsertOneFrameworkNode is the explorer's insert route, and it has to honour the
                // same BeforePaste cancel and raise the same AfterPaste event as the paste
                // command.
                new ObberaArchive(f.Archive, f.Description).InsertOneFrameworkNode(f.Tree, to, f.Description, site, "Copy");
                Assert.Equal(cancel ? 0 : 1, to.Children.Count);
                // When cancelled, both sides are null. Otherwise the inserted child is the node
                // passed to AfterPaste.
                Assert.Same(to.Children.FirstOrDefault(), pasted);
            }
        }

        [Fact]
        public void Paste_IsRefusedWhereTheNodeIsNoAllowedChild()
        {
            using (var f = new ArchiveFixture())
            {
                var customer = f.Add(f.Root, NodeType.Customer);
                var other = f.Add(f.Root, NodeType.Customer);
                customer.IsMarked = true;
                customer.CopyCommand.Execute(null);
                // The root takes customers but a customer does not, so pasting into another
                // customer is refused while the root accepts it.
                Assert.False(other.PasteCommand.CanExecute(null));
                Assert.True(f.Root.PasteCommand.CanExecute(null));
            }
        }

        [Fact]
        public void StoreCancelled_WritesNothingAndKeepsModifications()
        {
            using (var f = new ArchiveFixture())
            {
                f.Tree.BeforeStore += e => e.Cancel = true;
                f.Store();
                // Cancelling in BeforeStore leaves no file on disk and the root still New.
                Assert.False(File.Exists(f.FilePath));
                Assert.Same(Modification.New, f.Root.ModificationState);
            }
        }

        [Fact]
        public void SimpleSearch_SkipsHiddenParameters()
        {
            using (var f = new ArchiveFixture())
            {
                var customer = f.Add(f.Root, NodeType.Customer, "A");
                var site = f.Add(customer, NodeType.MeasureSite, "B");
                var strings = f.Description.ObberaArchiveNodeDescriptions[NodeType.MeasureSite].StringParameters;
                // Both values contain "value", but simple search looks at the remark and not at
                // the Guid string.
                strings.SetValue(site, Converter.TypeToString(StringAttributeType.Guid), "hidden-value");
                strings.SetValue(site, Converter.TypeToString(StringAttributeType.MeasureSitesRemark), "shown-value");
                f.Tree.Search.Settings.SimpleSearchExpression = "value";
                f.Tree.Search.SearchCmnd.Execute(null);
                // "value" is found through the remark alone.
                Assert.Equal(new[] { site }, f.Tree.Search.Results.Select(r => r.ArchiveNode));
                f.Tree.Search.Settings.SimpleSearchExpression = "hidden";
                f.Tree.Search.SearchCmnd.Execute(null);
                // "hidden" appears only in the Guid value, so nothing is found.
                Assert.Empty(f.Tree.Search.Results);
            }
        }

        [Fact]
        public void ExtendedSearch_UnsetIntWithoutCondition_StillMatches()
        {
            using (var f = new ArchiveFixture())
            {
                var description = new ArchiveTreeDescription(2, new ManualSortMode(), true, ResourceType.None, false);
                var images = new ArchiveNodeImageSet(ResourceType.None);
                var root = description.CreateNode("Root", 20, images, 2, true, true, true, false, true, 1, null);
                var leaf = description.CreateNode("Leaf", 8, images, 2, true, true, true, true, true, 1, null);
                // The int parameter takes 0 to 9 and is then cleared to null. The filter sets a
                // condition only on the name, so an unset int with no condition must not exclude
                // the node.
                var count = leaf.CreateParameterGroup(0, "Group").CreateIntParameter(0, "Count", "", null, 0, 9, 0, VisibilityDescription.StaticVisible, false, false, null);
                root.AddAllowedChild(leaf);
                description.RootNodeDescription = root;
                var tree = new ArchiveTree(f.Archive, description, new PersistencyManager(f.FilePath, description.Data));
                var node = AddLeaf(tree.RootNode);
                node.Name = "A";
                node.ParameterGroups.Single().GetParameter(count).Value = null;
                tree.Search.Settings.SelectedResultDescription = leaf;
                tree.Search.Settings.GetNodeFilter(leaf).Name.SearchExpression = "A";
                tree.Search.SearchCmnd.Execute(null);
                Assert.Equal(new[] { node }, tree.Search.Results.Select(r => r.ArchiveNode));
            }
        }
    }
}
