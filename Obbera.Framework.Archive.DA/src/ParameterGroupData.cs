/*
 * Keeps the current values of one parameter group in one dictionary per value type, each keyed by
 * the parameter's description object. A group is built either from its description, where each
 * listed parameter gets a fresh data object built from that description, or from another group
 * plus a description, where each listed parameter's data is passed through the per-type copy
 * constructors. Callers then look up data by description with ContainsParameter and GetParameter,
 * read whole sets through the typed enumerations, and can overwrite values from another group with
 * CopyValues. Both constructors call InitParameterLists first, and every other member relies on
 * the dictionaries it creates.
 */
using System.Collections.Generic;

using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces.Description;

namespace Obbera.Framework.Archive.DA
{
    public class ParameterGroupData : IParameterGroupData
    {
        /// <summary>
        /// One dictionary per parameter type, nine in all; keys are matched by the description
        /// types' Equals and GetHashCode, which is reference identity unless those types override
        /// them. They stay null until InitParameterLists runs.
        /// </summary>
        private Dictionary<IBoolParameterDescriptionData, IBoolData> m_boolParameters = null;
        private Dictionary<IDateTimeParameterDescriptionData, IDateTimeData> m_dateTimeParameters = null;
        private Dictionary<IEnumParameterDescriptionData, IEnumData> m_enumParameters = null;
        private Dictionary<IFloatParameterDescriptionData, IFloatData> m_floatParameters = null;
        private Dictionary<IIntParameterDescriptionData, IIntData> m_intParameters = null;
        private Dictionary<ILongParameterDescriptionData, ILongData> m_longParameters = null;
        private Dictionary<IStringParameterDescriptionData, IStringData> m_stringParameters = null;
        private Dictionary<IStringListParameterDescriptionData, IStringListData> m_stringListParameters = null;
        private Dictionary<IUlongParameterDescriptionData, IUlongData> m_ulongParameters = null;

        /// <summary>
        /// Builds a group from its description; for the float, int, long, string, string list and
        /// ulong types the new data objects start at the description's default value or default
        /// index.
        /// </summary>
        public ParameterGroupData(IParameterGroupDescriptionData descriptionData)
        {
            // Must run before the loops below, since they write into the dictionaries and would
            // fail on the null fields.
            this.InitParameterLists();

            // Only the id is kept; the description object itself is not stored, apart from its
            // parameter descriptions used as keys.
            this.DescriptionId = descriptionData.Id;

            // Assigning through the indexer means a description listed twice replaces the earlier
            // entry instead of throwing, as Add would.
            foreach (var param in descriptionData.BoolParameters)
            {
                this.m_boolParameters[param] = new BoolData(param);
            }
            foreach (var param in descriptionData.DateTimeParameters)
            {
                this.m_dateTimeParameters[param] = new DateTimeData(param);
            }
            foreach (var param in descriptionData.EnumParameters)
            {
                this.m_enumParameters[param] = new EnumData(param);
            }
            foreach (var param in descriptionData.FloatParameters)
            {
                this.m_floatParameters[param] = new FloatData(param);
            }
            foreach (var param in descriptionData.IntParameters)
            {
                this.m_intParameters[param] = new IntData(param);
            }
            foreach (var param in descriptionData.LongParameters)
            {
                this.m_longParameters[param] = new LongData(param);
            }
            foreach (var param in descriptionData.StringParameters)
            {
                this.m_stringParameters[param] = new StringData(param);
            }
            foreach (var param in descriptionData.StringListParameters)
            {
                this.m_stringListParameters[param] = new StringListData(param);
            }
            foreach (var param in descriptionData.UlongParameters)
            {
                this.m_ulongParameters[param] = new UlongData(param);
            }
        }

