/*
 * Filters one date-time parameter by an optional inclusive range, held in a DateTimeFilterData
 * record. IsMatch passes only when both bound checks pass. A bound left null skips its check, so a
 * filter with no bounds accepts every value and counts as do-not-care.
 */
using System;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.BL.Interfaces.Search;
using Obbera.Framework.Archive.DA.Interfaces.Search;
using Obbera.Framework.Archive.DA.Search;
namespace Obbera.Framework.Archive.BL.Search {
	public class DateTimeFilter : ParameterFilter, IDateTimeFilter {
		private IDateTimeParameterDescription m_description;
		private IDateTimeFilterData m_data;
		public DateTimeFilter(IDateTimeParameterDescription description) {
			m_description = description;
			m_data = new DateTimeFilterData();
		}
		public IDateTimeParameterDescription Description {
			get { return m_description; }
		}
		public DateTime? LowerBound {
			get { return m_data.LowerBound; }
			set { m_data.LowerBound = value; }
		}
		public DateTime? UpperBound {
			get { return m_data.UpperBound; }
			set { m_data.UpperBound = value; }
		}
		public bool IsMatch(DateTime toCheck) {
			return IsLowerBoundMatch(toCheck) && IsUpperBoundMatch(toCheck);
		}
		private bool IsLowerBoundMatch(DateTime toCheck) {
			if (LowerBound != null) {
				// The check is inclusive, so a value equal to the lower bound matches.
				return LowerBound.Value <= toCheck;
			}
			return true;
		}
		private bool IsUpperBoundMatch(DateTime toCheck) {
			if (UpperBound != null) {
				// The check is inclusive, so a value equal to the upper bound still matches, while
				// any later value fails.
				return UpperBound.Value >= toCheck;
			}
			return true;
		}
		public bool IsDoNotCare {
			get { return (LowerBound == null && UpperBound == null); }
		}
		protected override IParameterDescription GetDescription() {
			return m_description;
		}
	}
}
