/*
 * Carries the node about to be pasted and its target parent to paste handlers, with a Cancel flag
 * that starts false and is the only value a handler can change.
 */
using Obbera.Framework.Archive.BL.Interfaces;

namespace Obbera.Framework.Archive.BL
{
    public class BeforePasteEventArgs : IBeforePasteEventArgs
    {
        public BeforePasteEventArgs(IArchiveNode toBePasted,
                                    IArchiveNode parent)
        {
            ToBePasted = toBePasted;
            Parent = parent;
            Cancel = false;
        }

        public IArchiveNode ToBePasted { get; private set; }

        public IArchiveNode Parent { get; private set; }

        public bool Cancel { get; set; }
    }
}
