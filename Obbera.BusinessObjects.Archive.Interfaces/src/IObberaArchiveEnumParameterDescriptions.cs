using System.Collections.Generic;

using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;

namespace Obbera.BusinessObjects.Archive.Interfaces
{
    /// <summary>
    /// Collection of enums parameter description objects
    /// </summary>
    public interface IObberaArchiveEnumParameterDescriptions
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
        void AddDescription(string strTextId, IEnumParameterDescription frameworkPameter);

        /// <summary>
        /// Return the value object for the given id for the given node
        /// </summary>
        /// <param name="frameworkNode">Framework node.</param>
        /// <param name="strTextId">text id/.</param>
        /// <returns></returns>
        string GetValue(IArchiveNode frameworkNode, string strTextId);

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="frameworkNode">The framework node.</param>
        /// <param name="strTextId">The string text id.</param>
        /// <param name="value">The value.</param>
        void SetValue(IArchiveNode frameworkNode, string strTextId, string value);
    }
}
