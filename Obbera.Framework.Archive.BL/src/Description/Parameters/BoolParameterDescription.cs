using System;
using System.Collections.Generic;

using Obbera.Framework.Archive.BL.Interfaces.Validators;
using Obbera.Framework.Archive.DA.Description;
using Obbera.Framework.Archive.DA.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;

namespace Obbera.Framework.Archive.BL.Description.Parameters
{
  /// <summary>
  /// description for an archive parameter of type <see cref="System.Boolean"/>
  /// </summary>
  internal class BoolParameterDescription :
    ParameterDescription,
    IBoolParameterDescription 
  {
    List<IBoolValidator> m_validators;
    private IBoolParameterDescriptionData m_data;


    /// <summary>
    /// ctor
    /// </summary>
    /// <param name="iId">id for this parameter</param>
    /// <param name="iOrder">ordering value used to display this parameter (relative to parameters)</param>
    /// <param name="strName">name for this parameter (used as an identifier)</param>
    /// <param name="strTrailingText">string for parameter description</param>
    /// <param name="imageDescription">parameter icon, ignored in tree or stats view</param>
    /// <param name="bDefault">default value</param>
    /// <param name="bReadOnly"><code>true</code> to make the parameter uneditable</param>
    public BoolParameterDescription
      (
        int iId,
        int iOrder,
        string strName,
        string strTrailingText,
        IImageDescription imageDescription,
        bool bDefault,
        IVisibilityDescription visibility,
        bool bReadOnly,
        bool bUnique,
        IChoiceGroupDescription choiceGroup
      )
      : base(imageDescription, visibility, choiceGroup)
    {
      m_validators = new List<IBoolValidator>();
      m_data = new BoolParameterDescriptionData(iId, iOrder, strName, strTrailingText, bDefault, visibility.Data, bReadOnly, bUnique, choiceGroup != null);
    }


    public BoolParameterDescription
      (
        int iId,
        int iOrder,
        string strName,
        string strTrailingText,
        IImageDescription imageDescription,
        bool bDefault,
        IChoiceGroupDescription choiceGroup
      )
      :this(iId, iOrder, strName, strTrailingText, imageDescription, bDefault, VisibilityDescription.StaticVisible, false, false, choiceGroup)
    {
    }



    /// <summary>
    /// See <see cref="IBoolParameterDescription.Validators"/>
    /// </summary>
    public List<IBoolValidator> Validators
    {
      get
      {
        return m_validators;
      }
    }


    /// <summary>
    /// See <see cref="IBoolParameterDescription.Data"/>
    /// </summary>
    public IBoolParameterDescriptionData Data
    {
      get
      {
        return m_data;
      }
    }


    protected override IParameterDescriptionData GetData()
    {
      return m_data;
    }
  }
}
