/*
 * Filters one string parameter by comparing its value with a search expression, using one of three
 * selectable modes: equality, prefix or substring. The expression and the case flag are kept in a
 * StringFilterData object, and this class only forwards to it.
 */
using Obbera.Framework.Archive.BL.Interfaces.Search;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.DA.Interfaces.Search;
using Obbera.Framework.Archive.DA.Search;
using Obbera.Framework.Archive.DA.Interfaces;

namespace Obbera.Framework.Archive.BL.Search
{
	public class StringFilter : ParameterFilter, IStringFilter
	{
		private IStringFilterMode[] m_allSearchModes;

		private IStringParameterDescription m_description;
		private IStringFilterData m_data; 

		public StringFilter(IStringParameterDescription description, bool bCaseSensitive)
		{
			m_description = description;

			m_allSearchModes = new IStringFilterMode[3];
			m_allSearchModes[0] = new IsEqualStringFilterMode();
			m_allSearchModes[1] = new StartsWithStringFilterMode();
			m_allSearchModes[2] = new ContainsStringFilterMode();

			// Equality is the default mode. AllSearchModes hands out this same array, so
			// SearchMode can be set to one of its entries.
			SearchMode = m_allSearchModes[0];

			m_data = new StringFilterData(bCaseSensitive);
		}

		public IStringParameterDescription Description
		{
			get
			{
				return m_description;
			}
		}

		#region IStringFilter Members

		public string SearchExpression
		{
			get
			{
				return m_data.SearchExpression;
			}
			set
			{
				m_data.SearchExpression = value;
			}
		}

		public bool IsCaseSensitive
		{
			get
			{
				return m_data.IsCaseSensitive;
			}
			set
			{
				m_data.IsCaseSensitive = value;
			}
		}

		public IStringFilterMode SearchMode
		{
			get;
			set;
		}

		public IStringFilterMode[] AllSearchModes
		{
			get
			{
				return m_allSearchModes;
			}
		}

		public bool IsMatch(string strValue)
		{
			// A null or empty expression means the filter does not restrict, so any value,
			// including null, matches without consulting the mode.
			return IsDoNotCare || SearchMode.IsMatch(strValue, SearchExpression, IsCaseSensitive);
		}

		public bool IsDoNotCare
		{
			get { return (string.IsNullOrEmpty(SearchExpression)); }
		}

		#endregion
		protected override IParameterDescription GetDescription()
		{
			return m_description;
		}

	}
}
