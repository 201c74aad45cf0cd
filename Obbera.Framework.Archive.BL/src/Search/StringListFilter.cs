/*
 * Filters one list-valued parameter by an exact value chosen from the description's possible
 * values. A separate do-not-care flag switches the filter off.
 */
using Obbera.Framework.Archive.BL.Interfaces.Search;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.DA.Interfaces.Search;
using Obbera.Framework.Archive.DA.Search;
using Obbera.Framework.Archive.DA.Interfaces;

namespace Obbera.Framework.Archive.BL.Search
{
	public class StringListFilter : ParameterFilter, IStringListFilter
	{
		private IStringListParameterDescription m_description;
		private IStringListFilterData m_data;

		public StringListFilter(IStringListParameterDescription description)
		{
			m_description = description;
			m_data = new StringListFilterData();
		}

		public IStringListParameterDescription Description
		{
			get
			{
				return m_description;
			}
		}

		#region IStringListFilter Members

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
				return m_data.Value;
			}
			set
			{
				m_data.Value = value;
			}
		}

		public bool IsDoNotCare
		{
			get
			{
				// The flag is stored, not derived from Value, so clearing Value does not by itself
				// switch the filter off.
				return m_data.DoNotCare;
			}
			set
			{
				m_data.DoNotCare = value;
			}
		}

		public bool IsMatch(string strValue)
		{
			// Uses ordinal, case-sensitive string equality. With the flag off, a null Value
			// matches only a null input.
			return IsDoNotCare || strValue == Value;
		}

		#endregion

		protected override IParameterDescription GetDescription()
		{
			return m_description;
		}
	}
}
