/*
 * Contract for persisting an archive node tree: nodes come from the two factory methods, Store
 * writes the tree and Load reads it back.
 */
using Obbera.Framework.Archive.DA.Interfaces.Description;

namespace Obbera.Framework.Archive.DA.Interfaces
{
    public interface IPersistencyManager
    {
        bool StoredDataExists { get; }
        IArchiveNodeData CreateRootNodeData(string strName, IArchiveNodeDescriptionData descriptionData);
        IArchiveNodeData CreateNodeData(string strName, IArchiveNodeDescriptionData descriptionData);
        void Store();
        IArchiveNodeData Load();
    }
}
