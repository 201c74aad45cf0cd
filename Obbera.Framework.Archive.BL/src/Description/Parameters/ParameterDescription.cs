/*
 * Base for parameter descriptions. It stores the image, visibility and choice group itself, and
 * reads id, order, name, trailing text and the read-only and unique flags from the subclass's data
 * object through GetData on every access.
 */
using Obbera.Framework.Archive.DA.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;


namespace Obbera.Framework.Archive.BL.Description.Parameters
{
  /// <summary>
  /// ancestor for all parameters
  /// </summary>
  internal abstract class ParameterDescription : IParameterDescription
  {
    private IImageDescription m_image;
    private IChoiceGroupDescription m_choiceGroup;
    private IVisibilityDescription m_eVisibility;
  

    /// <summary>
    /// Subclasses create their data object only after this constructor has run, so properties
    /// backed by GetData must not be read from inside this constructor.
    /// </summary>
    protected abstract IParameterDescriptionData GetData();

    public ParameterDescription(IImageDescription image, IVisibilityDescription eVisibility, IChoiceGroupDescription choiceGroup)
    {
      m_image = image;
      m_eVisibility = eVisibility;
      m_choiceGroup = choiceGroup;
    }


    public int Id
    {
      get
      {
        return GetData().Id;
      }
    }
    
    
    public int Order
    {
      get
      {
        return GetData().Order;
      }
    }
    
    
    public string Name
    {
      get
      {
        return GetData().Name;
      }
    }
    
    public string TrailingText
    {
      get
      {
        return GetData().TrailingText;
      }
    }

    public IVisibilityDescription Visibility
    {
      get
      {
        return m_eVisibility;
      }
    }

    public bool IsReadOnly
    {
      get
      {
        return GetData().IsReadOnly;
      }
    }

    public bool IsUnique
    {
      get
      {
        return GetData().IsUnique;
      }
    }


    public IImageDescription Image
    {
      get
      {
        return m_image;
      }
    }


    /// <summary>
    /// Null when the parameter is not in a choice group; subclasses pass on whether it is null to
    /// their data as a flag.
    /// </summary>
    public IChoiceGroupDescription ChoiceGroup
    {
      get
      {
        return m_choiceGroup;
      }
    }
  }
}
