/*
 * Holds the live parameter values of one archive tree node, built from an archive node
 * description. The constructor creates one ParameterGroupData per group listed in the description
 * and keys it by that group description object, and every later lookup goes through that map. The
 * set of groups is fixed at construction, so neither groups added to the description afterwards
 * nor a Description assigned later change the map. CreateCopy pairs with CopyValues: a persistency
 * manager makes the new node, and then each group's values are copied across.
 */
using System.Collections.Generic;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces.Description;

namespace Obbera.Framework.Archive.DA
{
    public class ArchiveNodeData : IArchiveNodeData
    {
        /// <summary>
        /// Runs the three-argument constructor, then sets ManualSortIndex; the other constructors
        /// leave it at 0.
        /// </summary>
        public ArchiveNodeData(string strName, bool bRemoveSupported, int iManualSortIndex, IArchiveNodeDescriptionData descriptionData)
            : this(strName, bRemoveSupported, descriptionData)
        {
            ManualSortIndex = iManualSortIndex;
        }

        public ArchiveNodeData(string strName, bool bRemoveSupported, IArchiveNodeDescriptionData descriptionData)
        {
            Name = strName;
            IsRemoveSupported = bRemoveSupported;
            Description = descriptionData;
            Children = new List<IArchiveNodeData>();
            m_parameterGroups = new Dictionary<IParameterGroupDescriptionData, ParameterGroupData>();

            // If a group description appears twice in the list, it gets one entry, and the later
            // ParameterGroupData replaces the earlier. A null descriptionData throws here.
            foreach (var parameterGroup in descriptionData.ParameterGroups)
            {
                m_parameterGroups[parameterGroup] = new ParameterGroupData(parameterGroup);
            }
        }

        /// <summary>
        /// Takes remove support from the description's IsRemoveSupported instead of from a separate
        /// argument.
        /// </summary>
        public ArchiveNodeData(string strName, IArchiveNodeDescriptionData descriptionData)
            : this(strName, descriptionData.IsRemoveSupported, descriptionData)
        {

        }

        #region Implementation of IArchiveNodeData

        public IArchiveNodeDescriptionData Description { get; set; }
        public string Name { get; set; }
        public int ManualSortIndex { get; set; }
        public bool IsRemoveSupported { get; set; }
        public ModificationData Modification { get; set; }
        public bool IsMarked { get; set; }

        /// <summary>
        /// Returns the dictionary's live value collection, so callers get the same group objects
        /// the node itself uses.
        /// </summary>
        public IEnumerable<IParameterGroupData> ParameterGroups
        {
            get { return m_parameterGroups.Values; }
        }

        /// <summary>
        /// Throws KeyNotFoundException when description is not one of the group descriptions this
        /// node was built from. ParameterGroupDescriptionData does not override Equals, so
        /// instances of that class match only by reference.
        /// </summary>
        public ParameterGroupData GetParameterGroup(IParameterGroupDescriptionData description)
        {
            return m_parameterGroups[description];
        }

