/*
 * Wraps a stored nullable integer with its description's bounds, user-value conversion and
 * validators. Value works on the raw stored number, and UserValue converts through the description
 * in both directions. Each setter writes and raises a change only when the raw value differs.
 * Bound checks run first, and validators run only if no bound fails.
 */
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.DA.Interfaces;

namespace Obbera.Framework.Archive.BL
{
	public class IntParameter : Parameter, IIntParameter
	{
		private IIntParameterDescription m_description;
		private IIntData m_data;

		public IntParameter(IIntData data, IIntParameterDescription description)
		{
			m_data = data;
			m_description = description;
		}

		#region IIntParameter implementation

		public int Min => m_description.Min;

		public int Max => m_description.Max;

		public int? Value
		{
			get => m_data.Value;
			set
			{
				if (m_data.Value != value)
				{
					m_data.Value = value;
					RaiseParameterChanged();
				}
			}
		}

		public int? UserValue
		{
			get => m_description.GetUserValue(m_data.Value);
			set
			{
				// The user value is mapped to raw form first, so the change test compares what
				// would actually be stored.
				var rawValue = m_description.GetRawValue(value);
				if (m_data.Value != rawValue)
				{
					m_data.Value = rawValue;
					RaiseParameterChanged();
				}
			}
		}

		public override ILocalizableString GetValidationError()
		{
			var error = GetBuiltInError();
			error ??= GetCustomError();
			return error;
		}

		private ILocalizableString? GetBuiltInError()
		{
			FrameworkString? error = null;
			// A null Value passes both lifted comparisons. With Min 10, Max 5 and Value 7,
			// TooLarge is set first and then replaced by TooSmall.
			if (Value > m_description.Max)
			{
				error = new FrameworkString("FW.ARCHIVE.Error.TooLarge");
				error.AddParameter(new ClientString(m_description.Name));
				error.AddParameter(new AsIsString(m_description.Max));
			}
			if (Value < m_description.Min)
			{
				error = new FrameworkString("FW.ARCHIVE.Error.TooSmall");
				error.AddParameter(new ClientString(m_description.Name));
				error.AddParameter(new AsIsString(m_description.Min));
			}
			return error;
		}

		private ILocalizableString? GetCustomError()
		{
			ILocalizableString? error = null;
			foreach (var validator in m_description.Validators)
			{
				// After the first non-null error, ??= skips the remaining validators, so the
				// earliest validator that reports an error wins.
				error ??= validator.GetError(this);
			}
			return error;
		}

		#endregion

		#region Parameter overrides

		public IIntParameterDescription Description
		{
			get
			{
				return m_description;
			}
		}

		protected override IParameterDescription GetDescription()
		{
			return m_description;
		}

		protected override IParameterData GetData()
		{
			return m_data;
		}
		#endregion

	}
}
