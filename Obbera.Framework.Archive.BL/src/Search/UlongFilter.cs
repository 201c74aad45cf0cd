/*
 * Filters an unsigned parameter by an inclusive range whose bounds are stored raw in a
 * UlongFilterData object. The User properties convert between raw and user units through the
 * parameter description. IsMatch compares against the raw bounds, so callers must pass raw values.
 */
using Obbera.Framework.Archive.BL.Interfaces.Search;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.DA.Interfaces.Search;
using Obbera.Framework.Archive.DA.Search;
using Obbera.Framework.Archive.DA.Interfaces;

namespace Obbera.Framework.Archive.BL.Search
{
	public class UlongFilter : ParameterFilter, IUlongFilter
	{
		private IUlongParameterDescription m_description;
		private IUlongFilterData m_data;

		public UlongFilter(IUlongParameterDescription description)
		{
			m_description = description;
			m_data = new UlongFilterData();

		}

		public IUlongParameterDescription Description
		{
			get
			{
				return m_description;
			}
		}

		#region IUlongFilter Members

		public ulong? LowerBoundUser
		{
			// A null bound stays null in both directions and is never passed to the description.
			get {  return GetUserValue(m_data.LowerBound); }
			set {  m_data.LowerBound = GetRawValue(value);	}  
		}

		public ulong? UpperBoundUser
		{
			get { return GetUserValue(m_data.UpperBound); }
			set { m_data.UpperBound = GetRawValue(value); }
		}

		public ulong? LowerBound
		{
			get
			{
				return m_data.LowerBound;
			}
			set
			{
				m_data.LowerBound = value;
			}
		}

		public ulong? UpperBound
		{
			get
			{
				return m_data.UpperBound;
			}
			set
			{
				m_data.UpperBound = value;
			}
		}

		/// <summary>
		/// Conversion of a non-null value is left to m_description, whose GetUserValue and
		/// GetRawValue define the scale.
		/// </summary>
		private ulong? GetUserValue(ulong? iRawValue)
		{
			ulong? iUserValue = null;
			if (iRawValue != null)
			{
				iUserValue = m_description.GetUserValue(iRawValue.Value);
			}
			return iUserValue;
		}

		private ulong? GetRawValue(ulong? iUserValue)
		{
			ulong? iRawValue = null;
			if (iUserValue != null)
			{
				iRawValue = m_description.GetRawValue(iUserValue.Value);
			}
			return iRawValue;
		}

		public bool IsMatch(ulong iToCheck)
		{
			// Both bounds are inclusive and a null bound is open. With bounds 10 and 20, both 10
			// and 20 match, while 21 fails.
			return IsLowerBoundMatch(iToCheck) && IsUpperBoundMatch(iToCheck);
		}

		private bool IsLowerBoundMatch(ulong iToCheck)
		{
			if (null != LowerBound)
			{
				return LowerBound.Value <= iToCheck;
			}

			return true;
		}

		private bool IsUpperBoundMatch(ulong iToCheck)
		{
			if (null != UpperBound)
			{
				return UpperBound.Value >= iToCheck;
			}

			return true;
		 }

		public bool IsDoNotCare
		{
			// With both bounds null, IsMatch accepts every value.
			get { return LowerBound == null && UpperBound == null; }
		}

		#endregion
		protected override IParameterDescription GetDescription()
		{
			return m_description;
		}
	}
}
