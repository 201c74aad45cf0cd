/*
 * Filters node names by a search expression under one of three string modes: equality, prefix or
 * substring. Equality is chosen at construction. The expression and case flag live in a
 * StringFilterData record. A null or empty expression makes every name match.
 */
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Search;
using Obbera.Framework.Archive.DA.Interfaces.Search;
using Obbera.Framework.Archive.DA.Search;
namespace Obbera.Framework.Archive.BL.Search {
	public class NodeNameFilter : INodeNameFilter {
		private IStringFilterMode[] m_allSearchModes;
		private IStringFilterData m_data;
		public NodeNameFilter(bool bCaseSensitive) {
			// The mode array is built once, so AllSearchModes always returns these same instances.
			m_allSearchModes = new IStringFilterMode[] {
				new IsEqualStringFilterMode(),
				new StartsWithStringFilterMode(),
				new ContainsStringFilterMode()
			};
			SearchMode = m_allSearchModes[0];
			m_data = new StringFilterData(bCaseSensitive);
		}
		public string SearchExpression {
			get { return m_data.SearchExpression; }
			set { m_data.SearchExpression = value; }
		}
		public bool IsCaseSensitive {
			get { return m_data.IsCaseSensitive; }
			set { m_data.IsCaseSensitive = value; }
		}
		public IStringFilterMode SearchMode { get; set; }
		public IStringFilterMode[] AllSearchModes {
			get { return m_allSearchModes; }
		}
		public bool IsMatch(string strValue) {
			// The do-not-care check comes first, so a null or empty expression never reaches the
			// mode's string calls.
			return IsDoNotCare || SearchMode.IsMatch(strValue, SearchExpression, IsCaseSensitive);
		}
		public bool IsDoNotCare {
			get { return string.IsNullOrEmpty(SearchExpression); }
		}
	}
}
