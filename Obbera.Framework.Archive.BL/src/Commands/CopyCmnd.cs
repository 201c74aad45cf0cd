/*
 * Fills the archive's paste list with the tree's marked nodes and flags the list as copied, not
 * cut; CanExecute depends only on whether the clicked node's description supports copying.
 */
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Commands;

namespace Obbera.Framework.Archive.BL.Commands
{
	public class CopyCmnd : ArchiveCmnd, IArchiveCmnd
	{
		//--------------------------------------------------------------------
		#region Konstructoren
		//--------------------------------------------------------------------
		public CopyCmnd(IArchive archive, IArchiveTree tree, IArchiveNode nodeToCopy)
            : base(archive)
		{
            m_nodeToCopy = nodeToCopy;
            m_tree = tree;
		}
		#endregion
        //---------------------------------------------------------------------
        
		#region Runtime
		//--------------------------------------------------------------------
		#region Methoden
        #region ICmnd Members
        //--------------------------------------------------------------------
        public bool CanExecute(object parameter)
        {
            return m_nodeToCopy.Description.IsCopySupported;
        }
        //---------------------------------------------------------------------

        public void Execute(object parameter)
        {
            // Drops the earlier content of the paste list, so each copy replaces the previous one.
            m_archive.NodesToPaste.Clear();
            // Only the direct parent is checked. Example: with A and its child B marked, only A is
            // added. With G and its grandchild X marked but not the node between them, both are
            // added.
            foreach (IArchiveNode node in m_tree.MarkedNodes)
            {
                // Falls Parent markiert ist, muss das Child (node) nicht gepastet werden.
                if (!m_tree.MarkedNodes.Contains(node.Parent))
                    m_archive.NodesToPaste.Add(node);
            }
            // Cleared so that, after an earlier cut, the list is now flagged as a copy.
            m_archive.NodesToPasteAreCut = false;
            // The event receives only the clicked node; the full set is in the archive's
            // NodesToPaste.
            m_tree.RaiseAfterCopy(m_nodeToCopy);
        }
        //---------------------------------------------------------------------
        #endregion
        //---------------------------------------------------------------------
        #endregion
        //---------------------------------------------------------------------      
        #endregion		
        #region private
        //---------------------------------------------------------------------
        private IArchiveNode m_nodeToCopy;
        private IArchiveTree m_tree;
        #endregion
        //---------------------------------------------------------------------
    }
}
