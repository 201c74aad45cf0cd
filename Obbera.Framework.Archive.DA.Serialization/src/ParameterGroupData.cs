/*
 * Holds the values of one parameter group, sorted into nine typed lists, one per value type. A
 * group is created either from a group description, which builds one new parameter object per
 * described parameter, or as a deep copy of another group. The GetParameter overloads find a
 * parameter by matching its DescriptionId against a description's Id. CopyValues combines these
 * lookups on both groups to transfer values for every parameter the description lists. The lists
 * must be created before anything is added to them, which is why both constructors begin with
 * InitParameterLists.
 */
using System.Collections.Generic;
using System.Linq;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces.Description;

namespace Obbera.Framework.Archive.DA.Serialization
{
    [System.Serializable]
    public class ParameterGroupData : IParameterGroupData
    {

        /// <summary>
        /// One list per value type. The description constructor fills each list in the
        /// description's order, and the lookup and copy methods search these lists by
        /// DescriptionId.
        /// </summary>
        private List<IBoolData> m_boolParameters;
        private List<IDateTimeData> m_dateTimeParameters;
        private List<IEnumData> m_enumParameters;
        private List<IFloatData> m_floatParameters;
        private List<IIntData> m_intParameters;
        private List<ILongData> m_longParameters;
        private List<IStringData> m_stringParameters;
        private List<IStringListData> m_stringListParameters;
        private List<IUlongData> m_ulongParameters;

        

        /// <summary>
        /// Builds a group with one new parameter object per described parameter of each type. It
        /// records the description's id so the owning node can later find this group by that id.
        /// </summary>
        public ParameterGroupData(IParameterGroupDescriptionData descriptionData)
        {

            // This call must come first. The loops below call Add on the lists, and without it
            // each list would still be null, so the first Add would throw NullReferenceException.
            InitParameterLists();

            DescriptionId = descriptionData.Id;

            foreach (IBoolParameterDescriptionData boolParameter in descriptionData.BoolParameters)
            {
                m_boolParameters.Add(new BoolData(boolParameter));
            }
            foreach (IDateTimeParameterDescriptionData dateTimeParameter in descriptionData.DateTimeParameters)
            {
                m_dateTimeParameters.Add(new DateTimeData(dateTimeParameter));
            }
            foreach (IEnumParameterDescriptionData enumParameter in descriptionData.EnumParameters)
            {
                m_enumParameters.Add(new EnumData(enumParameter));
            }
            foreach (IFloatParameterDescriptionData floatParameter in descriptionData.FloatParameters)
            {
                m_floatParameters.Add(new FloatData(floatParameter));
            }
            foreach (IIntParameterDescriptionData intParameter in descriptionData.IntParameters)
            {
                m_intParameters.Add(new IntData(intParameter));
            }
            foreach (ILongParameterDescriptionData longParameter in descriptionData.LongParameters)
            {
                m_longParameters.Add(new LongData(longParameter));
            }
            foreach (IStringParameterDescriptionData stringParameter in descriptionData.StringParameters)
            {
                m_stringParameters.Add(new StringData(stringParameter));
            }
            foreach (IStringListParameterDescriptionData stringListParameter in descriptionData.StringListParameters)
            {
                m_stringListParameters.Add(new StringListData(stringListParameter));
            }
            foreach (IUlongParameterDescriptionData ulongParameter in descriptionData.UlongParameters)
            {
                m_ulongParameters.Add(new UlongData(ulongParameter));
            }
        }


