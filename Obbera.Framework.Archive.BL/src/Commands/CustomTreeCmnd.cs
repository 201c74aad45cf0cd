/*
 * Wraps one custom action on a whole tree as a command. CanExecute and Execute hand the tree given
 * at construction to the description, and the text, tooltip, image and image resource type are
 * read from the description each time.
 */
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Commands;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;

namespace Obbera.Framework.Archive.BL.Commands
{
    public class CustomTreeCmnd : ArchiveCmnd, ICustomTreeCmnd
	{
		//--------------------------------------------------------------------
		#region Konstructoren
		//--------------------------------------------------------------------
		public CustomTreeCmnd(IArchive archive, IArchiveTree tree, ICustomTreeCommandDescription description)
            : base(archive)
		{
            // The tree is fixed at construction, so one instance always acts on the same tree,
            // whatever parameter is passed to CanExecute or Execute.
            m_tree = tree;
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
            // The enabled state is decided only by the description for this tree; the command
            // parameter is ignored.
            return m_description.CanExecute(m_tree);
        }
        //---------------------------------------------------------------------

        public void Execute(object parameter)
        {
            // The description is called directly, without a CanExecute test inside Execute.
            m_description.Execute(m_tree);
        }
        #endregion
        //---------------------------------------------------------------------

        #region IStaticTextCommand Members
        //--------------------------------------------------------------------
        public string Text
        {
            get
            {
                // Display strings are passed through unchanged from the description on each read.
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
                // Comes from the same description as Image, so the two stay consistent.
                return m_description.ImageResourceType;
            }
        }
        //---------------------------------------------------------------------

        private IArchiveTree m_tree;
        #endregion
		//---------------------------------------------------------------------      
		#endregion		

        #region ICustomTreeCmnd Members
        //--------------------------------------------------------------------
        public ICustomTreeCommandDescription Description
        {
            get
            {
                // Exposes the description that drives this command, the same object all members
                // above read.
                return m_description;
            }
        }
        //---------------------------------------------------------------------
        #endregion
        private ICustomTreeCommandDescription m_description;
    }
}
