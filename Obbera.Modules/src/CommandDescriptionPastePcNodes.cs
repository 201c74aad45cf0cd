/*
 * Offers a paste command that inserts the nodes marked in the PC explorer's business tree into a
 * destination explorer's archive tree, under a chosen node. CanExecute and Execute each wrap the
 * marked nodes in a new ObberaArchivePasteList. CanExecute asks that list whether the paste is
 * allowed. Execute hands the list to the ObberaArchive built in the constructor and then saves the
 * destination. Execute walks the PcExplorer, tree view model and business tree without checking
 * them, so it depends on CanExecute having returned true first.
 */
using Obbera.BusinessObjects.Archive;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Modules.Interfaces;

namespace Obbera.Modules
{
    /// <summary>
    /// Defines a command for moving or copying nodes from pcarchiv explorer
    /// to easykool archivexplorer.
    /// </summary>
    public class CommandDescriptionPastePcNodes : ICustomNodeCommandDescription
    {
        #region private members
        readonly IArchiveExplorer _archiveExlorer;
        /// <summary>
        /// Created once per command from the archive and the destination's explorer description,
        /// and reused by every Execute call.
        /// </summary>
        ObberaArchive _obberaArchive;
        IExplorer    _destinationExplorer;
        #endregion
        #region constructor
        public CommandDescriptionPastePcNodes(IArchiveExplorer archiveExlorer,
            IArchive archive,
            IExplorer destinationExplorer)
        {
            _archiveExlorer = archiveExlorer;
            _destinationExplorer = destinationExplorer;
            _obberaArchive = new ObberaArchive(archive,destinationExplorer.ExplorerDescription);
        }
        #endregion
        #region public members
        public bool CanExecute(IArchiveNode node)
        {
            // If any link in the PcExplorer, tree view model, business tree chain is missing,
            // there is nothing to paste, so the command is disabled.
            if (_archiveExlorer.PcExplorer != null &&
                _archiveExlorer.PcExplorer.FrameworkTreeViewModel != null &&
                _archiveExlorer.PcExplorer.FrameworkTreeViewModel.BusinessTree != null)
            {
                var obberaArchivePastList = new ObberaArchivePasteList(_archiveExlorer.PcExplorer.FrameworkTreeViewModel.BusinessTree.MarkedNodes);                
                return obberaArchivePastList.IsAllowedToPaste(_destinationExplorer.ObberaFrameworkArchiveTree, node);
            }
            return false;
        }

        public void Execute(IArchiveNode selectedNode)
        {
            var obberaArchiveList = new ObberaArchivePasteList(_archiveExlorer.PcExplorer.FrameworkTreeViewModel.BusinessTree.MarkedNodes);
            var selectedTree = _archiveExlorer.PcExplorer.FrameworkTreeViewModel.BusinessTree;
            // The source explorer's description goes along with the destination tree so the insert
            // can map nodes from the PC archive into the destination archive.
            _obberaArchive.InsertListOfFrameworkNodes(_destinationExplorer.ObberaFrameworkArchiveTree, selectedNode, _archiveExlorer.PcExplorer.ExplorerDescription, obberaArchiveList);                        
            // Saving runs after the insert so that the newly pasted nodes are part of what is
            // saved.
            _destinationExplorer.AutoSave();
        }
        #endregion
        #region ICustomCommand
        public string Image
        {
            get { return @"SymbolBarPasteFromArchive"; }
        }

        public ResourceType ImageResourceType
        {
            get { return ResourceType.ApplicationMdiSymbolBar; }
        }

        public string Text
        {
            get { return @"Button.Explorer.PasteFromPC"; }
        }

        public string ToolTip
        {
            get { return @"Button.Explorer.PasteFromPC"; }
        }
        #endregion
    }
}
