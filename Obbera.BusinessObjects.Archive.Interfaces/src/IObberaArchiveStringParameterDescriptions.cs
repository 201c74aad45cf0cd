using System.Collections.Generic;

using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;

namespace Obbera.BusinessObjects.Archive.Interfaces
{
  /// <summary>
  /// Collection of string parameter description objects
  /// </summary>
  public interface IObberaArchiveStringParameterDescriptions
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
    /// <param name="newPameter">The framework pameter.</param>
    void AddDescription(string strTextId, IStringParameterDescription newPameter);

    /// <summary>
    /// Return the value object for the given id for the given node
    /// </summary>
    /// <param name="node">Framework node.</param>
    /// <param name="strTextId">text id/.</param>
    /// <returns></returns>
    string GetValue(IArchiveNode node, string strTextId);

    /// <summary>
    /// Sets the value.
    /// </summary>
    /// <param name="node">The framework node.</param>
    /// <param name="strTextId">The string text id.</param>
    /// <param name="value">The value.</param>
    void SetValue(IArchiveNode node, string strTextId, string value);

    /// <summary>
    /// Gets the obbera framework parameters.
    /// </summary>
    /// <value>
    /// The obbera framework parameters.
    /// </value>
    Dictionary<string, IStringParameterDescription> ObberaFrameworkParameters { get; }
  }
}
