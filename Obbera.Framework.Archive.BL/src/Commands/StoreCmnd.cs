/*
 * Stores the whole tree in a fixed order. BeforeStore is raised first, and a handler can cancel
 * the store there. If it is not cancelled, the persistency manager stores the data, every node
 * that is not deleted is reset to Unchanged, nodes marked Deleted are dropped from their parents,
 * and AfterStore is raised last.
 */
namespace Obbera.Framework.Archive.BL.Commands
{
    using Obbera.Framework.Archive.BL.Interfaces;
    using Obbera.Framework.Archive.BL.Interfaces.Commands;
    using Obbera.Framework.Archive.DA.Interfaces;
    using System.Collections.Generic;

    /// <summary>
    /// The tree store command.
    /// </summary>
    public class StoreCmnd : ArchiveCmnd, IArchiveCmnd
    {
        private IArchiveTree m_tree;
        private IPersistencyManager m_persistencyManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="StoreCmnd"/> class.
        /// </summary>
        /// <param name="archive">The archive.</param>
        /// <param name="tree">The tree.</param>
        /// <param name="persistencyManager">The persistency manager.</param>
        public StoreCmnd(IArchive archive, IArchiveTree tree, IPersistencyManager persistencyManager)
            : base(archive)
        {
            this.m_tree = tree;
            this.m_persistencyManager = persistencyManager;
        }

        /// <inheritdoc />
        public string Text
        {
            get { return "Command.Store"; }
        }

        /// <inheritdoc />
        public bool CanExecute(object parameter)
        {
            // Storing is always allowed, even when nothing has changed.
            return true;
        }

        /// <inheritdoc />
        public void Execute(object parameter)
        {
            var beforeStoreEventArgs = new BeforeStoreEventArgs(m_tree);
            m_tree.RaiseBeforeStore(beforeStoreEventArgs);

            // When a handler cancels, nothing is stored, the modification states stay as they are,
            // and AfterStore is not raised.
            if (!beforeStoreEventArgs.Cancel)
            {
                this.m_persistencyManager.Store();
                // The reset runs before the removal pass and leaves Deleted nodes untouched, so
                // that pass can still find them.
                this.ResetModification(this.m_tree.RootNode);
                this.RemoveDeletedNodes(m_tree.RootNode);
                this.m_tree.RaiseAfterStore();
            }
        }

        private void ResetModification(IArchiveNode node)
        {
            if (node.ModificationState != Modification.Deleted)
            {
                node.ModificationState = Modification.Unchanged;
            }

            foreach (var child in node.Children)
            {
                this.ResetModification(child);
            }
        }

        private void RemoveDeletedNodes(IArchiveNode node)
        {
            // The deleted children are collected into a separate list first, because removing them
            // from node.Children while looping over it would break the enumeration.
            var deletedChildren = this.CollectDeletedChildren(node);

            this.RemoveDeletedChildren(deletedChildren);

            // The recursion runs after the removal, so it only descends into surviving children;
            // the descendants of a deleted node are dropped with it and never visited.
            foreach (var child in node.Children)
            {
                this.RemoveDeletedNodes(child);
            }
        }

        private List<IArchiveNode> CollectDeletedChildren(IArchiveNode node)
        {
            var deletedNodes = new List<IArchiveNode>();

            foreach (var child in node.Children)
            {
                if (child.ModificationState == Modification.Deleted)
                {
                    deletedNodes.Add(child);
                }
            }
            return deletedNodes;
        }

        private void RemoveDeletedChildren(List<IArchiveNode> deletedNodes)
        {
            foreach (var node in deletedNodes)
            {
                // node.Parent is the node whose children were just collected.
                node.Parent.RemoveChild(node);
            }
        }
    }
}
