/*
 * Gives the string modes one shared case step. When matching ignores case, both strings are
 * upper-cased with the current thread's UI culture before comparison, and case-sensitive matching
 * leaves them unchanged.
 */
using System;
using System.Globalization;
using System.Threading;
namespace Obbera.Framework.Archive.BL.Search {
	public abstract class StringFilterMode {
		protected void AdjustCase(ref string strValue, ref string strSearchExpression, bool bCaseSensitive) {
			if (!bCaseSensitive) {
				CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
				strValue = strValue.ToUpper(culture);
				strSearchExpression = strSearchExpression.ToUpper(culture);
			}
		}
	}
}
