/*
 * Filters one 64-bit integer parameter by an optional inclusive range, kept in raw units in a
 * LongFilterData record. The User properties convert through the parameter description's
 * GetUserValue and GetRawValue on each access. LowerBound and UpperBound expose the raw values
 * that IsMatch compares. Null bounds are skipped, and with both null the filter does not care.
 */
using System;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.BL.Interfaces.Search;
using Obbera.Framework.Archive.DA.Interfaces.Search;
using Obbera.Framework.Archive.DA.Search;
namespace Obbera.Framework.Archive.BL.Search {
	public class LongFilter : ParameterFilter, ILongFilter {
		private ILongParameterDescription m_description;
		private ILongFilterData m_data;
		public LongFilter(ILongParameterDescription description) {
			m_description = description;
			m_data = new LongFilterData();
		}
		public ILongParameterDescription Description {
			get { return m_description; }
		}
		public Int64? LowerBoundUser {
			get { return GetUserValue(m_data.LowerBound); }
			set { m_data.LowerBound = GetRawValue(value); }
		}
		public Int64? UpperBoundUser {
			get { return GetUserValue(m_data.UpperBound); }
			set { m_data.UpperBound = GetRawValue(value); }
		}
		public Int64? LowerBound {
			get { return m_data.LowerBound; }
			set { m_data.LowerBound = value; }
		}
		public Int64? UpperBound {
			get { return m_data.UpperBound; }
			set { m_data.UpperBound = value; }
		}
		/// <summary>
		/// A null raw bound maps to a null user bound. Only present values go through the
		/// description.
		/// </summary>
		private Int64? GetUserValue(Int64? iRawValue) {
			Int64? iResult = null;
			if (iRawValue != null) {
				iResult = m_description.GetUserValue(iRawValue.Value);
			}
			return iResult;
		}
		private Int64? GetRawValue(Int64? iUserValue) {
			Int64? iResult = null;
			if (iUserValue != null) {
				iResult = m_description.GetRawValue(iUserValue.Value);
			}
			return iResult;
		}
		/// <summary>
		/// The candidate must be in raw units. Example: with raw bounds 10 and 20, the values 10
		/// and 20 both match and 21 fails.
		/// </summary>
		public bool IsMatch(Int64 iToCheck) {
			return IsLowerBoundMatch(iToCheck) && IsUpperBoundMatch(iToCheck);
		}
		private bool IsLowerBoundMatch(Int64 iToCheck) {
			if (LowerBound != null) {
				return LowerBound.Value <= iToCheck;
			}
			return true;
		}
		private bool IsUpperBoundMatch(Int64 iToCheck) {
			if (UpperBound != null) {
				return UpperBound.Value >= iToCheck;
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
