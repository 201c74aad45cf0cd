using System;

using Obbera.Base;
using Obbera.Base.StructureDescription;

namespace Obbera.BusinessObjects.Archive.Interfaces
{
    /// <summary>
    /// This attribute marks the class as a paste handler for the specified programType and nodeType.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ObberaArchiveNodePasteHandlerAttribute : Attribute
    {
        /// <summary>
        /// Gets the programType.
        /// </summary>
        /// <value>
        /// The programType.
        /// </value>
        public ProgramType programType { get; private set; }
        /// <summary>
        /// Gets the nodeType.
        /// </summary>
        /// <value>
        /// The nodeType.
        /// </value>
        public NodeType nodeType { get; private set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="ObberaArchiveNodePasteHandlerAttribute"/> class.
        /// </summary>
        /// <param name="programTyp">The program typ.</param>
        /// <param name="nodeTyp">The node typ.</param>
        public ObberaArchiveNodePasteHandlerAttribute(ProgramType programTyp, NodeType nodeTyp)
        {
            programType = programTyp;
            nodeType = nodeTyp;
        }
    }
}
