using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Commands;
using Obbera.Framework.Archive.VM;
using Obbera.Framework.Archive.VM.Interfaces;
using Obbera.Modules.Interfaces;

namespace Obbera.Modules
{
    /// <summary>
    /// A second view of the PC tree for picking a node in a dialog; the selected node tells
    /// whether it takes a child of the context node type (e.g. a measurement).
    /// </summary>
    public class ExplorerArchiveTreeVm : ArchiveTreeVm
    {
        private readonly IObberaArchiveNodeDescription _contextDescription;

        public ExplorerArchiveTreeVm(IArchiveTree archiveTree, IArchiveExplorer archiveExplorer,
            IObberaArchiveNodeDescription contextDescription, ILocalizationDispatcher localizationDispatcher)
            : base(archiveTree, false, localizationDispatcher)
        {
            _contextDescription = contextDescription;
            // the base constructor made the children before the context description was known
            m_childrenCollection.Clear();
            foreach (IArchiveNode child in archiveTree.Children)
            {
                AddChild(CreateChild(child));
            }
        }

        /// <summary>
        /// The node selected in the dialog's tree, or null.
        /// </summary>
        public ExplorerArchiveNodeVm ArchiveNodeVm { get; private set; }

        protected override IArchiveNodeVm CreateChild(IArchiveNode businessNode)
        {
            return new ExplorerArchiveNodeVm(businessNode, _contextDescription, LocalizationDispatcher);
        }

        public void OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            ArchiveNodeVm = e.NewValue as ExplorerArchiveNodeVm;
        }
    }

    /// <summary>
    /// A node of the dialog's tree.
    /// </summary>
    public class ExplorerArchiveNodeVm : ArchiveNodeVm
    {
        private readonly IObberaArchiveNodeDescription _contextDescription;

        public ExplorerArchiveNodeVm(IArchiveNode archiveNode, IObberaArchiveNodeDescription contextDescription,
            ILocalizationDispatcher localizationDispatcher)
            : base(archiveNode, false, localizationDispatcher)
        {
            _contextDescription = contextDescription;
            m_childrenCollection.Clear();
            foreach (IArchiveNode child in archiveNode.Children)
            {
                AddChild(CreateChild(child));
            }
        }

        /// <summary>
        /// The node's add commands that create a node of the context type.
        /// </summary>
        public IEnumerable<IAddCmnd> MeasurementCommands
        {
            get
            {
                return ArchiveNode.AddCommands.Where(cmd => _contextDescription != null
                    && cmd.NodeDescription == _contextDescription.FrameworkNodeDescription);
            }
        }

        protected override IArchiveNodeVm CreateChild(IArchiveNode businessNode)
        {
            return new ExplorerArchiveNodeVm(businessNode, _contextDescription, LocalizationDispatcher);
        }
    }
}
