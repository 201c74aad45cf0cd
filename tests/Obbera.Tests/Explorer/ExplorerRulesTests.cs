using System.IO;
using System.Linq;
using Obbera.Base.StructureDescription;
using Obbera.Framework.Archive.BL;
using Obbera.Modules;
using Obbera.Tests.Archive;
using Xunit;

namespace Obbera.Tests.Explorer
{
    public class ExplorerRulesTests
    {
        [Theory]
        [InlineData(false, false)]
        [InlineData(true, true)]
        public void RemoveMarked_NeedsMarkedNodesThatMayBeRemoved(bool markCustomer, bool expected)
        {
            using (var f = new ArchiveFixture())
            {
                var customer = f.Add(f.Root, NodeType.Customer);
                customer.IsMarked = markCustomer;
                Assert.Equal(expected, new MarkedRemoveCmnd(f.Tree).CanExecute(null));
                f.Root.IsMarked = true;
                Assert.False(new MarkedRemoveCmnd(f.Tree).CanExecute(null));
            }
        }

        [Fact]
        public void Rename_DeletedNode_IsRefused()
        {
            using (var f = new ArchiveFixture())
            {
                var customer = f.Add(f.Root, NodeType.Customer, "Smith");
                customer.ModificationState = Modification.Deleted;
                Assert.False(new RenameCmnd(Explorers.Resources, customer, null).CanExecute(null));
            }
        }

        [Fact]
        public void ImportMeasurement_MissingFileOrParentWithoutMeasurements_AddsNothing()
        {
            using (var f = new ArchiveFixture())
            {
                var customer = f.Add(f.Root, NodeType.Customer);
                var import = new MeasurementImportDefault { ArchiveExplorer = Explorers.Over(f.Description) };
                string missing = Path.Combine(Path.GetTempPath(), "missing-" + System.Guid.NewGuid() + ".xml");
                Assert.Throws<FileNotFoundException>(() => import.Import(customer, new[] { missing }));
                Assert.Empty(customer.Children);
                import.Import(f.Root, new[] { missing });
                Assert.Equal(new[] { customer }, f.Root.Children.ToArray());
            }
        }
    }
}
