/*
 * Describes one named parameter group as nine typed lists of parameter descriptions, one per value
 * type. The Add overloads append to the matching list, and the read-only properties expose those
 * same lists, so descriptions added later appear in any enumeration started afterwards. The
 * constructor fixes Id, Order and Name.
 */
using System;
using System.Collections.Generic;
using Obbera.Framework.Archive.DA.Interfaces.Description;

namespace Obbera.Framework.Archive.DA.Description
{
    /// <summary>
    /// Does not override Equals or GetHashCode, so ArchiveNodeData's dictionary, which is keyed by
    /// group descriptions, matches instances of this class by reference.
    /// </summary>
    [Serializable]
    public class ParameterGroupDescriptionData : IParameterGroupDescriptionData
    {
        /// <summary>
        /// Starts with all nine lists empty; an empty group is valid and simply yields no
        /// parameters.
        /// </summary>
        public ParameterGroupDescriptionData(int iId, int iOrder, string strName)
        {
            Id = iId;
            Order = iOrder;
            Name = strName;

            m_boolParameters = new List<IBoolParameterDescriptionData>();
            m_dateTimeParameters = new List<IDateTimeParameterDescriptionData>();
            m_enumParameters = new List<IEnumParameterDescriptionData>();
            m_floatParameters = new List<IFloatParameterDescriptionData>();
            m_intParameters = new List<IIntParameterDescriptionData>();
            m_longParameters = new List<ILongParameterDescriptionData>();
            m_stringParameters = new List<IStringParameterDescriptionData>();
            m_stringListParameters = new List<IStringListParameterDescriptionData>();
            m_ulongParameters = new List<IUlongParameterDescriptionData>();
        }

        #region Implementation of IParameterGroupDescriptionData

        /// <summary>
        /// Id and Order are stored as given, and nothing here checks that they are unique among
        /// groups.
        /// </summary>
        public int Id { get; private set; }
        public int Order { get; private set; }
        public string Name { get; private set; }

        /// <summary>
        /// The overload is chosen from the argument's compile-time type, so a description must be
        /// typed as one of these nine interfaces to land in the right list. A class type that
        /// implements two of them is ambiguous without a cast. Each Add appends without checking
        /// for duplicates or for Id clashes across lists.
        /// </summary>
        public void Add(IBoolParameterDescriptionData boolParameter)
        {
            m_boolParameters.Add(boolParameter);
        }

        public void Add(IDateTimeParameterDescriptionData dateTimeParameter)
        {
            m_dateTimeParameters.Add(dateTimeParameter);
        }

        public void Add(IEnumParameterDescriptionData enumParameter)
        {
            m_enumParameters.Add(enumParameter);
        }

        public void Add(IFloatParameterDescriptionData floatParameter)
        {
            m_floatParameters.Add(floatParameter);
        }

        public void Add(IIntParameterDescriptionData intParameter)
        {
            m_intParameters.Add(intParameter);
        }

        public void Add(ILongParameterDescriptionData longParameter)
        {
            m_longParameters.Add(longParameter);
        }

        public void Add(IStringParameterDescriptionData stringParameter)
        {
            m_stringParameters.Add(stringParameter);
        }

        public void Add(IStringListParameterDescriptionData stringListParameter)
        {
            m_stringListParameters.Add(stringListParameter);
        }

        public void Add(IUlongParameterDescriptionData ulongParameter)
        {
            m_ulongParameters.Add(ulongParameter);
        }

        /// <summary>
        /// Returns the live list, not a copy, with items kept in insertion order.
        /// </summary>
        public IEnumerable<IBoolParameterDescriptionData> BoolParameters
        {
            get { return m_boolParameters; }
        }

        public IEnumerable<IDateTimeParameterDescriptionData> DateTimeParameters
        {
            get { return m_dateTimeParameters; }
        }

        public IEnumerable<IEnumParameterDescriptionData> EnumParameters
        {
            get { return m_enumParameters; }
        }

        public IEnumerable<IFloatParameterDescriptionData> FloatParameters
        {
            get { return m_floatParameters; }
        }

        public IEnumerable<IIntParameterDescriptionData> IntParameters
        {
            get { return m_intParameters; }
        }

        public IEnumerable<ILongParameterDescriptionData> LongParameters
        {
            get { return m_longParameters; }
        }

        public IEnumerable<IStringParameterDescriptionData> StringParameters
        {
            get { return m_stringParameters; }
        }

        public IEnumerable<IStringListParameterDescriptionData> StringListParameters
        {
            get { return m_stringListParameters; }
        }

        public IEnumerable<IUlongParameterDescriptionData> UlongParameters
        {
            get { return m_ulongParameters; }
        }
        
        #endregion

        #region Fields

        /// <summary>
        /// One list per value type, each created empty in the constructor, so the getters never
        /// return null.
        /// </summary>
        private List<IBoolParameterDescriptionData> m_boolParameters;
        private List<IDateTimeParameterDescriptionData> m_dateTimeParameters;
        private List<IEnumParameterDescriptionData> m_enumParameters;
        private List<IFloatParameterDescriptionData> m_floatParameters;
        private List<IIntParameterDescriptionData> m_intParameters;
        private List<ILongParameterDescriptionData> m_longParameters;
        private List<IStringParameterDescriptionData> m_stringParameters;
        private List<IStringListParameterDescriptionData> m_stringListParameters;
        private List<IUlongParameterDescriptionData> m_ulongParameters;

        #endregion
    }
}
