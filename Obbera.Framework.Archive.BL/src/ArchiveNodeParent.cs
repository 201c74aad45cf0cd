using System.Collections.ObjectModel;
using Obbera.Framework.Archive.BL.Interfaces;

namespace Obbera.Framework.Archive.BL
{
    /// <summary>
    /// Archive node parent base.
    /// </summary>
    public abstract class ArchiveNodeParent : IArchiveNodeParent
    {
        #region Members

        /// <summary>
        /// Collection of child nodes.
        /// </summary>
        protected ObservableCollection<IArchiveNode> m_children;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public ArchiveNodeParent()
        {
            m_children = new ObservableCollection<IArchiveNode>();
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Add child to underlying data.
        /// </summary>
        /// <param name="child">Child node.</param>
        protected abstract void AddChildData(IArchiveNode child);

        /// <summary>
        /// Remove child from underlying data.
        /// </summary>
        /// <param name="child">Child node.</param>
        protected abstract void RemoveChildData(IArchiveNode child);

        /// <summary>
        /// Clear child nodes from underlying data.
        /// </summary>
        protected abstract void ClearChildrenData();

        #endregion

        #region Callbacks

        /// <summary>
        /// Raises measurement double-clicked event.
        /// </summary>
        /// <param name="measurementNode">Measurement node.</param>
        public abstract void RaiseMeasurementDoubleClick(IArchiveNode measurementNode);

        /// <summary>
        /// Raise after remove event.
        /// </summary>
        /// <param name="removedNode">Removed node.</param>
        public abstract void RaiseAfterRemove(IArchiveNode removedNode);

        /// <summary>
        /// Raise search result double clicked event.
        /// </summary>
        /// <param name="clickedNode">Clicked node.</param>
        public abstract void RaiseSearchResultDoubleClick(IArchiveNode clickedNode);

        /// <summary>
        /// Raise marking state changed event.
        /// </summary>
        /// <param name="node">Node.</param>
        public abstract void RaiseTreeIsMarkedChanged(IArchiveNode node);

        /// <summary>
        /// Raise connected state changed event.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="parameter">Parameter.</param>
        public abstract void RaiseIsActiveChanged(IArchiveNode node, IParameter parameter);

        #endregion

        #region Public properties
        /// <summary>
        /// Collection of child nodes.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<IArchiveNode> Children 
        { 
            get { return m_children; } 
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Add child.
        /// </summary>
        /// <param name="child">Child node.</param>
        public void AddChild(IArchiveNode child)
        {
            m_children.Add(child);
            this.AddChildData(child);
        }

        /// <summary>
        /// Remove child.
        /// </summary>
        /// <param name="child">Child node.</param>
        public void RemoveChild(IArchiveNode child)
        {
            m_children.Remove(child);
            this.RemoveChildData(child);
        }

        /// <summary>
        /// Clear child nodes.
        /// </summary>
        public void ClearChildren()
        {
            m_children.Clear();
            this.ClearChildrenData();
        }
        #endregion
    }
}
