/*
 * Wraps one stored long value together with its description. Reads and writes go to the data
 * object, and a change event fires only when the stored value actually changes. Validation checks
 * the description's range first and its validators second.
 */
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Validators;

namespace Obbera.Framework.Archive.BL
{
	public class LongParameter : Parameter, ILongParameter
	{
		private ILongParameterDescription m_description;
		private ILongData m_data; 

		public LongParameter(ILongData data, ILongParameterDescription description)
		{
			m_data = data;
			m_description = description;
		}

		public long Min
		{
			get
			{
				return m_description.Min;
			}
		}

		public long Max
		{
			get
			{
				return m_description.Max;
			}
		}
		#region ILongParameter Members

		public long Value
		{
			get
			{
				return m_data.Value;
			}
			set
			{
				// Assigning the value it already holds does nothing, so no change event fires.
				if (m_data.Value != value)
				{
					m_data.Value = value;

					RaiseParameterChanged();
				}
			}
		}

		public long UserValue
		{
			get
			{
				return m_description.GetUserValue(m_data.Value);
			}
			set
			{
				// The user value is first turned into the raw stored value, and the comparison is
				// made on that raw value.
				long rawValue = m_description.GetRawValue(value);

				if (m_data.Value != rawValue)
				{
					m_data.Value = rawValue;

					RaiseParameterChanged();
				}
			}
		}

		public override ILocalizableString GetValidationError()
		{
			// A range error takes precedence over any validator error; validators run only when
			// the value is inside the range.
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

			if (Value > m_description.Max)
			{
				error = new FrameworkString("FW.ARCHIVE.Error.TooLarge");
				error.AddParameter(new ClientString(Description.Name));
				error.AddParameter(new AsIsString(m_description.Max));
			}

			// This check runs after the Max check, so if both fail, which needs Min above Max, the
			// TooSmall error is returned.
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

			// The first validator that returns an error wins; later validators are still
			// enumerated but no longer called.
			foreach (ILongValidator validator in m_description.Validators)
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

		public ILongParameterDescription Description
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
