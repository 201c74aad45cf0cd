/*
 * Holds the search conditions for one parameter group. The constructor creates one filter for
 * every parameter listed in the group description, sorts them into nine dictionaries by value type
 * and keys them by parameter description. No member adds or removes entries afterwards, so the key
 * sets are fixed once construction ends. During a search, the group-matching code of
 * ExtendedSearchQuery fetches a filter for each parameter of a group instance through the
 * GetFilter overloads, so every parameter in an instance must have its description in this group
 * description. ContainsFilter lets a caller test for a key first, and IsDoNotCare reports whether
 * the whole group sets no condition.
 */
using System.Collections.Generic;
using System.Linq;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.BL.Interfaces.Search;

namespace Obbera.Framework.Archive.BL.Search
{
	public class ParameterGroupFilter : IParameterGroupFilter
	{
		#region Fields

		/// <summary>
		/// Source of Order and DescriptionName; the constructor reads its parameter lists only
		/// once.
		/// </summary>
		IParameterGroupDescription m_description;

		/// <summary>
		/// One dictionary per value type, so each GetFilter and ContainsFilter overload is chosen
		/// by the static type of the description and searches only that type's dictionary.
		/// </summary>
		Dictionary<IBoolParameterDescription, IBoolFilter> m_boolParameters;
		Dictionary<IDateTimeParameterDescription, IDateTimeFilter> m_dateTimeParameters;
		Dictionary<IEnumParameterDescription, IEnumFilter> m_enumParameters;
		Dictionary<IFloatParameterDescription, IFloatFilter> m_floatParameters;
		Dictionary<IIntParameterDescription, IIntFilter> m_intParameters;
		Dictionary<ILongParameterDescription, ILongFilter> m_longParameters;
		Dictionary<IStringParameterDescription, IStringFilter> m_stringParameters;
		Dictionary<IStringListParameterDescription, IStringListFilter> m_stringListParameters;
		Dictionary<IUlongParameterDescription, IUlongFilter> m_ulongParameters;
		#endregion

		/// <summary>
		/// bCaseSensitive is passed only to the string filters; the other eight filter kinds are
		/// built from the description alone.
		/// </summary>
		public ParameterGroupFilter(IParameterGroupDescription description, bool bCaseSensitive)
		{
			m_description = description;

			//initialize dictionaries

			m_boolParameters = new Dictionary< IBoolParameterDescription, IBoolFilter>();
			// Add is used rather than the indexer, so a description listed twice in the group
			// throws ArgumentException instead of silently keeping one filter.
			foreach (IBoolParameterDescription parameter in description.BoolParameters)
			{
				m_boolParameters.Add(parameter, new BoolFilter(parameter));
			}

			m_dateTimeParameters = new Dictionary< IDateTimeParameterDescription, IDateTimeFilter>();
			foreach (IDateTimeParameterDescription parameter in description.DateTimeParameters)
			{
				m_dateTimeParameters.Add(parameter, new DateTimeFilter(parameter));
			}

			m_enumParameters = new Dictionary<IEnumParameterDescription, IEnumFilter>();
			foreach (IEnumParameterDescription parameter in description.EnumParameters)
			{
				m_enumParameters.Add(parameter, new EnumFilter(parameter));
			}

			m_floatParameters = new Dictionary<IFloatParameterDescription, IFloatFilter>();
			foreach (IFloatParameterDescription parameter in description.FloatParameters)
			{
				m_floatParameters.Add(parameter, new FloatFilter(parameter));
			}

			m_intParameters = new Dictionary<IIntParameterDescription, IIntFilter>();
			foreach (IIntParameterDescription parameter in description.IntParameters)
			{
				m_intParameters.Add(parameter, new IntFilter(parameter));
			}

			m_longParameters = new Dictionary<ILongParameterDescription, ILongFilter>();
			foreach (ILongParameterDescription parameter in description.LongParameters)
			{
				m_longParameters.Add(parameter, new LongFilter(parameter));
			}

			m_stringParameters = new Dictionary<IStringParameterDescription, IStringFilter>();
			foreach (IStringParameterDescription parameter in description.StringParameters)
			{
				m_stringParameters.Add(parameter, new StringFilter(parameter, bCaseSensitive));
			}

			m_stringListParameters = new Dictionary<IStringListParameterDescription, IStringListFilter>();
			foreach (IStringListParameterDescription parameter in description.StringListParameters)
			{
				m_stringListParameters.Add(parameter, new StringListFilter(parameter));
			}

			m_ulongParameters = new Dictionary<IUlongParameterDescription, IUlongFilter>();
			foreach (IUlongParameterDescription parameter in description.UlongParameters)
			{
				m_ulongParameters.Add(parameter, new UlongFilter(parameter));
			}

		}

		/// <summary>
		/// Delegates to the group description; the filter keeps no order of its own.
		/// </summary>
		public int Order
		{
			get 
			{ 
				return m_description.Order; 
			}
		}

