using Obbera.Framework.Archive.BL.Interfaces.Description;

namespace Obbera.Framework.Archive.BL.Description
{
  /// <summary>
  /// See <see cref="IChoiceGroupDescription"/>
  /// </summary>
  internal class ChoiceGroupDescription : IChoiceGroupDescription
  {
    private string m_strId;

    public ChoiceGroupDescription(string strId)
    {

      m_strId = strId;
    }

    /// <summary>
    /// See <see cref="IChoiceGroupDescription.Id"/>
    /// </summary>
    public string Id
    {
      get
      {
        return m_strId;
      }
    }
  }
}
