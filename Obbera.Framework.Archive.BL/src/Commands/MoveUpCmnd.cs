/*
 * Moves a single node one place up among its siblings by calling MoveChildUp on its parent.
 */
using Obbera.Framework.Archive.BL.Interfaces;


namespace Obbera.Framework.Archive.BL.Commands
{
	public class MoveUpCmnd : ArchiveCmnd, Interfaces.Commands.IArchiveCmnd
	{
		#region Konstructoren
		//---------------------------------------------------------------------
		
		public MoveUpCmnd(IArchive archive, IArchiveNode node)
            : base(archive)
		{
			// Stored once; Execute acts on this node whatever parameter it is given.
			m_node = node;
		}
		#endregion
        //---------------------------------------------------------------------

		#region Laufzeitoperationen
		//---------------------------------------------------------------------
        #region Methoden
        #region implementierung von Interfaces.Commands.IArchiveCmnd
        //---------------------------------------------------------------------
        public bool CanExecute(object parameter)
        {
            // Returns true unconditionally, including for the first child or the root; what
            // happens then is left to MoveChildUp or to the null check below.
            return true;
        }
        //---------------------------------------------------------------------

        public void Execute(object parameter)
        {
            // For a node without a parent, such as the root, Execute returns without doing
            // anything.
            if (m_node.Parent != null)
            {
                m_node.Parent.MoveChildUp(m_node);
            }
        }
        //---------------------------------------------------------------------
        #endregion
        #endregion
        //---------------------------------------------------------------------      
        #endregion
        //---------------------------------------------------------------------

        #region private
        //---------------------------------------------------------------------
        private IArchiveNode m_node;
        #endregion
        //---------------------------------------------------------------------
    }
}
