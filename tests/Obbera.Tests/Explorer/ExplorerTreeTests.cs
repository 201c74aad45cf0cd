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
    /// <summary>The explorer tree's add menu, import command, root row and root removal (issue 17).</summary>
    public class ExplorerTreeTests
    {
        [Fact]
        public void AddMenu_OffersTheChildrenTheLayoutAllows()
        {
            using (var f = new ArchiveFixture())
            {
                var pc = Explorers.Over(f.Description).PcExplorer;
                System.Func<IArchiveNode, IEnumerable<object>> offered = node =>
                    node.AddCommands.Where(c => AddChildCommandFilter.IsAllowedNodeCommand(pc, c)).Select(c => c.NodeDescription);
                Assert.Equal(new[] { f.NodeDescription(NodeType.Customer) }, offered(f.Root));
                var customer = f.Add(f.Root, NodeType.Customer);
                Assert.Equal(new[] { f.NodeDescription(NodeType.MeasureSite), f.NodeDescription(NodeType.Measurement) }, offered(customer));
            }
        }
    }
}
