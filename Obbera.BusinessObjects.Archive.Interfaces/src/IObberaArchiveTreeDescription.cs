using System.Collections.Generic;

using Obbera.Base.StructureDescription;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;

namespace Obbera.BusinessObjects.Archive.Interfaces
{
    /// <summary>
    /// Interface for a archive tree description.
    /// </summary>
    public interface IObberaArchiveTreeDescription
    {
        /// <summary>
        /// Gets the structure description.
        /// </summary>
        /// <value>
        /// The structure description.
        /// </value>
        IStructureDescription StructureDescription { get; }
        /// <summary>
        /// Gets or sets the obbera archive node descriptions.
        /// </summary>
        /// <value>
        /// The obbera archive node descriptions.
        /// </value>
        Dictionary<NodeType, IObberaArchiveNodeDescription> ObberaArchiveNodeDescriptions { get; set; }
        /// <summary>
        /// Gets or sets the root description.
        /// </summary>
        /// <value>
        /// The root description.
        /// </value>
        StructureRoot RootDescription { get; set; }
        /// <summary>
        /// Gets the framework archive tree description.
        /// </summary>
        /// <value>
        /// The framework archive tree description.
        /// </value>
        IArchiveTreeDescription FrameworkArchiveTreeDescription { get; }
        /// <summary>
        /// Gets the type of the node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns></returns>
        NodeType GetNodeType(IArchiveNode node);
    }
}
