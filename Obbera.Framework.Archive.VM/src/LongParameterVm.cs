/*
 * Edits a long-valued archive parameter through text, keeping the user's raw text apart from the
 * business value. Text that parses as a whole number is written to the business parameter. Any
 * other text is kept for display and reported through the data type error. When the business
 * parameter changes, its value is formatted again with the current UI culture, and the value and
 * tree-validity bindings are notified.
 */
using System.Threading;
using Obbera.Framework.Archive.BL;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.VM.Interfaces;

namespace Obbera.Framework.Archive.VM
{
	/// <summary>
	/// Represents an Archive-long-parameter.
	/// </summary>
	public class LongParameterVm : ParameterVm, ILongParameterVm
	{
		#region Fields

		/// <summary>
		/// This is the same object that is passed to the base constructor, kept under its
		/// long-typed interface so UserValue can be read and written as a long.
		/// </summary>
		private ILongParameter m_businessParameter;

		/// <summary>
		/// The value as shown on GUI
		/// </summary>
		private string m_strValue;

		#endregion

		/// <summary>
		/// Creates a new instance
		/// </summary>
		/// <param name="businessParameter"></param>
		/// <param name="localizationDispatcher"></param>
		/// <param name="resourcesResolver"></param>
		public LongParameterVm(ILongParameter businessParameter,
									   ILocalizationDispatcher localizationDispatcher,
									   IResourceResolver resourcesResolver)
			: base(businessParameter, localizationDispatcher, resourcesResolver)
		{
			m_businessParameter = businessParameter;
			m_strValue = businessParameter.UserValue.ToString( Thread.CurrentThread.CurrentUICulture );
            // Subscribing here keeps the shown text in step with changes made on the business
            // side.
            businessParameter.ValueChanged += BusinessParameter_Changed;
		}

		#region EventHandler

		/// <summary>
		/// This method is triggered if the businees parameter has been changed
		/// </summary>
		/// <param name="parameter"></param>
		void BusinessParameter_Changed(IParameter parameter)
		{
			// The text is rebuilt from the business value, so any invalid text the user had typed
			// is replaced by the current number.
			m_strValue = m_businessParameter.UserValue.ToString( Thread.CurrentThread.CurrentUICulture );
			RaisePropertyChanged(VALUE_PROPERTY_NAME);
			RaisePropertyChanged( IS_TREE_VALID_PROPERTY_NAME );
		}

		#endregion
		
		#region ILongParameterVm Members

		/// <summary>
		/// The value of that parameter as string
		/// </summary>
		public string Value
		{
			get
			{
				return m_strValue;
			}
			
			set
			{
				m_strValue = value;

				// Invalid text such as "12a" or an empty string is kept in the text field but
				// never reaches the business parameter, so the business value stays at its last
				// valid number.
				if (!HasDataTypeError(value))
				{
					m_businessParameter.UserValue = ParseLongValue(value);
				}

				// This is raised on every set, valid or not, so validity bindings re-read the data
				// type error for the new text.
				RaisePropertyChanged(IS_TREE_VALID_PROPERTY_NAME);
			}
		}
				
		#region IParameterVm Members

		/// <summary>
		/// Returns any data type errors that belong to this node.
		/// </summary>
		/// <returns></returns>
		public override ILocalizableString GetDataTypeError()
		{
			return GetDataTypeError(m_strValue);
		}

		/// <summary>
		/// Check whethter there is a data type error
		/// </summary>
		/// <param name="strValue"></param>
		/// <returns></returns>
		private bool HasDataTypeError(string strValue)
		{
			return GetDataTypeError(strValue) != null;
		}

		/// <summary>
		/// Returns any data type errors that belong to this string value.
		/// </summary>
		/// <returns></returns>
		private ILocalizableString GetDataTypeError(string strValue)
		{
			FrameworkString strError = null;
			long longValue = long.MinValue;

			ClientString strName = new ClientString( m_businessParameter.Name );
			// Null or empty text gives ParameterMissing. Text that long.TryParse rejects, such as
			// "1.5" or "9223372036854775808" (beyond the long range), gives NoWholeNumber. Both
			// errors carry the parameter name, and a null result means no error.
			if (string.IsNullOrEmpty(strValue))
			{
                strError = new FrameworkString("FW.ARCHIVE.Error.ParameterMissing");
				strError.AddParameter(strName);
			}
			else if (!long.TryParse(strValue, out longValue))
			{
                strError = new FrameworkString("FW.ARCHIVE.Error.NoWholeNumber");
				strError.AddParameter(strName);
			}

			return strError;
		}

		#endregion

		/// <summary>
		/// Parses a string to an long value
		/// </summary>
		/// <param name="strValue"></param>
		/// <returns></returns>
		private long ParseLongValue(string strValue)
		{
			long lValue = long.MinValue;
			// This is only reached after the text passed validation, so the parse succeeds here.
			long.TryParse(strValue, out lValue);
			return lValue;
		}

		#endregion
	}
}
