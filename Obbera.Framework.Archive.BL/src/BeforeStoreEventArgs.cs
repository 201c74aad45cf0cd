/*
 * Passes the tree about to be stored to BeforeStore handlers, with a Cancel flag that starts false
 * and that handlers may set.
 */
using Obbera.Framework.Archive.BL.Interfaces;

namespace Obbera.Framework.Archive.BL
{
    /// <summary>
    /// Event arguments for the event IArchive.BeforeStore
    /// </summary>
    public class BeforeStoreEventArgs : IBeforeStoreEventArgs
    {
        public BeforeStoreEventArgs(IArchiveTree tree)
        {
            Tree = tree;
            Cancel = false;
        }

        public bool Cancel { get; set; }

        public IArchiveTree Tree { get; private set; }
    }
}
