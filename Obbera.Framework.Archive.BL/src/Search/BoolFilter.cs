/*
 * Filters one boolean parameter. The wanted value is kept in a BoolFilterData record, and a null
 * value means the filter does not care. IsMatch accepts a candidate when the filter does not care
 * or when the candidate equals the stored value.
 */
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.BL.Interfaces.Search;
using Obbera.Framework.Archive.DA.Interfaces.Search;
using Obbera.Framework.Archive.DA.Search;
namespace Obbera.Framework.Archive.BL.Search {
	public class BoolFilter : ParameterFilter, IBoolFilter {
		private IBoolParameterDescription m_description;
		private IBoolFilterData m_data;
		public BoolFilter(IBoolParameterDescription description) {
			m_description = description;
			m_data = new BoolFilterData();
		}
		public bool? Value {
			get { return m_data.Value; }
			set { m_data.Value = value; }
		}
		public IBoolParameterDescription Description {
			get { return m_description; }
		}
		public bool IsMatch(bool bToCheck) {
			// Example: with Value null, both true and false match; with Value false, only false
			// matches.
			return (IsDoNotCare || Value == bToCheck);
		}
		public bool IsDoNotCare {
			get { return (Value == null); }
		}
		protected override IParameterDescription GetDescription() {
			return m_description;
		}
	}
}
