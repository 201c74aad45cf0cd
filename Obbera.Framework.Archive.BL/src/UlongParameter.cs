/*
 * Wraps an unsigned parameter whose data holds a raw value, with UserValue converting through the
 * description in both directions. Both setters raise a change event only when the stored raw value
 * differs. Validation first checks the raw value against the description's Min and Max, and asks
 * custom validators only after that, so at most one error is returned.
 */
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Validators;

namespace Obbera.Framework.Archive.BL
{
	public class UlongParameter : Parameter, IUlongParameter
	{
		private IUlongParameterDescription m_description;
		private IUlongData m_data; 

		public UlongParameter(IUlongData data, IUlongParameterDescription description)
		{
			m_data = data;
			m_description = description;
		}

		public ulong Min
		{
			get
			{
				return m_description.Min;
			}
		}

		public ulong Max
		{
			get
			{
				return m_description.Max;
			}
		}
		#region IUlongParameter Members

		public ulong Value
		{
			get
			{
				return m_data.Value;
			}
			set
			{
				if (m_data.Value != value)
				{
					m_data.Value = value;

					RaiseParameterChanged();
				}
			}
		}

		public ulong UserValue
		{
			get
			{
				return m_description.GetUserValue(m_data.Value);
			}
			set
			{
				// The comparison uses the converted raw value, so two user values that map to the
				// same raw value raise no event.
				ulong rawValue = m_description.GetRawValue(value);

				if (m_data.Value != rawValue)
				{
					m_data.Value = rawValue;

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

			// Bounds are inclusive and compared against the raw Value, not UserValue. The error
			// carries the parameter name and the bound that was violated.
			if (Value > m_description.Max)
			{
				error = new FrameworkString("FW.ARCHIVE.Error.TooLarge");
				error.AddParameter(new ClientString(Description.Name));
				error.AddParameter(new AsIsString(m_description.Max));
			}

			// This check runs second, so if both conditions held, its TooSmall error would replace
			// TooLarge.
			if (Value < m_description.Min)
			{
				error = new FrameworkString("FW.ARCHIVE.Error.TooSmall");
				error.AddParameter(new ClientString(Description.Name));
				error.AddParameter(new AsIsString(m_description.Min));
			}

			return error;
		}

		private ILocalizableString GetCustomError()
		{
			ILocalizableString error = null;

			// Only the first validator error is kept, and later validators are skipped.
			foreach (IUlongValidator validator in m_description.Validators)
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

		public IUlongParameterDescription Description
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
