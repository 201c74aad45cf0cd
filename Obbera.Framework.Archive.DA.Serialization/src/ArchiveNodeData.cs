/*
 * Holds one archive node for serialization: its name, description, flags, child nodes and one
 * parameter group per group in its description. A node is built either from a description, which
 * creates a fresh group for each described group, or from another node, which deep-copies that
 * node's groups. CreateCopy has a persistency manager build a new node, then pushes each group's
 * values into it through CopyValues, matching groups by description id.
 */
using System.Collections.Generic;
using System.Linq;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces.Description;

namespace Obbera.Framework.Archive.DA.Serialization
{
    [System.Serializable]
    public class ArchiveNodeData : IArchiveNodeData
    {
        /// <summary>
        /// Every other constructor chains here first, so both collections already exist before they
        /// are filled.
        /// </summary>
        public ArchiveNodeData()
        {
            // list must be initialized for automatic serialization.
            m_parameterGroups = new List<IParameterGroupData>();

            // list must be initialized for automatic serialization.
            Children = new List<IArchiveNodeData>();
        }

        public ArchiveNodeData(string strName, IArchiveNodeDescriptionData descriptionData)
            : this()
        {
            Name = strName;

            Description = descriptionData;

            IsRemoveSupported = descriptionData.IsRemoveSupported;
            
            foreach (IParameterGroupDescriptionData parameterGroupDescriptionData in descriptionData.ParameterGroups)
            {
                m_parameterGroups.Add(new ParameterGroupData(parameterGroupDescriptionData));
            }
        }

        public ArchiveNodeData(ArchiveNodeData original)
            : this()
        {
            Name = original.Name;

            // Both nodes then refer to the same description object, while the groups below are
            // rebuilt as new ParameterGroupData instances.
            Description = original.Description;

            foreach (IParameterGroupData parameterGroup in original.ParameterGroups)
            {
                m_parameterGroups.Add(new ParameterGroupData(parameterGroup));
            }
        }


        #region IArchiveNodeData Members

        public IArchiveNodeDescriptionData Description { get; set; }

        public string Name { get; set; }

        public int ManualSortIndex { get; set; }

        public bool IsRemoveSupported { get; set; }

        public ModificationData Modification { get; set; }

        public bool IsMarked { get; set; }

        public IEnumerable<IParameterGroupData> ParameterGroups
        {
            get
            {
                return m_parameterGroups;
            }
        }

        private IParameterGroupData GetParameterGroup(IParameterGroupDescriptionData description)
        {
            // Single throws InvalidOperationException when no group, or more than one group, has
            // the description's id, so each described group must be held exactly once.
            return (from parameterGroup in m_parameterGroups
                    where parameterGroup.DescriptionId == description.Id
                    select parameterGroup).Single();
        }
        private List<IParameterGroupData> m_parameterGroups;
        
        public List<IArchiveNodeData> Children { get; set; }

        public IArchiveNodeData CreateCopy(IPersistencyManager persistencyManager)
        {
            IArchiveNodeData copy = persistencyManager.CreateNodeData(Name, Description);
            // Walks the description rather than the stored groups, so a described group missing
            // from this node makes GetParameterGroup throw.
            foreach (IParameterGroupDescriptionData parameterGroupDescription in this.Description.ParameterGroups)
            {
                copy.CopyValues(GetParameterGroup(parameterGroupDescription), parameterGroupDescription);
            }
            return copy;
        }

        public void CopyValues(IParameterGroupData original, IParameterGroupDescriptionData description)
        {
            // Finds this node's own group for the description and lets that group copy the values
            // from the original.
            IParameterGroupData parameterGroup = GetParameterGroup(description);
            parameterGroup.CopyValues(original, description);
        }
        #endregion
    }
}
