using System.Linq;
using Obbera.Framework.Archive.BL;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Commands;

namespace Obbera.Modules
{
    /// <summary>
    /// Removes all marked nodes of a tree (the explorer's toolbar remove): each is set to Deleted,
    /// which deletes its children too and raises the tree's AfterRemove.
    /// </summary>
    public class MarkedRemoveCmnd : IArchiveCmnd
    {
        private readonly IArchiveTree _tree;

        public MarkedRemoveCmnd(IArchiveTree tree)
        {
            _tree = tree;
        }

        public bool CanExecute(object parameter)
        {
            var marked = _tree.MarkedNodes;
            return marked.Count > 0 && marked.All(node => node.IsRemoveSupported);
        }

        public void Execute(object parameter)
        {
            foreach (IArchiveNode node in _tree.MarkedNodes)
            {
                node.ModificationState = Modification.Deleted;
            }
        }
    }
}
