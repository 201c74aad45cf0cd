using System.Collections.Generic;

using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;

namespace Obbera.BusinessObjects.Archive.Interfaces
{
  /// <summary>
  /// Collection of bool parameter description objects
  /// </summary>
  public interface IObberaArchiveBoolParameterDescriptions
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
    void AddDescription(string strTextId, IBoolParameterDescription frameworkPameter);

    /// <summary>
    /// Return the value object for the given id for the given node
    /// </summary>
    /// <param name="frameworkNode">Framework node.</param>
    /// <param name="strTextId">text id/.</param>
    /// <returns></returns>
    bool GetValue(IArchiveNode frameworkNode, string strTextId);

    /// <summary>
    /// Sets the value.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <param name="strTextId">The STR text id.</param>
    /// <param name="value">if set to <c>true</c> [value].</param>
    void SetValue(IArchiveNode node, string strTextId, bool value);

    /// <summary>
    /// Gets the obbera framework parameters.
    /// </summary>
    /// <value>
    /// The obbera framework parameters.
    /// </value>
    Dictionary<string, IBoolParameterDescription> ObberaFrameworkParameters { get; }
  }
}
