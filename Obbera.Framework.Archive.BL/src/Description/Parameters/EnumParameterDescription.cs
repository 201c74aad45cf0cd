/*
 * Describes a parameter whose value is one member of the enum type T. The data object stores it as
 * the enum's member names plus the index of the default. The enum is turned into strings at
 * construction, so later consumers see only PossibleValues and DefaultIndex, not T.
 */
using System;
using System.Collections.Generic;

using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.BL.Interfaces.Validators;
using Obbera.Framework.Archive.DA.Description;
using Obbera.Framework.Archive.DA.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Description;


namespace Obbera.Framework.Archive.BL.Description.Parameters
{
  /// <summary>
  /// See <see cref="IEnumParameterDescription"/>
  /// </summary>
  /// <typeparam name="T">E - must be an enum type</typeparam>
  internal class EnumParameterDescription<T> :
    ParameterDescription,
    IEnumParameterDescription
    where T:struct
  {

    List<IEnumValidator> m_validators;

    private IEnumParameterDescriptionData m_data;

    /// <summary>
    /// ctor creates an <see cref="EnumParameterDescription{T}"/> with representing the enum <typeparamref name="T"/>
    /// </summary>
    /// <param name="strName">used as identifier and reource table string ID</param>
    public EnumParameterDescription
      (
        int iId,
        int iOrder,
        string strName,
        string strTrailingText,
        IImageDescription imageDescription,
        T eDefault,
        IVisibilityDescription visibility,
        bool  bReadOnly,
        bool bUnique,
        IChoiceGroupDescription choiceGroup
      )
      : base(imageDescription, visibility, choiceGroup )
    {

      // The struct constraint cannot require an enum, so the check is done at run time; it runs
      // after the base constructor.
      if (!typeof(T).IsEnum)
        throw new InvalidOperationException("Incoming type is not an Enum");


      // Enum.GetNames returns the names ordered by underlying value, and their positions are the
      // indices used for the default.
      string[] strPossibleValues = Enum.GetNames(typeof (T));

      m_validators = new List<IEnumValidator>();
      m_data = new EnumParameterDescriptionData(iId, iOrder, strName, strTrailingText, strPossibleValues, GetIndex(eDefault, strPossibleValues), visibility.Data, bReadOnly, bUnique, choiceGroup != null); 
    }


    public EnumParameterDescription
      (
        int iId,
        int iOrder,
        string strName,
        string strTrailingText,
        IImageDescription imageDescription,
        T eDefault,
        IChoiceGroupDescription choiceGroup
      )
      :this (iId, iOrder, strName, strTrailingText, imageDescription, eDefault, VisibilityDescription.StaticVisible, false, false, choiceGroup)
    {

    }



    /// <summary>
    /// Finds the default's position by comparing each name with eValue.ToString(). It returns -1
    /// when nothing matches, for example a value with no named member, whose ToString is its
    /// number. Example: names [Low, High] and default High give 1.
    /// </summary>
    int GetIndex(T eValue, string[] strPossibleValues)
    {
      int iRetVal = -1;

      for (int i=0; i<strPossibleValues.Length; i++)
      {
        if (strPossibleValues[i] == eValue.ToString())
        {
          iRetVal = i;
        }
      }
      
      return iRetVal;
    }



    /// <summary>
    /// See <see cref="IEnumParameterDescription.PossibleValues"/>
    /// </summary>
    public string[] PossibleValues
    {
      get
      {
        return m_data.PossibleValues;
      }
    }


    /// <summary>
    /// See <see cref="IEnumParameterDescription.DefaultIndex"/>
    /// </summary>
    public int DefaultIndex
    {
      get
      {
        return m_data.DefaultIndex;
      }
    }


    /// <summary>
    /// See <see cref="IEnumParameterDescription.Validators"/>
    /// </summary>
    public List<IEnumValidator> Validators
    {
      // Returns the live list; callers add validators through it.
      get
      {
        return m_validators;
      }
    }


    /// <summary>
    /// See <see cref="IEnumParameterDescription.Data"/>
    /// </summary>
    public IEnumParameterDescriptionData Data
    {
      get
      {
        return m_data;
      }
    }


    protected override DA.Interfaces.Description.IParameterDescriptionData GetData()
    {
      return m_data;
    }
  }
}
