/*
 * Serves as the top node of an archive tree: it hands the base node a null parent, keeps its own
 * reference to the tree, and answers depth questions against the tree's MaxDepth. Node events that
 * reach it are passed on to the tree: measurement and search-result double-clicks, removal, and
 * changes of marking and active state. Each forwarding call casts the tree to IArchiveNodeParent,
 * so the tree object must implement that interface or the call throws InvalidCastException.
 */
using Obbera.Framework.Archive.DA;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;

namespace Obbera.Framework.Archive.BL
{
    /// <summary>
    /// Root node of each archive represents an archive tree.
    /// </summary>
    public class ArchiveRootNode : ArchiveNode
    {

        //---------------------------------------------------------------------
        #region Konstruktoren, Destruktor
        //---------------------------------------------------------------------
        
        public ArchiveRootNode(IArchive archive, IArchiveTree tree, IModification modification, Obbera.Framework.Archive.DA.Interfaces.IArchiveNodeData data)
            : base(archive, tree, null, modification, data)
        {
            // The tree is kept here as well as in the base class because the depth check and every
            // forwarding override read it; it is set once and never replaced.
            m_tree = tree;
        }
        #endregion
        //---------------------------------------------------------------------

        #region implementierung von IArchiveNode
        //---------------------------------------------------------------------  
        
        /// <summary>
		/// Wahr, wenn die maximale Tiefe des Baums erreicht ist.
		/// </summary>
        public override bool IsAtMaxTreeDepth(int iDescendantLevel)
		{
            // Levels are counted from this root, and the result is true only on exact equality.
            // Example: with MaxDepth 3, level 2 gives 3 == 3 and returns true, while level 1
            // returns false. AddCmnd asks with level 0, so on a root it refuses new children only
            // when MaxDepth is 1.
            return m_tree.MaxDepth == (iDescendantLevel+1);
		}
        //---------------------------------------------------------------------

        /// <summary>
        /// Der Wurzelknoten ist auf Level 0.
        /// </summary>
        public override int TreeLevel
        {
            get
            {
                // Fixed at 0 because the root has no parent from which a level could be derived.
                return 0;
            }
        }
        /// <summary>
        /// Laesst das Ereignis MeasurementDoubleClick vom Baum aus ausloesen.
        /// Damit wird vermieden, dass der Dienst ArchiveTreeView die Ereigniss-Events aller einzelnen Knoten registrieren muss.
        /// </summary>
        /// <param name="measurementNode">durch Doppelklick referenzierter Messungsknoten</param>
        public override void RaiseMeasurementDoubleClick(IArchiveNode measurementNode)
        {
            ((IArchiveNodeParent)m_tree).RaiseMeasurementDoubleClick(measurementNode);
        }
        //---------------------------------------------------------------------
        
        public override void RaiseAfterRemove(IArchiveNode removedNode)
        {
            ((IArchiveNodeParent)m_tree).RaiseAfterRemove(removedNode);
        }
        //---------------------------------------------------------------------
        
        public override void RaiseSearchResultDoubleClick(IArchiveNode clickedNode)
        {
            ((IArchiveNodeParent)m_tree).RaiseSearchResultDoubleClick(clickedNode);
        }
        //---------------------------------------------------------------------
        
        public override void RaiseTreeIsMarkedChanged(IArchiveNode node)
        {
            ((IArchiveNodeParent)m_tree).RaiseTreeIsMarkedChanged(node);
        }
        //---------------------------------------------------------------------

        public override void RaiseIsActiveChanged(IArchiveNode node, IParameter parameter)
        {
            ((IArchiveNodeParent)m_tree).RaiseIsActiveChanged(node, parameter);
        }
        #endregion
        //---------------------------------------------------------------------
        
        
        #region zur internen Verwendung
        //---------------------------------------------------------------------
        private IArchiveTree m_tree;
        #endregion
        //---------------------------------------------------------------------
        
    }
}
