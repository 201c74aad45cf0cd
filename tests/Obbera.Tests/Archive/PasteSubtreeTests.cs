using System.Linq;
using Obbera.Base.StructureDescription;
using Obbera.BusinessObjects.Archive;
using Obbera.Framework.Archive.BL;
using Xunit;

namespace Obbera.Tests.Archive
{
    public class PasteSubtreeTests
    {
        // A cut moves the whole subtree, though a click on the target has unmarked the children
        // since; each copy gets its own GUID, so the stored tree holds each GUID once.
        [Fact]
        public void CutAndPaste_MovesWholeSubtreeWithNewGuids()
        {
            using (var f = new ArchiveFixture())
            {
                var from = f.Add(f.Root, NodeType.Customer, "From");
                var to = f.Add(f.Root, NodeType.Customer, "To");
                var site = f.Add(from, NodeType.MeasureSite, "Site");
                f.Add(site, NodeType.Measurement, "Run");
                f.Store();
                string siteGuid = f.Description.GetStringValue(site, NodeType.MeasureSite, StringAttributeType.Guid);
                site.IsMarked = true;
                site.CutCommand.Execute(null);
                site.IsMarked = false;
                to.PasteCommand.Execute(null);
                f.Store();

                var tree = f.Open();
                var copy = tree.RootNode.Children.Single(c => c.Name == "To").Children.Single();
                Assert.Empty(tree.RootNode.Children.Single(c => c.Name == "From").Children);
                Assert.Equal("Run", copy.Children.Single().Name);
                Assert.NotEqual(siteGuid, f.Description.GetStringValue(copy, NodeType.MeasureSite, StringAttributeType.Guid));
            }
        }
    }
}
