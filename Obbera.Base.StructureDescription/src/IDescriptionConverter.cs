using System;
using Common.Logging;

namespace Obbera.Base.StructureDescription
{
    public interface IDescriptionConverter
    {
        #region Methods

        string StringPrefix
        {
            get;

        }

        /// <summary>
        /// Converts a <see cref="String"/> to a <see cref="NodeType"/>.
        /// </summary>
        /// <param name="strValue">A <see cref="String"/> used to represent a <code>NodeType</code>.</param>
        /// <returns>A <code>NodeType</code>.</returns>
        NodeType StringToNodeType(string strValue);

        /// <summary>
        /// Converts a <see cref="NodeType"/> to the image used, if adding a node is available.
        /// </summary>
        /// <param name="typeValue">A <code>NodeType</code> used to represent a <see cref="String"/>.</param>
        /// <returns>A <see cref="String"/>, represents the resource name.</returns>
        string TypeToAddNodeImage(NodeType typeValue);

        /// <summary>
        /// Converts a <see cref="NodeType"/> to the image used, if a node was changed.
        /// </summary>
        /// <param name="typeValue">A <code>NodeType</code> used to represent a <see cref="String"/>.</param>
        /// <returns>A <see cref="String"/>, represents the resource name.</returns>
        string TypeToChangedNodeImage(NodeType typeValue);

        /// <summary>
        /// Converts a <see cref="NodeType"/> to the image used, if a node is new.
        /// </summary>
        /// <param name="typeValue">A <code>NodeType</code> used to represent a <see cref="String"/>.</param>
        /// <returns>A <see cref="String"/>, represents the resource name.</returns>
        string TypeToNewNodeImage(NodeType typeValue);

        /// <summary>
        /// Converts a <see cref="NodeType"/> to a <see cref="String"/>.
        /// </summary>
        /// <param name="typeValue">The <code>NodeType</code> value that has to be converted to a <see cref="String"/>.</param>
        /// <returns>A <see cref="String"/>, used to represent a <code>NodeType</code>.</returns>
        string TypeToString(NodeType typeValue);

        /// <summary>
        /// Converts a <see cref="NodeType"/> to a suggested <see cref="String"/>,
        /// if user enters a new name.
        /// </summary>
        /// <param name="typeValue">The <code>NodeType</code> value that has to be converted to a name suggestion.</param>
        /// <returns>
        /// A suggested <see cref="String"/>, if user enters a new name.
        /// </returns>
        string TypeToDefaultName(NodeType typeValue);

        /// <summary>
        /// Converts a <see cref="NodeType"/> to the image used, if a node was not changed and is not new.
        /// </summary>
        /// <param name="typeValue">A <code>NodeType</code> used to represent a <see cref="String"/>.</param>
        /// <returns>A <see cref="String"/>, represents the resource name.</returns>
        string TypeToUnchangedNodeImage(NodeType typeValue);

        #endregion Methods
    }
}