        public string DescriptionName
        {
            get
            {
                return m_description.Name;
            }
        }

        /// <summary>
        /// True only when every filter in all nine dictionaries is do-not-care. All returns true on
        /// an empty collection, so a group with no parameters at all also yields true. For example,
        /// with ten int filters where one has a condition, the int check is false and the whole
        /// result is false.
        /// </summary>
        public bool IsDoNotCare
		{
			get
			{
				if (m_boolParameters.Values.All(param => param.IsDoNotCare) &&
						m_dateTimeParameters.Values.All(param => param.IsDoNotCare) &&
						m_enumParameters.Values.All(param => param.IsDoNotCare) &&
						m_floatParameters.Values.All(param => param.IsDoNotCare) &&
						m_intParameters.Values.All(param => param.IsDoNotCare) &&
						m_longParameters.Values.All(param => param.IsDoNotCare) &&
						m_stringParameters.Values.All(param => param.IsDoNotCare) &&
						m_stringListParameters.Values.All(param => param.IsDoNotCare) &&
						m_ulongParameters.Values.All(param => param.IsDoNotCare))
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Returns the dictionary's live value collection, not a copy; Dictionary enumeration order
		/// is unspecified, so callers should not rely on it following the description's parameter
		/// order.
		/// </summary>
		public IEnumerable<IBoolFilter> BoolParameters
		{
			get { return m_boolParameters.Values; }
		}

		public IEnumerable<IDateTimeFilter> DateTimeParameters
		{
			get { return m_dateTimeParameters.Values; }
		}

		public IEnumerable<IEnumFilter> EnumParameters
		{
			get { return m_enumParameters.Values; }
		}

		public IEnumerable<IFloatFilter> FloatParameters
		{
			get { return m_floatParameters.Values; }
		}

		public IEnumerable<IIntFilter> IntParameters
		{
			get { return m_intParameters.Values; }
		}

		public IEnumerable<ILongFilter> LongParameters
		{
			get { return m_longParameters.Values; }
		}

		public IEnumerable<IStringFilter> StringParameters
		{
			get { return m_stringParameters.Values; }
		}

		public IEnumerable<IStringListFilter> StringListParameters
		{
			get { return m_stringListParameters.Values; }
		}

		public IEnumerable<IUlongFilter> UlongParameters
		{
			get { return m_ulongParameters.Values; }
		}

		/// <summary>
		/// Lets a caller check membership before GetFilter, which throws on a missing key; only the
		/// dictionary for this value type is searched.
		/// </summary>
		public bool ContainsFilter(IBoolParameterDescription description)
		{
			return m_boolParameters.ContainsKey(description);
		}

		public bool ContainsFilter(IDateTimeParameterDescription description)
		{
			return m_dateTimeParameters.ContainsKey(description);
		}

		public bool ContainsFilter(IEnumParameterDescription description)
		{
			return m_enumParameters.ContainsKey(description);
		}

		public bool ContainsFilter(IFloatParameterDescription description)
		{
			return m_floatParameters.ContainsKey(description);
		}

		public bool ContainsFilter(IIntParameterDescription description)
		{
			return m_intParameters.ContainsKey(description);
		}

		public bool ContainsFilter(ILongParameterDescription description)
		{
			return m_longParameters.ContainsKey(description);
		}

		public bool ContainsFilter(IStringParameterDescription description)
		{
			return m_stringParameters.ContainsKey(description);
		}

		public bool ContainsFilter(IStringListParameterDescription description)
		{
			return m_stringListParameters.ContainsKey(description);
		}

		public bool ContainsFilter(IUlongParameterDescription description)
		{
			return m_ulongParameters.ContainsKey(description);
		}

		/// <summary>
		/// Throws KeyNotFoundException when the description is not part of the group description
		/// given to the constructor. The matching loops in ExtendedSearchQuery call these overloads
		/// without ContainsFilter, so each group instance and its filter must come from the same
		/// description.
		/// </summary>
		public IBoolFilter GetFilter(IBoolParameterDescription description)
		{
			return m_boolParameters[description];
		}

		public IDateTimeFilter GetFilter(IDateTimeParameterDescription description)
		{
			return m_dateTimeParameters[description];
		}

		public IEnumFilter GetFilter(IEnumParameterDescription description)
		{
			return m_enumParameters[description];
		}

		public IFloatFilter GetFilter(IFloatParameterDescription description)
		{
			return m_floatParameters[description];
		}

		public IIntFilter GetFilter(IIntParameterDescription description)
		{
			return m_intParameters[description];
		}

		public ILongFilter GetFilter(ILongParameterDescription description)
		{
			return m_longParameters[description];
		}

		public IStringFilter GetFilter(IStringParameterDescription description)
		{
			return m_stringParameters[description];
		}

		public IStringListFilter GetFilter(IStringListParameterDescription description)
		{
			return m_stringListParameters[description];
		}

		public IUlongFilter GetFilter(IUlongParameterDescription description)
		{
			return m_ulongParameters[description];
		}
	}
}
