/*
 * Filters one 32-bit integer parameter by an optional inclusive range, kept in raw units in an
 * IntFilterData record. LowerBoundUser and UpperBoundUser convert between user and raw units
 * through the parameter description. LowerBound and UpperBound read and write the raw values
 * directly, and IsMatch compares against those. A null bound disables its side of the check.
 */
using System;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.BL.Interfaces.Search;
using Obbera.Framework.Archive.DA.Interfaces.Search;
using Obbera.Framework.Archive.DA.Search;
namespace Obbera.Framework.Archive.BL.Search {
	public class IntFilter : ParameterFilter, IIntFilter {
		private IIntParameterDescription m_description;
		private IIntFilterData m_data;
		public IntFilter(IIntParameterDescription description) {
			m_description = description;
			m_data = new IntFilterData();
		}
		public IIntParameterDescription Description
		{
			get { return m_description; }
		}
		public Int32? LowerBoundUser
		{
			get { return GetUserValue( m_data.LowerBound ); }
			set { m_data.LowerBound = GetRawValue( value ); }
		}
		public Int32? UpperBoundUser
		{
			get { return GetUserValue( m_data.UpperBound ); }
			set { m_data.UpperBound = GetRawValue( value ); }
		}
		public Int32? LowerBound
		{
			get { return m_data.LowerBound; }
			set { m_data.LowerBound = value; }
		}
		public Int32? UpperBound
		{
			get { return m_data.UpperBound; }
			set { m_data.UpperBound = value; }
		}
		/// <summary>
		/// Null stays null, which means no bound. Only a present raw value is handed to the
		/// description for conversion.
		/// </summary>
		private Int32? GetUserValue( Int32? iRawValue )
		{
			Int32? result = null;
			if ( iRawValue != null )
			{
				result = m_description.GetUserValue( iRawValue.Value );
			}
			return result;
		}
		private Int32? GetRawValue( Int32? iUserValue )
		{
			Int32? result = null;
			if ( iUserValue != null )
			{
				result = m_description.GetRawValue( iUserValue.Value );
			}
			return result;
		}
		/// <summary>
		/// Example: with LowerBound 5 and UpperBound null, 5 and 100 pass and 4 fails. The
		/// candidate must be in raw units, because the stored bounds are raw.
		/// </summary>
		public bool IsMatch(Int32 iToCheck)
		{
			return IsLowerBoundMatch(iToCheck) && IsUpperBoundMatch(iToCheck);
		}
		private bool IsLowerBoundMatch(Int32 iToCheck)
		{
			if (LowerBound != null)
			{
				return LowerBound.Value <= iToCheck;
			}
			return true;
		}
		private bool IsUpperBoundMatch(Int32 iToCheck)
		{
			if (UpperBound != null)
			{
				return UpperBound.Value >= iToCheck;
			}
			return true;
		}
		public bool IsDoNotCare
		{
			get { return (LowerBound == null && UpperBound == null); }
		}
		protected override IParameterDescription GetDescription()
		{
			return m_description;
		}
	}
}