        /// <summary>
        /// The description chooses which parameters to copy, and each one is fetched from the
        /// original with GetParameter, so a description the original lacks throws
        /// KeyNotFoundException. Each value is wrapped in a newly constructed data object rather
        /// than shared with the original. Parameters held by the original but not listed in the
        /// description are not carried over.
        /// </summary>
        public ParameterGroupData(ParameterGroupData original, IParameterGroupDescriptionData originalDescription)
        {
            this.InitParameterLists();

            // Taken from the original group, not from originalDescription; nothing here checks
            // that originalDescription.Id matches it.
            this.DescriptionId = original.DescriptionId;

            foreach (var param in originalDescription.BoolParameters)
            {
                this.m_boolParameters[param] = new BoolData(original.GetParameter(param));
            }
            foreach (var param in originalDescription.DateTimeParameters)
            {
                this.m_dateTimeParameters[param] = new DateTimeData(original.GetParameter(param));
            }
            foreach (var param in originalDescription.EnumParameters)
            {
                this.m_enumParameters[param] = new EnumData(original.GetParameter(param));
            }
            foreach (var param in originalDescription.FloatParameters)
            {
                this.m_floatParameters[param] = new FloatData(original.GetParameter(param));
            }
            foreach (var param in originalDescription.IntParameters)
            {
                this.m_intParameters[param] = new IntData(original.GetParameter(param));
            }
            foreach (var param in originalDescription.LongParameters)
            {
                this.m_longParameters[param] = new LongData(original.GetParameter(param));
            }
            foreach (var param in originalDescription.StringParameters)
            {
                this.m_stringParameters[param] = new StringData(original.GetParameter(param));
            }
            foreach (var param in originalDescription.StringListParameters)
            {
                this.m_stringListParameters[param] = new StringListData(original.GetParameter(param));
            }
            foreach (var param in originalDescription.UlongParameters)
            {
                this.m_ulongParameters[param] = new UlongData(original.GetParameter(param));
            }
        }

        /// <summary>
        /// Replaces all nine dictionaries with empty ones; calling it on a filled group would
        /// discard every stored parameter.
        /// </summary>
        private void InitParameterLists()
        {
            this.m_boolParameters = new Dictionary<IBoolParameterDescriptionData, IBoolData>();
            this.m_dateTimeParameters = new Dictionary<IDateTimeParameterDescriptionData, IDateTimeData>();
            this.m_enumParameters = new Dictionary<IEnumParameterDescriptionData, IEnumData>();
            this.m_floatParameters = new Dictionary<IFloatParameterDescriptionData, IFloatData>();
            this.m_intParameters = new Dictionary<IIntParameterDescriptionData, IIntData>();
            this.m_longParameters = new Dictionary<ILongParameterDescriptionData, ILongData>();
            this.m_stringParameters = new Dictionary<IStringParameterDescriptionData, IStringData>();
            this.m_stringListParameters = new Dictionary<IStringListParameterDescriptionData, IStringListData>();
            this.m_ulongParameters = new Dictionary<IUlongParameterDescriptionData, IUlongData>();
        }

        /// <summary>
        /// Has a public setter, unlike the data classes' DescriptionId, so it can change after
        /// construction without touching the parameter entries.
        /// </summary>
        public int DescriptionId { get; set; }
        /// <summary>
        /// Each property returns the dictionary's live Values collection, so it reflects later
        /// additions or replacements; enumeration order is not guaranteed to match description
        /// order, and changing the dictionary while enumerating it throws
        /// InvalidOperationException.
        /// </summary>
        public IEnumerable<IBoolData> BoolParameters
        {
            get { return this.m_boolParameters.Values; }
        }
        public IEnumerable<IDateTimeData> DateTimeParameters
        {
            get { return this.m_dateTimeParameters.Values; }
        }
        public IEnumerable<IEnumData> EnumParameters
        {
            get { return this.m_enumParameters.Values; }
        }
        public IEnumerable<IFloatData> FloatParameters
        {
            get { return this.m_floatParameters.Values; }
        }
        public IEnumerable<IIntData> IntParameters
        {
            get { return this.m_intParameters.Values; }
        }
        public IEnumerable<ILongData> LongParameters
        {
            get { return this.m_longParameters.Values; }
        }
        public IEnumerable<IStringData> StringParameters
        {
            get { return this.m_stringParameters.Values; }
        }
        public IEnumerable<IStringListData> StringListParameters
        {
            get { return this.m_stringListParameters.Values; }
        }
        public IEnumerable<IUlongData> UlongParameters
        {
            get { return this.m_ulongParameters.Values; }
        }

