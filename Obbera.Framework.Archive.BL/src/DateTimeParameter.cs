/*
 * Wraps a date-time data object and its description as an archive parameter. Reads and writes of
 * Value go straight to the data object, and validation asks the description's date-time
 * validators. The base Parameter class reaches both objects through the GetDescription and GetData
 * overrides.
 */
using System;

using Obbera.Framework.Archive.BL.Interfaces.Validators;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces;



namespace Obbera.Framework.Archive.BL
{
  public class DateTimeParameter : 
    Parameter,
    IDateTimeParameter
  {

    private IDateTimeParameterDescription m_description;
    private IDateTimeData m_data;



    /// <summary>
    /// ctor
    /// </summary>
    public DateTimeParameter(IDateTimeData data, IDateTimeParameterDescription description)
    {

      m_data = data;
      m_description = description;
    }



    #region IDateTimeParameter


    /// <summary>
    /// See <see cref="IDateTimeParameter.Value"/>
    /// </summary>
    public DateTime Value
    {
      get
      {
        return m_data.Value;
      }
      set
      {
        // DateTime equality compares ticks only, so writing an equal value leaves the data
        // untouched and raises no change notification; setting the same value twice raises it
        // once.
        if (m_data.Value != value)
        {
          m_data.Value = value;

          this.RaiseParameterChanged();
        }
      }
    }

    /// <summary>
    /// // see <see cref="Parameter.GetValidationError"/>
    /// </summary>
    public override ILocalizableString GetValidationError()
    {
      // Built-in checks run first, and custom validators are asked only when those report nothing;
      // null means the value passed.
      ILocalizableString strErroc = GetBuiltInError();
      if (strErroc == null)
        strErroc = GetCustomError();

      return strErroc;
    }


    /// <summary>
    /// Holds no date-time checks of its own and returns null, so the result of GetValidationError
    /// comes from GetCustomError.
    /// </summary>
    ILocalizableString GetBuiltInError()
    {
      ILocalizableString strError = null;

      return strError;
    }


    ILocalizableString GetCustomError()
    {
      ILocalizableString strError = null;

      // The first validator that returns a non-null error wins; the loop still runs over the later
      // validators but no longer calls them.
      foreach (IDateTimeValidator validator in m_description.Validators)
      {
        if (strError == null)
          strError = validator.GetError(this);
      }

      return strError;
    }


    public IDateTimeParameterDescription Description
    {
      get
      {
        return m_description;
      }
    }


    public DateTimeDisplayMode DisplayMode
    {
      get
      {
        return m_description.DisplayMode;
      }
    }


    protected override Interfaces.Description.Parameters.IParameterDescription GetDescription()
    {
      //we can't set the m_description variable, as it is typed differently, so we simply cast it
      return (Interfaces.Description.Parameters.IParameterDescription)m_description;
    }

    protected override DA.Interfaces.IParameterData GetData()
    {
      return m_data;
    }
    #endregion
  }
}
