/*
 * Fills the archive's paste list with the tree's marked nodes and flags it as cut. The tree itself
 * is not changed here, and CanExecute depends only on whether the clicked node's description
 * supports cutting.
 */
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Commands;

namespace Obbera.Framework.Archive.BL.Commands
{
	public class CutCmnd : ArchiveCmnd, IArchiveCmnd
	{
		//--------------------------------------------------------------------
		#region Konstructoren
		//--------------------------------------------------------------------
		public CutCmnd(IArchive archive, IArchiveTree tree, IArchiveNode nodeToCopy)
            : base(archive)
		{
            m_nodeToCut = nodeToCopy;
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
            return m_nodeToCut.Description.IsCutSupported;
        }
        //---------------------------------------------------------------------

        public void Execute(object parameter)
        {
            // Replaces whatever an earlier copy or cut left in the paste list.
            m_archive.NodesToPaste.Clear();
            // Only the direct parent is tested, so a marked grandchild whose parent is unmarked is
            // added even when its grandparent is marked.
            foreach (IArchiveNode node in m_tree.MarkedNodes)
            {
                //Falls Parent markiert, muss das Child (node) nicht gepastet werden.
                if (!m_tree.MarkedNodes.Contains(node.Parent))
                    m_archive.NodesToPaste.Add(node);
            }
            // Set to true here and to false by CopyCmnd, so after a cut and a copy the flag
            // reflects whichever ran last.
            m_archive.NodesToPasteAreCut = true;
            // Handlers receive only the clicked node, not the list.
            m_tree.RaiseAfterCut(m_nodeToCut);
        }
        //---------------------------------------------------------------------
        #endregion
        //---------------------------------------------------------------------
        #endregion
        //---------------------------------------------------------------------      
        #endregion		
        #region private
        //---------------------------------------------------------------------
        private IArchiveNode m_nodeToCut;
        private IArchiveTree m_tree;
        #endregion
        //---------------------------------------------------------------------
    }
}