        /// <summary>
        /// Makes a deep copy. The new group gets its own lists, and each parameter of the original
        /// is wrapped in a new instance of the matching type built from it.
        /// </summary>
        public ParameterGroupData(IParameterGroupData originalGroup)
        {

            InitParameterLists();

            // The id is carried over so that lookups by group description still find the copy.
            DescriptionId = originalGroup.DescriptionId;

            foreach (IBoolData boolParameter in originalGroup.BoolParameters)
            {
                m_boolParameters.Add(new BoolData(boolParameter));
            }
            foreach (IDateTimeData dateTimeParameter in originalGroup.DateTimeParameters)
            {
                m_dateTimeParameters.Add(new DateTimeData(dateTimeParameter));
            }
            foreach (IEnumData enumParameter in originalGroup.EnumParameters)
            {
                m_enumParameters.Add(new EnumData(enumParameter));
            }
            foreach (IFloatData floatParameter in originalGroup.FloatParameters)
            {
                m_floatParameters.Add(new FloatData(floatParameter));
            }
            foreach (IIntData intParameter in originalGroup.IntParameters)
            {
                m_intParameters.Add(new IntData(intParameter));
            }
            foreach (ILongData longParameter in originalGroup.LongParameters)
            {
                m_longParameters.Add(new LongData(longParameter));
            }
            foreach (IStringData stringParameter in originalGroup.StringParameters)
            {
                m_stringParameters.Add(new StringData(stringParameter));
            }
            foreach (IStringListData stringListParameter in originalGroup.StringListParameters)
            {
                m_stringListParameters.Add(new StringListData(stringListParameter));
            }
            foreach (IUlongData ulongParameter in originalGroup.UlongParameters)
            {
                m_ulongParameters.Add(new UlongData(ulongParameter));
            }
        }

        /// <summary>
        /// Shared by both constructors. Each list is replaced rather than cleared, so calling this
        /// on a filled group would drop every parameter it holds.
        /// </summary>
        private void InitParameterLists()
        {
            // lists must be initialized for automatic serialization.

            m_boolParameters = new List<IBoolData>();
            m_dateTimeParameters = new List<IDateTimeData>();
            m_enumParameters = new List<IEnumData>();
            m_floatParameters = new List<IFloatData>();
            m_intParameters = new List<IIntData>();
            m_longParameters = new List<ILongData>();
            m_stringParameters = new List<IStringData>();
            m_stringListParameters = new List<IStringListData>();
            m_ulongParameters = new List<IUlongData>();
        }

        #region IParameterGroupData Members

        /// <summary>
        /// Links this group to its group description. ArchiveNodeData picks groups by comparing
        /// this value with description ids.
        /// </summary>
        public int DescriptionId { get; set; }

        /// <summary>
        /// This property, like the other eight, returns the stored list itself rather than a
        /// snapshot, so an enumeration reflects the group's current contents.
        /// </summary>
        public IEnumerable<IBoolData> BoolParameters
        {
            get
            {
                return m_boolParameters;
            }
        }

        public IEnumerable<IDateTimeData> DateTimeParameters
        {
            get
            {
                return m_dateTimeParameters;
            }
        }

        public IEnumerable<IEnumData> EnumParameters
        {
            get
            {
                return m_enumParameters;
            }
        }

        public IEnumerable<IFloatData> FloatParameters
        {
            get
            {
                return m_floatParameters;
            }
        }

        public IEnumerable<IIntData> IntParameters
        {
            get
            {
                return m_intParameters;
            }
        }

        public IEnumerable<ILongData> LongParameters
        {
            get
            {
                return m_longParameters;
            }
        }

        public IEnumerable<IStringData> StringParameters
        {
            get
            {
                return m_stringParameters;
            }
        }

        public IEnumerable<IStringListData> StringListParameters
        {
            get
            {
                return m_stringListParameters;
            }
        }

        public IEnumerable<IUlongData> UlongParameters
        {
            get
            {
                return m_ulongParameters;
            }
        }

        
        /// <summary>
        /// Returns the single bool parameter whose DescriptionId equals the description's Id.
        /// Example: with bool parameters carrying ids 3 and 7, asking for 7 returns the second one.
        /// Asking for 5, or for an id that two parameters share, makes Single throw
        /// InvalidOperationException.
        /// </summary>
        public IBoolData GetParameter(IBoolParameterDescriptionData description)
        {
            return (from parameter in m_boolParameters
                    where parameter.DescriptionId == description.Id
                    select parameter).Single();
        }

        public IDateTimeData GetParameter(IDateTimeParameterDescriptionData description)
        {
            return (from parameter in m_dateTimeParameters
                    where parameter.DescriptionId == description.Id
                    select parameter).Single();
        }

        public IEnumData GetParameter(IEnumParameterDescriptionData description)
        {
            return (from parameter in m_enumParameters
                    where parameter.DescriptionId == description.Id
                    select parameter).Single();
        }

