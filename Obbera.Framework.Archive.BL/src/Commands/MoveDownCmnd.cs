/*
 * Moves a single node one place down among its parent's children by delegating to the parent's
 * MoveChildDown.
 */
using Obbera.Framework.Archive.BL.Interfaces;


namespace Obbera.Framework.Archive.BL.Commands
{
	public class MoveDownCmnd : ArchiveCmnd, Interfaces.Commands.IArchiveCmnd
	{
		#region Konstructoren
		//---------------------------------------------------------------------
		
		public MoveDownCmnd(IArchive archive, IArchiveNode node)
            : base(archive)
		{
			// The node is fixed at construction; the command parameter is never used.
			m_node = node;
		}
		#endregion
        //---------------------------------------------------------------------

		#region Operationen
		//---------------------------------------------------------------------
        #region Methoden
        #region implementierung von Interfaces.Commands.IArchiveCmnd
        //---------------------------------------------------------------------
        public bool CanExecute(object parameter)
        {
            // Always enabled, even for a node that is already last or has no parent, so the
            // enabled state does not show whether a move is possible.
            return true;
        }
        //---------------------------------------------------------------------

        public void Execute(object parameter)
        {
            // A node without a parent, such as the root, has no siblings, so Execute does nothing
            // for it.
            if (m_node.Parent != null)
            {
                m_node.Parent.MoveChildDown(m_node);
            }
        }
        //---------------------------------------------------------------------
        #endregion
        #endregion
        //---------------------------------------------------------------------      
        #endregion
        //---------------------------------------------------------------------

        #region protected
        //---------------------------------------------------------------------
        private IArchiveNode m_node;
        #endregion
        //---------------------------------------------------------------------
    }
}
