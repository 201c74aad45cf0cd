/*
 * Describes one kind of archive node: its identity, naming limits and the edit operations it
 * allows. It also holds two lists that are filled after construction: the parameter groups its
 * nodes carry and the node kinds allowed beneath it. The constructor fixes the scalar settings,
 * while Add and AddAllowedChild append to lists that the getters expose live.
 */
using System;
using System.Collections.Generic;
using Obbera.Framework.Archive.DA.Interfaces.Description;

namespace Obbera.Framework.Archive.DA.Description
{
    [Serializable]
    public class ArchiveNodeDescriptionData : IArchiveNodeDescriptionData
    {
        /// <summary>
        /// Stores every argument as given, with no range or consistency checks. Limits such as
        /// MaxChildren, MaxLengthName and MaxNesting are only carried here, not enforced.
        /// </summary>
        public ArchiveNodeDescriptionData(int iId, string strName, string strNodeDefaultName, int iMaxLengthName, int iMaxChildren, bool bAddSupported, bool bCutSupported, bool bCopySupported, bool bRemoveSupported, bool bUsedInSearch, int iMaxNesting)
        {
            m_iId = iId;
            m_strName = strName;
            m_strNodeDefaultName = strNodeDefaultName;
            m_iMaxLengthName = iMaxLengthName;
            m_iMaxChildren = iMaxChildren;
            m_bAddSupported = bAddSupported;
            m_bCutSupported = bCutSupported;
            m_bCopySupported = bCopySupported;
            m_bRemoveSupported = bRemoveSupported;
            m_bUsedInSearch = bUsedInSearch;
            m_iMaxNesting = iMaxNesting;

            m_parameterGroups = new List<IParameterGroupDescriptionData>();
            m_allowedChildren = new List<IArchiveNodeDescriptionData>();
        }

        #region Interface Implementations

        public int Id
        {
            get { return m_iId; }
        }

        public string Name
        {
            get { return m_strName; }
        }

        public string NodeDefaultName
        {
            get { return m_strNodeDefaultName; }
        }

        public int MaxLengthName
        {
            get { return m_iMaxLengthName; }
        }

        public int MaxChildren
        {
            get { return m_iMaxChildren; }
        }

        public bool IsAddSupported
        {
            get { return m_bAddSupported; }
        }

        public bool IsCutSupported
        {
            get { return m_bCutSupported; }
        }

        public bool IsCopySupported
        {
            get { return m_bCopySupported; }
        }

        public bool IsRemoveSupported
        {
            get { return m_bRemoveSupported; }
        }

        public int MaxNesting
        {
            get { return m_iMaxNesting; }
        }

        public bool IsUsedInSearch
        {
            get { return m_bUsedInSearch; }
        }

        /// <summary>
        /// Appends without checking for duplicates. ArchiveNodeData reads ParameterGroups once in
        /// its constructor, so groups must be added before nodes are built from this description.
        /// </summary>
        public void Add(IParameterGroupDescriptionData parameterGroupDescription)
        {
            m_parameterGroups.Add(parameterGroupDescription);
        }

        public IEnumerable<IParameterGroupDescriptionData> ParameterGroups
        {
            get { return m_parameterGroups; }
        }

        /// <summary>
        /// Appends without checking for duplicates, and nothing stops a description from listing
        /// itself as an allowed child.
        /// </summary>
        public void AddAllowedChild(IArchiveNodeDescriptionData archiveNodeDescription)
        {
            m_allowedChildren.Add(archiveNodeDescription);
        }

        public IEnumerable<IArchiveNodeDescriptionData> AllowedChildren
        {
            get { return m_allowedChildren; }
        }
        
        #endregion

        #region Fields

        private int m_iId;
        private string m_strName;
        private string m_strNodeDefaultName;
        private int m_iMaxLengthName;
        private int m_iMaxChildren;
        private bool m_bAddSupported;
        private bool m_bCutSupported;
        private bool m_bCopySupported;
        private bool m_bRemoveSupported;
        private bool m_bUsedInSearch;
        private int m_iMaxNesting = int.MaxValue;
        
        /// <summary>
        /// Kept in insertion order; the Order values on the groups are not used to sort this list.
        /// </summary>
        private List<IParameterGroupDescriptionData> m_parameterGroups;
        private List<IArchiveNodeDescriptionData> m_allowedChildren;

        #endregion
    }
}
