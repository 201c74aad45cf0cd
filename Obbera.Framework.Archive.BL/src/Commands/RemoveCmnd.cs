using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Commands;

namespace Obbera.Framework.Archive.BL.Commands
{
    /// <summary>
    /// class representing command to remove the selected struct
    /// </summary>
    public class RemoveCmnd : ArchiveCmnd, IArchiveCmnd
    {
        #region member declaration
        /// <summary>
        /// node to remove
        /// </summary>
        private IArchiveNode m_nodeToRemove;

        /// <summary>
        /// Tree with the node to remove
        /// </summary>
        private IArchiveTree m_tree;

        #endregion

        #region ctors
        /// <summary>
        /// Initializes the new instance of the <see cref="RemoveCmnd"/> class.
        /// </summary>
        /// <param name="archive">reference the the archive the command is a part of</param>
        /// <param name="tree">tree with node to remove</param>
        /// <param name="nodeToRemove">the node to remove</param>
        public RemoveCmnd(IArchive archive, IArchiveTree tree, IArchiveNode nodeToRemove)
            : base(archive)
        {
            m_tree = tree;
            m_nodeToRemove = nodeToRemove;
        }

        /// <summary>
        /// check, if this command can be executed
        /// </summary>
        /// <param name="parameter">parameter passed by the command's button</param>
        /// <returns>true, if the command can be performed</returns>
        public bool CanExecute(object parameter)
        {
            return m_nodeToRemove.IsRemoveSupported;
        }

        /// <summary>
        /// mark all marked nodes of the tree as deleted
        /// </summary>
        /// <param name="parameter">parameter passed by the command's button</param>
        /// <remarks>Delete all marked nodes!!</remarks>
        public void Execute(object parameter)
        {
            foreach (var node in m_tree.MarkedNodes)
            {
                if (!node.IsRemoveSupported)
                {
                    continue;
                }
                node.ModificationState = Modification.Deleted;
            }
        }

        #endregion



    }
}
