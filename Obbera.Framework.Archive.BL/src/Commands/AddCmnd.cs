/*
 * Adds one new child of a given description under a parent node. CanExecute checks the parent's
 * depth, nesting and child-count limits. Execute builds a unique name, creates the node, attaches
 * it to the parent, raises the tree's after-add event and moves the selection onto the new child.
 */
using System.Linq;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Commands;
using Obbera.Framework.Archive.BL.Interfaces.Description;

namespace Obbera.Framework.Archive.BL.Commands
{
    public class AddCmnd : ArchiveCmnd, IAddCmnd
	{

        //---------------------------------------------------------------------
        #region Konstructoren
        //---------------------------------------------------------------------             
        public AddCmnd(IArchive archive, IArchiveTree tree, IArchiveNode parentNode, IArchiveNodeDescription childDescription)
            : base(archive)
		{
            m_tree = tree;
            m_parentNode = parentNode;
            m_childDescription = childDescription;
		}
		#endregion
        //---------------------------------------------------------------------

        #region Laufzeitoperationen
        //---------------------------------------------------------------------
        #region Methoden
        #region ICmnd Members
        //---------------------------------------------------------------------
        public bool CanExecute(object parameter)
        {
            // Level 0 means the parent itself: if it already sits at the deepest allowed level, a
            // child would go past MaxDepth.
            if (m_parentNode.IsAtMaxTreeDepth(0))
                return false;
            // The nesting limit applies only when the child has the same description as its
            // parent, that is, when a node of one type is added inside a node of the same type.
            if (m_parentNode.Description == m_childDescription && m_parentNode.IsMaxNested)
                return false;
           
            return !m_parentNode.HasMaximumNumberOfChildren();
        }
        public void Execute(object parameter)
        {
            string newName = GetNewNodeName();
            // Created with Modification.New. It is attached before RaiseAfterAdd, so handlers
            // already find it among the parent's Children.
            IArchiveNode newChild = new ArchiveNode(newName, m_archive, m_tree, m_parentNode, Modification.New, m_childDescription);
            ((IArchiveNodeParent)m_parentNode).AddChild(newChild);
            m_tree.RaiseAfterAdd(newChild);

            // Selection moves from the parent to the new child, and the parent is expanded so the
            // child can be shown.
            m_parentNode.IsSelected = false;
            m_parentNode.IsExpanded = true;
            newChild.IsSelected = true;
        }
        //---------------------------------------------------------------------
        private string GetNewNodeName()
        {
            string originalName = m_childDescription.GetNewNodeName(LocalizationDispatcher);
            string newName = originalName;
            int iNewNodeCount = 0;
            // Tries the base name first, then numbered variants. Example: base "Measurement" with
            // MaxLengthName 14. If "Measurement" exists, "Measurement (1)" has 15 characters, so
            // the base is cut to "Measuremen" and "Measuremen (1)" is tried. If that also exists,
            // the counter goes to 2 and the shortened base is kept.
            while (ChildWithNameExists(newName))
            {
                iNewNodeCount++;
                newName = originalName + " (" + iNewNodeCount + ")";
                // Characters are removed one at a time from the end of the base until the numbered
                // name fits; a base name that is already unique is returned even if it exceeds the
                // limit.
                while (newName.Length > m_childDescription.MaxLengthName)// extracted characters are contained in newName
                {    
                    originalName = originalName.Substring(0, originalName.Length - 1);//extract last character
                    newName = originalName + " (" + iNewNodeCount + ")";
                }
                
            }
            return newName;
        }
        //---------------------------------------------------------------------

        #endregion
        #endregion
        //---------------------------------------------------------------------
        #endregion
        #region IAddCmnd Members
        //---------------------------------------------------------------------
        public IArchiveNodeDescription NodeDescription
        {
            get
            {
                return m_childDescription;
            }
        }
        //---------------------------------------------------------------------
        #endregion
        //---------------------------------------------------------------------
        #region private
        //---------------------------------------------------------------------

        private bool ChildWithNameExists(string strName)
        {
            // Names are compared with ==, which is ordinal and case-sensitive, and children marked
            // Deleted do not block a name.
            return ((IArchiveNodeParent)m_parentNode).Children.Where(
                              childNode =>
                              childNode.Name == strName &&
                              childNode.ModificationState != Modification.Deleted).Any();
        }
        //---------------------------------------------------------------------

        private IArchiveNode m_parentNode;
        private IArchiveNodeDescription m_childDescription;
        private IArchiveTree m_tree;
        #endregion
        //---------------------------------------------------------------------
    }
}