        /// <summary>
        /// Each overload checks presence by description key; a null description throws
        /// ArgumentNullException from the dictionary.
        /// </summary>
        public bool ContainsParameter(IBoolParameterDescriptionData description)
        {
            return this.m_boolParameters.ContainsKey(description);
        }
        public bool ContainsParameter(IDateTimeParameterDescriptionData description)
        {
            return this.m_dateTimeParameters.ContainsKey(description);
        }
        public bool ContainsParameter(IEnumParameterDescriptionData description)
        {
            return this.m_enumParameters.ContainsKey(description);
        }
        public bool ContainsParameter(IFloatParameterDescriptionData description)
        {
            return this.m_floatParameters.ContainsKey(description);
        }
        public bool ContainsParameter(IIntParameterDescriptionData description)
        {
            return this.m_intParameters.ContainsKey(description);
        }
        public bool ContainsParameter(ILongParameterDescriptionData description)
        {
            return this.m_longParameters.ContainsKey(description);
        }
        public bool ContainsParameter(IStringParameterDescriptionData description)
        {
            return this.m_stringParameters.ContainsKey(description);
        }
        public bool ContainsParameter(IStringListParameterDescriptionData description)
        {
            return this.m_stringListParameters.ContainsKey(description);
        }
        public bool ContainsParameter(IUlongParameterDescriptionData description)
        {
            return this.m_ulongParameters.ContainsKey(description);
        }

        /// <summary>
        /// Returns the stored instance, not a copy, so changes made through it are seen by this
        /// group; a description that is not present throws KeyNotFoundException, which
        /// ContainsParameter can check beforehand.
        /// </summary>
        public IBoolData GetParameter(IBoolParameterDescriptionData description)
        {
            return this.m_boolParameters[description];
        }
        public IDateTimeData GetParameter(IDateTimeParameterDescriptionData description)
        {
            return this.m_dateTimeParameters[description];
        }
        public IEnumData GetParameter(IEnumParameterDescriptionData description)
        {
            return this.m_enumParameters[description];
        }
        public IFloatData GetParameter(IFloatParameterDescriptionData description)
        {
            return this.m_floatParameters[description];
        }
        public IIntData GetParameter(IIntParameterDescriptionData description)
        {
            return this.m_intParameters[description];
        }
        public ILongData GetParameter(ILongParameterDescriptionData description)
        {
            return this.m_longParameters[description];
        }
        public IStringData GetParameter(IStringParameterDescriptionData description)
        {
            return this.m_stringParameters[description];
        }
        public IStringListData GetParameter(IStringListParameterDescriptionData description)
        {
            return this.m_stringListParameters[description];
        }
        public IUlongData GetParameter(IUlongParameterDescriptionData description)
        {
            return this.m_ulongParameters[description];
        }

        /// <summary>
        /// Overwrites this group's entries for every parameter in groupDescription with new copies
        /// of the original's data, adding entries for descriptions not yet present and leaving
        /// other entries and DescriptionId as they are. Any IParameterGroupData works as the
        /// source, whereas the copy constructor needs the concrete class. If the original lacks a
        /// parameter, KeyNotFoundException is thrown part-way, after earlier types were already
        /// replaced. Example: this group holds float A and B, groupDescription lists only A, so A
        /// gets the original's value and B keeps its own.
        /// </summary>
        public void CopyValues(IParameterGroupData original, IParameterGroupDescriptionData groupDescription)
        {
            foreach (var param in groupDescription.BoolParameters)
            {
                this.m_boolParameters[param] = new BoolData(original.GetParameter(param));
            }
            foreach (var param in groupDescription.DateTimeParameters)
            {
                this.m_dateTimeParameters[param] = new DateTimeData(original.GetParameter(param));
            }
            foreach (var param in groupDescription.EnumParameters)
            {
                this.m_enumParameters[param] = new EnumData(original.GetParameter(param));
            }
            foreach (var param in groupDescription.FloatParameters)
            {
                this.m_floatParameters[param] = new FloatData(original.GetParameter(param));
            }
            foreach (var param in groupDescription.IntParameters)
            {
                this.m_intParameters[param] = new IntData(original.GetParameter(param));
            }
            foreach (var param in groupDescription.LongParameters)
            {
                this.m_longParameters[param] = new LongData(original.GetParameter(param));
            }
            foreach (var param in groupDescription.StringParameters)
            {
                this.m_stringParameters[param] = new StringData(original.GetParameter(param));
            }
            foreach (var param in groupDescription.StringListParameters)
            {
                this.m_stringListParameters[param] = new StringListData(original.GetParameter(param));
            }
            foreach (var param in groupDescription.UlongParameters)
            {
                this.m_ulongParameters[param] = new UlongData(original.GetParameter(param));
            }
        }
    }
}
