using System.Collections.Generic;

using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;

namespace Obbera.BusinessObjects.Archive.Interfaces
{
    /// <summary>
    /// Collection of integer parameter description objects
    /// </summary>
    public interface IObberaArchiveIntegerParameterDescriptions
    {
        /// <summary>
        /// Get the Ids of the parameter description objects.
        /// </summary>
        /// <returns>Id</returns>
        ICollection<string> ParameterDescriptionIds { get; }

        /// <summary>
        /// Adds the description.
        /// </summary>
        /// <param name="strTextId">The STR text id.</param>
        /// <param name="frameworkPameter">The framework pameter.</param>
        void AddDescription(string strTextId, IIntParameterDescription frameworkPameter);

        /// <summary>
        /// Return the value for the given id for the given node.
        /// </summary>
        /// <param name="frameworkNode">Framework node.</param>
        /// <param name="strTextId">text id/.</param>
        /// <returns></returns>
        int? GetValue(IArchiveNode frameworkNode, string strTextId);

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="frameworkNode">The framework node.</param>
        /// <param name="strTextId">The string text id.</param>
        /// <param name="value">The value.</param>
        void SetValue(IArchiveNode frameworkNode, string strTextId, int? value);

        /// <summary>
        /// Gets the obbera framework parameters.
        /// </summary>
        /// <value>
        /// The obbera framework parameters.
        /// </value>
        Dictionary<string, IIntParameterDescription> ObberaFrameworkParameters { get; }
    }
}
