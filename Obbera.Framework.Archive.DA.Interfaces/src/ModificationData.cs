/*
 * Node state since the last store: Store inserts New nodes, updates Changed ones and deletes
 * Deleted ones.
 */
namespace Obbera.Framework.Archive.DA
{
    public enum ModificationData
    {
        New,
        Unchanged,
        Changed,
        Deleted
    }
}
