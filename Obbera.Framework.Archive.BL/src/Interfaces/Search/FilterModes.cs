/*
 * Two interchangeable string-matching rules, prefix and substring, each pairing a match test with
 * a fixed name string so callers can choose a search mode through IStringFilterMode.
 */
using System;

namespace Obbera.Framework.Archive.BL.Interfaces.Search
{
    public class StartsWithStringFilterMode : IStringFilterMode
    {
        public bool IsMatch(string strValue, string strSearchExpression)
        {
            // Case- and culture-sensitive comparison; a null value or expression throws.
            return strValue.StartsWith(strSearchExpression);
        }

        public string Name
        {
            get { return "FW.ARCHIVE.StringSearchMode.StartsWith"; }
        }
    }

    public class ContainsStringFilterMode : IStringFilterMode
    {
        public bool IsMatch(string strValue, string strSearchExpression)
        {
            // Unlike the prefix test, this compares ordinally; an empty expression matches every
            // value.
            return strValue.Contains(strSearchExpression);
        }

        public string Name
        {
            get { return "FW.ARCHIVE.StringSearchMode.Contains"; }
        }
    }
}