        /// <summary>
        /// Scans every group without stopping at the first hit, so when several groups report the
        /// parameter, the last one visited answers. If none does, group stays null and the call
        /// throws NullReferenceException. The eight overloads below follow the same pattern for
        /// their own value types.
        /// </summary>
        public IBoolData GetParameter(IBoolParameterDescriptionData description)
        {
            ParameterGroupData group = null;
            foreach (var parameterGroup in m_parameterGroups.Values)
            {
                if (parameterGroup.ContainsParameter(description))
                {
                    group = parameterGroup;
                }
            }

            return group.GetParameter(description);
        }
        public IDateTimeData GetParameter(IDateTimeParameterDescriptionData description)
        {
            ParameterGroupData group = null;
            foreach (var parameterGroup in m_parameterGroups.Values)
            {
                if (parameterGroup.ContainsParameter(description))
                {
                    group = parameterGroup;
                }
            }

            return group.GetParameter(description);
        }
        public IEnumData GetParameter(IEnumParameterDescriptionData description)
        {
            ParameterGroupData group = null;
            foreach (var parameterGroup in m_parameterGroups.Values)
            {
                if (parameterGroup.ContainsParameter(description))
                {
                    group = parameterGroup;
                }
            }

            return group.GetParameter(description);
        }
        public IFloatData GetParameter(IFloatParameterDescriptionData description)
        {
            ParameterGroupData group = null;
            foreach (var parameterGroup in m_parameterGroups.Values)
            {
                if (parameterGroup.ContainsParameter(description))
                {
                    group = parameterGroup;
                }
            }
            return group.GetParameter(description);
        }
        public IIntData GetParameter(IIntParameterDescriptionData description)
        {
            ParameterGroupData group = null;
            foreach (var parameterGroup in m_parameterGroups.Values)
            {
                if (parameterGroup.ContainsParameter(description))
                {
                    group = parameterGroup;
                }
            }
            return group.GetParameter(description);
        }
        public ILongData GetParameter(ILongParameterDescriptionData description)
        {
            ParameterGroupData group = null;
            foreach (var parameterGroup in m_parameterGroups.Values)
            {
                if (parameterGroup.ContainsParameter(description))
                {
                    group = parameterGroup;
                }
            }
            return group.GetParameter(description);
        }
        public IStringData GetParameter(IStringParameterDescriptionData description)
        {
            ParameterGroupData group = null;
            foreach (var parameterGroup in m_parameterGroups.Values)
            {
                if (parameterGroup.ContainsParameter(description))
                {
                    group = parameterGroup;
                }
            }
            return group.GetParameter(description);
        }
        public IStringListData GetParameter(IStringListParameterDescriptionData description)
        {
            ParameterGroupData group = null;
            foreach (var parameterGroup in m_parameterGroups.Values)
            {
                if (parameterGroup.ContainsParameter(description))
                {
                    group = parameterGroup;
                }
            }
            return group.GetParameter(description);
        }
        public IUlongData GetParameter(IUlongParameterDescriptionData description)
        {
            ParameterGroupData group = null;
            foreach (var parameterGroup in m_parameterGroups.Values)
            {
                if (parameterGroup.ContainsParameter(description))
                {
                    group = parameterGroup;
                }
            }
            return group.GetParameter(description);
        }
        /// <summary>
        /// Starts as an empty list in the constructor, and the setter can replace it. Nothing here
        /// keeps it in step with the description's AllowedChildren or MaxChildren.
        /// </summary>
        public List<IArchiveNodeData> Children { get; set; }
        /// <summary>
        /// The new node comes from persistencyManager with the same Name and Description, and this
        /// method then copies only parameter values into it, walking Description.ParameterGroups. A
        /// group added to the description after this node was built has no entry in
        /// m_parameterGroups, so the lookup throws. Children, ManualSortIndex, IsMarked and
        /// Modification are not copied here.
        /// </summary>
        public IArchiveNodeData CreateCopy(IPersistencyManager persistencyManager)
        {
            var copy = persistencyManager.CreateNodeData(Name, Description);
            foreach (var parameterGroup in Description.ParameterGroups)
            {
                copy.CopyValues(m_parameterGroups[parameterGroup], parameterGroup);
            }
            return copy;
        }

        /// <summary>
        /// Copies values from original into this node's own group for description. The same
        /// KeyNotFoundException rule as GetParameterGroup applies.
        /// </summary>
        public void CopyValues(IParameterGroupData original, IParameterGroupDescriptionData description)
        {
            IParameterGroupData group = m_parameterGroups[description];
            group.CopyValues(original, description);
        }

        #endregion

        #region Fields
        /// <summary>
        /// Group values keyed by group description. It is filled once in the constructor, and
        /// entries are never added or removed afterwards.
        /// </summary>
        private Dictionary<IParameterGroupDescriptionData, ParameterGroupData> m_parameterGroups;
        #endregion
    }
}
