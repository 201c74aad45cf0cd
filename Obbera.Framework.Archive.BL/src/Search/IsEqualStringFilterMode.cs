/*
 * Matches only when the whole value equals the search expression, using ordinal comparison. When
 * case is ignored, AdjustCase first upper-cases both strings.
 */
using Obbera.Framework.Archive.BL.Interfaces.Search;
namespace Obbera.Framework.Archive.BL.Search {
	public class IsEqualStringFilterMode : StringFilterMode, IStringFilterMode {
		public bool IsMatch(string strValue, string strSearchExpression, bool bCaseSensitive) {
			AdjustCase(ref strValue, ref strSearchExpression, bCaseSensitive);
			return strValue == strSearchExpression;
		}
		public string Name {
			get { return "FW.ARCHIVE.StringSearchMode.IsEqual"; }
		}
	}
}
