/*
 * Toolbar command that pastes the nodes marked in the connected instrument's archive tree into a
 * destination explorer's tree under the selected node. CanExecute and Execute each build a
 * ObberaArchivePasteList from the device tree's current marked nodes. The command inserts them
 * through a ObberaArchive built once for the destination description, and then auto-saves the
 * destination explorer.
 */
using Obbera.BusinessObjects.Archive;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Modules.Interfaces;

namespace Obbera.Modules
{
    public class CommandDescriptionPasteDeviceNodes : ICustomNodeCommandDescription
    {
        private readonly IArchiveExplorer _archiveExplorer;

        private ObberaArchive _obberaArchive;
        private IExplorer _destinationExplorer;

        public CommandDescriptionPasteDeviceNodes(
            IArchiveExplorer archiveExlorer,
            IArchive archive,
            IExplorer destinationExplorer)
        {
            _archiveExplorer = archiveExlorer;
            _destinationExplorer = destinationExplorer;

            // The ObberaArchive is bound to the destination's description once here. The device
            // description is passed separately on each paste.
            _obberaArchive = new ObberaArchive(archive, destinationExplorer.ExplorerDescription);
        }

        public bool CanExecute(IArchiveNode node)
        {
            // Pasting requires a device explorer with a tree view model and a business tree. If
            // any of these is missing, the command is disabled.
            if (_archiveExplorer.CurrentDeviceExplorer != null && _archiveExplorer.CurrentDeviceExplorer.FrameworkTreeViewModel != null && _archiveExplorer.CurrentDeviceExplorer.FrameworkTreeViewModel.BusinessTree != null)
            {
                ObberaArchivePasteList pasteList = new ObberaArchivePasteList(_archiveExplorer.CurrentDeviceExplorer.FrameworkTreeViewModel.BusinessTree.MarkedNodes);
                // The paste list decides whether the marked device nodes may be placed under this
                // node of the destination tree.
                return pasteList.IsAllowedToPaste(_destinationExplorer.ObberaFrameworkArchiveTree, node);
            }
            else
            {
                return false;
            }
        }

        public void Execute(IArchiveNode selectedNode)
        {
            // Execute reads the same device tree chain without checks, so it relies on CanExecute
            // having returned true.
            IArchiveTree deviceArchiveTree = _archiveExplorer.CurrentDeviceExplorer.FrameworkTreeViewModel.BusinessTree;
            ObberaArchivePasteList pasteDeviceList = new ObberaArchivePasteList(deviceArchiveTree.MarkedNodes);

            // The marked nodes are read again at execution time, so marks changed after CanExecute
            // are the ones that get pasted.
            _obberaArchive.InsertListOfFrameworkNodes(_destinationExplorer.ObberaFrameworkArchiveTree, selectedNode, _archiveExplorer.CurrentDeviceExplorer.ExplorerDescription, pasteDeviceList);
            _destinationExplorer.AutoSave();
        }

        public string Image
        {
            get { return "SymbolBarPasteFromDevice"; }
        }

        public ResourceType ImageResourceType
        {
            get { return ResourceType.Theme; }
        }

        public string Text
        {
            // Text and ToolTip return the same key.
            get { return "Button.Explorer.PasteFromDevice"; }
        }

        public string ToolTip
        {
            get { return "Button.Explorer.PasteFromDevice"; }
        }
    }
}
