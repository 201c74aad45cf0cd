namespace Obbera.BusinessObjects.Instrument.Interfaces
{
    using System.Collections.Generic;
    using Obbera.Base.StructureDescription;
    using Obbera.BusinessObjects.Archive.Interfaces;
    using Obbera.DataAccess.Interfaces;
    using Obbera.Framework.Archive.BL.Interfaces;
    using Obbera.Framework.Archive.DA.Interfaces;
    using Obbera.Framework.Archive.DA.Interfaces.Description;
    using NodeType = Obbera.Base.StructureDescription.NodeType;

    /// <summary>
    /// Interface for device storage implementation
    /// </summary>
    public interface IDeviceStorage
    {
        /// <summary>
        /// Does stored data exist
        /// </summary>
        bool StoredDataExists { get; }

        /// <summary>
        /// Sets the default measurement prefix.
        /// </summary>
        /// <value>The default measurement prefix.</value>
        string DefaultMeasurementPrefix { set; }

        /// <summary>
        /// Gets the root children.
        /// </summary>
        /// <returns>List of the children from device</returns>
        List<NodeData> GetRootChildren();

        /// <summary>
        /// Gets the children.
        /// </summary>
        /// <param name="parentType">Node type of the parent.</param>
        /// <param name="parentData">Parent NodeData.</param>
        /// <returns>List of the children from device</returns>
        List<NodeData> GetChildren(NodeType parentType, NodeData parentData);

        /// <summary>
        /// Adds a node path to device structure
        /// </summary>
        /// <param name="nodePath">The path to copy.</param>
        void AddNodePath(Dictionary<NodeType, NodeData> nodePath);

        /// <summary>
        /// Loads the specified structure of an instrument
        /// </summary>
        /// <param name="strDeviceName">Name of the device.</param>
        /// <param name="treeDescription">Description of the tree.</param>
        /// <param name="rootNodeDescription">The root node description.</param>
        /// <param name="config">Informations about structure of an instrument</param>
        /// <param name="deviceDescription">The device description.</param>
        /// <returns>Framework root node with new root node description included</returns>
        IArchiveNodeData Load(
            string strDeviceName, 
            IObberaArchiveTreeDescription treeDescription, 
            IArchiveNodeDescriptionData rootNodeDescription, 
            IDeviceReadConfig config, 
            IDeviceDescription deviceDescription);

        /// <summary>
        /// Stores the framework strucure to the instrument
        /// </summary>
        /// <param name="frameworkRootNodeData">The framework root node data.</param>
        /// <param name="deviceDescription">The device description.</param>
        void Store(
            IArchiveNodeData frameworkRootNodeData, 
            IDeviceDescription deviceDescription);

        /// <summary>
        /// copies a specified data path from an instrument to the cache path on the PC.
        /// </summary>
        /// <param name="frameworkNodePc">The framework node pc.</param>
        /// <param name="treeDescriptionPc">The tree description pc.</param>
        /// <param name="destinationFullPath">Destination for the archive</param>
        /// <param name="deviceDescription">The device description.</param>
        void CopyNodeToPc(IArchiveNode frameworkNodePc, IObberaArchiveTreeDescription treeDescriptionPc,
                                              string destinationFullPath, IDeviceDescription deviceDescription);
    }
}
