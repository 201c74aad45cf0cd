/*
 * Describes a whole archive tree: a set of node descriptions looked up by name, the root
 * description, and whether manual sorting is on.
 */
using System;
using System.Collections.Generic;
using Obbera.Framework.Archive.DA.Interfaces.Description;

namespace Obbera.Framework.Archive.DA.Description
{
    [Serializable]
    public class ArchiveTreeDescriptionData : IArchiveTreeDescriptionData
    {
        public ArchiveTreeDescriptionData(bool bManualSort)
        {
            m_nodeDesriptions = new Dictionary<string, IArchiveNodeDescriptionData>();
            IsManualSort = bManualSort;
        }

        #region Interface Implementations

        public IArchiveNodeDescriptionData RootNodeDescription { get; set; }

        public IEnumerable<IArchiveNodeDescriptionData> NodeDescriptions
        {
            get { return m_nodeDesriptions.Values; }
        }

        public bool IsManualSort
        {
            get; private set;
        }

        public void Add(IArchiveNodeDescriptionData nodeDescriptionData)
        {
            // Keyed by Name, so a second description with the same name replaces the first.
            // RootNodeDescription is set separately and is not added here.
            m_nodeDesriptions[nodeDescriptionData.Name] = nodeDescriptionData;
        }

        /// <summary>
        /// Throws KeyNotFoundException for a name that was never added.
        /// </summary>
        public IArchiveNodeDescriptionData GetNodeDescription(string name)
        {
            return m_nodeDesriptions[name];
        }
        
        #endregion

        #region Fields

        private Dictionary<string, IArchiveNodeDescriptionData> m_nodeDesriptions;

        #endregion
    }
}
