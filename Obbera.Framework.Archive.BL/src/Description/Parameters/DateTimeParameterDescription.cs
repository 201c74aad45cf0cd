/*
 * Describes a date-time parameter. The shared settings go to a DA-level date-time data object,
 * while the display mode and the date-time validators are kept only in this object. GetData hands
 * the data object to the base class, whose common properties read from it.
 */
using System;
using System.Collections.Generic;

using Obbera.Framework.Archive.BL.Interfaces.Validators;
using Obbera.Framework.Archive.DA.Description;
using Obbera.Framework.Archive.DA.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;

namespace Obbera.Framework.Archive.BL.Description.Parameters
{
  internal class DateTimeParameterDescription :
    ParameterDescription,
    IDateTimeParameterDescription
  {

    List<IDateTimeValidator> m_validators;
    private IDateTimeParameterDescriptionData m_data;
    DateTimeDisplayMode m_eDisplayMode;


    public DateTimeParameterDescription
      (
        int iId,
        int iOrder,
        string strName,
        string strTrailingText,
        IImageDescription imageDescription,
        DateTime defaultVal,
        DateTimeDisplayMode eDisplayMode,
        IVisibilityDescription visibility,
        bool bReadOnly,
        bool bUnique,
        IChoiceGroupDescription choiceGroup
      )
      : base(imageDescription, visibility, choiceGroup)
    {
      m_validators = new List<IDateTimeValidator>();
      // The choice-group flag given to the data only records whether a group was passed;
      // visibility must not be null because its Data is read here.
      m_data = new DateTimeParameterDescriptionData(iId, iOrder, strName, strTrailingText, defaultVal, visibility.Data, bReadOnly, bUnique, choiceGroup != null);
      m_eDisplayMode = eDisplayMode;
    }


    /// <summary>
    /// Shorthand for a parameter that shows date, time and seconds, is statically visible, editable
    /// and not unique.
    /// </summary>
    public DateTimeParameterDescription
      (
        int iId,
        int iOrder,
        string strName,
        string strTrailingText,
        IImageDescription imageDescription,
        DateTime defaultVal,
        IChoiceGroupDescription choiceGroup
      )
      :this(iId, iOrder, strName, strTrailingText, imageDescription, defaultVal, DateTimeDisplayMode.DateAndTimeAndSeconds, VisibilityDescription.StaticVisible, false, false, choiceGroup)
    {
    }



    public DateTimeDisplayMode DisplayMode
    {
      get
      {
        return m_eDisplayMode;
      }
    }


    /// <summary>
    /// Returns the live list, so callers add validators through it; DateTimeParameter asks them in
    /// list order.
    /// </summary>
    public List<IDateTimeValidator> Validators
    {
      get
      {
        return m_validators;
      }
    }

    public IDateTimeParameterDescriptionData Data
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
