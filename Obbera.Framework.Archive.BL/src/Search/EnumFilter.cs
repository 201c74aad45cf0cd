/*
 * Filters one enumerated parameter by a single chosen string, stored in an EnumFilterData record
 * next to a separate do-not-care flag. The range filters derive do-not-care from null bounds, but
 * here the flag is set directly, so a value can be kept while it is ignored.
 */
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.BL.Interfaces.Search;
using Obbera.Framework.Archive.DA.Interfaces.Search;
using Obbera.Framework.Archive.DA.Search;
namespace Obbera.Framework.Archive.BL.Search {
	public class EnumFilter : ParameterFilter, IEnumFilter {
		private IEnumParameterDescription m_description;
		private IEnumFilterData m_data;
		public EnumFilter(IEnumParameterDescription description) {
			m_description = description;
			m_data = new EnumFilterData();
		}
		public IEnumParameterDescription Description {
			get { return m_description; }
		}
		public string[] PossibleValues {
			get { return m_description.PossibleValues; }
		}
		public string Value {
			get { return m_data.Value; }
			set { m_data.Value = value; }
		}
		public bool IsDoNotCare {
			get { return m_data.DoNotCare; }
			set { m_data.DoNotCare = value; }
		}
		public bool IsMatch(string strValue) {
			// This uses ordinal string equality. If the flag is off and Value is null, only a null
			// input matches.
			return IsDoNotCare || strValue == Value;
		}
		protected override IParameterDescription GetDescription() {
			return m_description;
		}
	}
}
