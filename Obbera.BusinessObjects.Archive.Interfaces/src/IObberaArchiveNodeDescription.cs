using Obbera.Base.StructureDescription;
using Obbera.Framework.Archive.BL.Interfaces.Description;

namespace Obbera.BusinessObjects.Archive.Interfaces
{
    /// <summary>
    /// Interface for a archive node description.
    /// </summary>
    public interface IObberaArchiveNodeDescription
    {
        /// <summary>
        /// Gets the obbera archive framework command descriptions.
        /// </summary>
        /// <value>
        /// The obbera archive framework command descriptions.
        /// </value>
        IObberaArchiveNodeCommandDescriptions FrameworkCommandDescriptions { get; }
        /// <summary>
        /// Gets the obbera archive framework parameter bool descriptions.
        /// </summary>
        /// <value>
        /// The obbera archive framework parameter bool descriptions.
        /// </value>
        IObberaArchiveBoolParameterDescriptions BoolParameters { get; }

        /// <summary>
        /// Creates the parameter group description.
        /// </summary>
        /// <param name="group">The group.</param>
        void CreateParameterGroupDescription(AttributeGroup group);
        /// <summary>
        /// Gets the DateTime parameters.
        /// </summary>
        /// <value>
        /// The DateTime parameters.
        /// </value>
        IObberaArchiveDateTimeParameterDescriptions DateTimeParameters { get; }
        IArchiveNodeDescription FrameworkNodeDescription { get; }
        IObberaArchiveStringParameterDescriptions StringParameters { get; }
        IObberaArchiveFloatParameterDescriptions FloatParameters { get; }
        IObberaArchiveLongParameterDescriptions LongParameters { get; }
        IObberaArchiveIntegerParameterDescriptions IntegerParameters { get; }
        /// <summary>
        /// Gets the structure description node.
        /// </summary>
        /// <value>
        /// The structure description node.
        /// </value>
        Node StructureDescriptionNode { get; }
        /// <summary>
        /// Adds the insertable child.
        /// </summary>
        /// <param name="node">The node.</param>
        void AddInsertableChild(IObberaArchiveNodeDescription node);
    }
}
