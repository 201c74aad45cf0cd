/*
 * Wraps one custom node action from a description as a command bound to a given node. CanExecute
 * and Execute pass that node to the description's own methods, and the text, tooltip, image and
 * image resource type are read from the description on each access.
 */
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Commands;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;

namespace Obbera.Framework.Archive.BL.Commands
{
    public class CustomNodeCmnd : ArchiveCmnd, ICustomNodeCmnd
	{
		//--------------------------------------------------------------------
		#region Konstructoren
		//--------------------------------------------------------------------
		public CustomNodeCmnd(IArchive archive, IArchiveNode parentNode, ICustomNodeCommandDescription description)
            : base(archive)
		{
            // The node is fixed at construction, so one command instance always acts on the same
            // node.
            m_parentNode = parentNode;
            m_description = description;
		}
		#endregion
        //---------------------------------------------------------------------
        
		#region Laufzeit
        // Diese Methoden werden von der Anwendung aufgerufen, um die Operation auszuloesen bzw. um zu ueberpruefen,
        // ob die Operation ausgefuehrt werden kann (Bsp: Menueeintrag ist oder enabled)
        // Implementierung der Schnittstelle ICmnd
		//--------------------------------------------------------------------
		#region Methoden
        //---------------------------------------------------------------------
        public bool CanExecute(object parameter)
        {
            // Whether the command is enabled is decided entirely by the description for this node;
            // the command parameter is ignored and no checks of its own are added.
            return m_description.CanExecute(m_parentNode);
        }
        //---------------------------------------------------------------------

        public void Execute(object parameter)
        {
            // Execute does not test CanExecute itself; the description is called with the node as
            // it is.
            m_description.Execute(m_parentNode);
        }
        #endregion
        //---------------------------------------------------------------------

        #region IStaticTextCommand Members
        //--------------------------------------------------------------------
        public string Text
        {
            get
            {
                // Text, tooltip and image are passed through unchanged, so changes on the
                // description show on the next read.
                return m_description.Text;
            }
        }
        //---------------------------------------------------------------------

        public string ToolTip
        {
            get
            {
                return m_description.ToolTip;
            }
        }
        //---------------------------------------------------------------------

        public string Image
        {
            get
            {
                return m_description.Image;
            }
        }
        //---------------------------------------------------------------------

        public ResourceType ImageResourceType
        {
            get
            {
                // Read from the same description as Image, so the two values belong together.
                return m_description.ImageResourceType;
            }
        }
        //---------------------------------------------------------------------
 
        #endregion
        #region private
        //---------------------------------------------------------------------
        private IArchiveNode m_parentNode;
        #endregion
		//---------------------------------------------------------------------      
		#endregion		

        #region ICustomNodeCmnd Members
        //--------------------------------------------------------------------
        public ICustomNodeCommandDescription Description
        {
            get
            {
                // Gives callers the description that drives this command, the same object all
                // members above use.
                return m_description;
            }
        }
        //---------------------------------------------------------------------
        #endregion
        private ICustomNodeCommandDescription m_description;
    }
}