        public IFloatData GetParameter(IFloatParameterDescriptionData description)
        {
            return (from parameter in m_floatParameters
                    where parameter.DescriptionId == description.Id
                    select parameter).Single();
        }

        public IIntData GetParameter(IIntParameterDescriptionData description)
        {
            return (from parameter in m_intParameters
                    where parameter.DescriptionId == description.Id
                    select parameter).Single();
        }

        public ILongData GetParameter(ILongParameterDescriptionData description)
        {
            return (from parameter in m_longParameters
                    where parameter.DescriptionId == description.Id
                    select parameter).Single();
        }

        public IStringData GetParameter(IStringParameterDescriptionData description)
        {
            return (from parameter in m_stringParameters
                    where parameter.DescriptionId == description.Id
                    select parameter).Single();
        }

        /// <summary>
        /// Works the same way as the other overloads. The compiler picks the overload from the
        /// description's static type, so each call searches only the list for that value type.
        /// </summary>
        public IStringListData GetParameter(IStringListParameterDescriptionData description)
        {
            return (from parameter in m_stringListParameters
                    where parameter.DescriptionId == description.Id
                    select parameter).Single();
        }

        public IUlongData GetParameter(IUlongParameterDescriptionData description)
        {
            return (from parameter in m_ulongParameters
                    where parameter.DescriptionId == description.Id
                    select parameter).Single();
        }

        /// <summary>
        /// Transfers values for each parameter the description lists, looking each one up both here
        /// and in the original by id. Parameters held here but absent from the description keep
        /// their values. Both groups must hold exactly one matching parameter per described entry,
        /// or the lookup throws. In that case the types already processed stay overwritten, because
        /// nothing is rolled back.
        /// </summary>
        public void CopyValues(IParameterGroupData original, IParameterGroupDescriptionData description)
        {
            foreach (IBoolParameterDescriptionData boolParameterDescription in description.BoolParameters)
            {
                IBoolData parameter = GetParameter(boolParameterDescription);
                parameter.Value = original.GetParameter(boolParameterDescription).Value;
            }
            foreach (IDateTimeParameterDescriptionData dateTimeParameterDescription in description.DateTimeParameters)
            {
                IDateTimeData parameter = GetParameter(dateTimeParameterDescription);
                parameter.Value = original.GetParameter(dateTimeParameterDescription).Value;
            }
            foreach (IEnumParameterDescriptionData enumParameterDescription in description.EnumParameters)
            {
                IEnumData parameter = GetParameter(enumParameterDescription);
                // Enum parameters transfer ValueIndex rather than Value.
                parameter.ValueIndex = original.GetParameter(enumParameterDescription).ValueIndex;
            }
            foreach (IFloatParameterDescriptionData floatParameterDescription in description.FloatParameters)
            {
                IFloatData parameter = GetParameter(floatParameterDescription);
                parameter.Value = original.GetParameter(floatParameterDescription).Value;
            }
            foreach (IIntParameterDescriptionData intParameterDescription in description.IntParameters)
            {
                IIntData parameter = GetParameter(intParameterDescription);
                parameter.Value = original.GetParameter(intParameterDescription).Value;
            }
            foreach (ILongParameterDescriptionData longParameterDescription in description.LongParameters)
            {
                ILongData parameter = GetParameter(longParameterDescription);
                parameter.Value = original.GetParameter(longParameterDescription).Value;
            }
            foreach (IStringParameterDescriptionData stringParameterDescription in description.StringParameters)
            {
                IStringData parameter = GetParameter(stringParameterDescription);
                parameter.Value = original.GetParameter(stringParameterDescription).Value;
            }
            foreach (IStringListParameterDescriptionData stringListParameterDescription in description.StringListParameters)
            {
                IStringListData parameter = GetParameter(stringListParameterDescription);
                // String list parameters also transfer ValueIndex, not Value.
                parameter.ValueIndex = original.GetParameter(stringListParameterDescription).ValueIndex;
            }
            foreach (IUlongParameterDescriptionData ulongParameterDescription in description.UlongParameters)
            {
                IUlongData parameter = GetParameter(ulongParameterDescription);
                // Ulong parameters come last, so they are copied only after all eight other types
                // have succeeded.
                parameter.Value = original.GetParameter(ulongParameterDescription).Value;
            }
        }

        #endregion
    }
}
