/*
 * Filters one float parameter by an optional inclusive range, kept in raw units in a
 * FloatFilterData record. The User properties convert through the parameter description on every
 * get and set. LowerBound and UpperBound expose the raw values, and IsMatch compares against those
 * raw values.
 */
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.BL.Interfaces.Search;
using Obbera.Framework.Archive.DA.Interfaces.Search;
using Obbera.Framework.Archive.DA.Search;
namespace Obbera.Framework.Archive.BL.Search {
	public class FloatFilter : ParameterFilter, IFloatFilter {
		private IFloatParameterDescription m_description;
		private IFloatFilterData m_data;
		public FloatFilter(IFloatParameterDescription description) {
			m_description = description;
			m_data = new FloatFilterData();
		}
		public IFloatParameterDescription Description {
			get { return m_description; }
		}
		public float? LowerBoundUser {
			get { return GetUserValue(m_data.LowerBound); }
			set { m_data.LowerBound = GetRawValue(value); }
		}
		public float? UpperBoundUser {
			get { return GetUserValue(m_data.UpperBound); }
			set { m_data.UpperBound = GetRawValue(value); }
		}
		public float? UpperBound {
			get { return m_data.UpperBound; }
			set { m_data.UpperBound = value; }
		}
		public float? LowerBound {
			get { return m_data.LowerBound; }
			set { m_data.LowerBound = value; }
		}
		/// <summary>
		/// Null passes through as null, which means no bound. Only a present value is converted by
		/// the description.
		/// </summary>
		private float? GetUserValue(float? fRawValue) {
			float? result = null;
			if (fRawValue != null) {
				result = m_description.GetUserValue(fRawValue.Value);
			}
			return result;
		}
		private float? GetRawValue(float? fUserValue) {
			float? result = null;
			if (fUserValue != null) {
				result = m_description.GetRawValue(fUserValue.Value);
			}
			return result;
		}
		/// <summary>
		/// The candidate is nullable, and a lifted comparison with null yields false. So a null
		/// candidate fails whenever a bound is set and passes only when both bounds are null.
		/// </summary>
		public bool IsMatch(float? fToCheck) {
			return IsLowerBoundMatch(fToCheck) && IsUpperBoundMatch(fToCheck);
		}
		private bool IsLowerBoundMatch(float? fToCheck) {
			if (LowerBound != null) {
				return LowerBound <= fToCheck;
			}
			return true;
		}
		private bool IsUpperBoundMatch(float? fToCheck) {
			if (UpperBound != null) {
				return UpperBound >= fToCheck;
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
