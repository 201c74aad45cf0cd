/*
 * Wraps a string parameter's stored value together with its description, and raises a change event
 * only when an assignment really alters the value. Validation checks the description's invalid
 * characters first and consults custom validators only when that check passes, returning at most
 * one error.
 */
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.BL.Interfaces.Validators;
using Obbera.Framework.Archive.DA.Interfaces;

namespace Obbera.Framework.Archive.BL
{
	public class StringParameter : Parameter, IStringParameter
	{
		private IStringParameterDescription m_description;
		private IStringData m_data;

		public StringParameter(IStringData data, IStringParameterDescription description)
		{
			m_data = data;
			m_description = description;
		}

		public int MaxLength
		{
			get
			{
				return m_description.MaxLength;
			}
		}

		public bool IsMultiLine
		{
			get
			{
				return m_description.IsMultiLine;
			}
		}

		#region IStringParameter Members

		public string Value
		{
			get 
			{ 
				return m_data.Value; 
			}
			set
			{
				// String equality is ordinal, so a change of case alone counts as a change and
				// raises the event.
				if (m_data.Value != value)
				{
					m_data.Value = value;

					RaiseParameterChanged();
				}
			}
		}

		public override ILocalizableString GetValidationError()
		{
			ILocalizableString error = GetBuiltInError();

			if (null == error)
			{
				error = GetCustomError();
			}

			return error;
		}

		private ILocalizableString GetBuiltInError()
		{
			FrameworkString error = null;

			// A null value or null InvalidChars skips the built-in check. Any single forbidden
			// character anywhere in the value yields the error.
			if (Value != null && m_description.InvalidChars != null)
			{
				if (Value.IndexOfAny(m_description.InvalidChars) > -1)
				{
					error = new FrameworkString("FW.ARCHIVE.Error.ContainsInvalidChars");
				}                
			}

			return error;
		}

		private ILocalizableString GetCustomError()
		{
			ILocalizableString error = null;

			// After the first non-null error, GetError is not called for the remaining validators.
			foreach (IStringValidator validator in m_description.Validators)
			{
				//nur Fehler 
				if (null == error)
				{
					error = validator.GetError(this);
				}
			}

			return error;
		}
		#endregion

		public IStringParameterDescription Description
		{
			get
			{
				return m_description;
			}
		}

		#region Implementation of IParameter
		protected override IParameterDescription GetDescription()
		{
			return m_description;
		}

		protected override DA.Interfaces.IParameterData GetData()
		{
			return m_data;
		}

		#endregion
    }
}
