/*
 * Exposes a parameter whose value is one of the description's possible strings, stored as an index
 * in the data object. Reads map the index to its string, and writes search the list and store the
 * matching index. Validation runs only the description's validators.
 */
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.BL.Interfaces.Validators;
using Obbera.Framework.Archive.DA.Interfaces;

namespace Obbera.Framework.Archive.BL
{
	public class StringListParameter : Parameter, IStringListParameter
	{
		private IStringListParameterDescription m_description;
		private IStringListData m_data;

		public StringListParameter(IStringListData data, IStringListParameterDescription description)
		{
			m_data = data;
			m_description = description;
		}

		#region IStringListParameter Members

		public string[] PossibleValues
		{
			get
			{
				return m_description.PossibleValues;
			}
		}

		public string Value
		{
			get
			{
				// The stored index must lie within PossibleValues, otherwise the array access
				// throws.
				return m_description.PossibleValues[m_data.ValueIndex];
			}
			set
			{
				// A value absent from the list leaves the index unchanged and raises no change
				// event, and so does assigning the current value.
				for (int i = 0; i < m_description.PossibleValues.Length; i++)
				{
					if (m_description.PossibleValues[i] == value
						&& m_data.ValueIndex != i)
					{
						m_data.ValueIndex = i;

						RaiseParameterChanged();
					}
				}				
			}
		}

		public override ILocalizableString GetValidationError()
		{
			return GetCustomError();
		}

		private ILocalizableString GetCustomError()
		{
			ILocalizableString error = null;

			// Once a validator returns an error, the later ones are no longer called, so the first
			// error wins.
			foreach (IStringListValidator validator in m_description.Validators)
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

		public IStringListParameterDescription Description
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
