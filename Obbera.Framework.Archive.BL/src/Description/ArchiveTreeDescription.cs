/*
 * Describes an archive tree: the node kinds it may contain, which of them is the root, search
 * settings, validators and custom commands. CreateNode builds each node description, numbers it
 * and registers it both in the local list and in the tree's data object, so the two stay in step.
 * The root must be chosen from nodes that cannot be removed and is mirrored into the data object
 * too. Ancestor lookups walk down from the root, so it has to be set before they are used.
 */
using System;
using System.Collections.Generic;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Validators;
using Obbera.Framework.Archive.DA.Description;
using Obbera.Framework.Archive.DA.Interfaces.Description;

namespace Obbera.Framework.Archive.BL.Description
{
    public class ArchiveTreeDescription : IArchiveTreeDescription
    {
        /// <summary>
        /// Starts with empty node, validator and command lists; the manual-sort flag lives only in
        /// the data object, while depth and sort mode are kept here.
        /// </summary>
        public ArchiveTreeDescription(int iMaxTreeDepth, ISortMode sortMode, bool bManualSort,
            ResourceType eSearchCommandImageResourceType, bool bCaseSensitveSearch)
        {
            MaxTreeDepth = iMaxTreeDepth;
            SortMode = sortMode;

            m_allNodeDescriptions = new List<IArchiveNodeDescription>();
            m_searchDescription = new ArchiveSearchDescription(eSearchCommandImageResourceType, bCaseSensitveSearch);
            m_validators = new List<IArchiveTreeValidator>();
            m_customCommands = new List<ICustomTreeCommandDescription>();

            m_data = new ArchiveTreeDescriptionData(bManualSort);
        }

        public int MaxTreeDepth { get; private set; }

        public ISortMode SortMode { get; private set; }

        public bool IsManualSort
        {
            get { return m_data.IsManualSort; }
        }

        /// <summary>
        /// Same as the longer overload, with a null default name.
        /// </summary>
        public IArchiveNodeDescription CreateNode(string strName, int iMaxLengthName, IArchiveNodeImageSet imageSet,
            int iMaxChildren, bool bAddSupported, bool bCutSupported, bool bCopySupported, bool bRemoveSupported,
            bool bUsedInSearch, int iMaxNesting, char[] cInvalidNameChars)
        {
            return CreateNode(strName, null, iMaxLengthName, imageSet, iMaxChildren, bAddSupported, bCutSupported,
                bCopySupported, bRemoveSupported, bUsedInSearch, iMaxNesting, cInvalidNameChars);
        }

        public IArchiveNodeDescription CreateNode(string strName, string strNodeDefaultName, int iMaxLengthName,
            IArchiveNodeImageSet imageSet, int iMaxChildren, bool bAddSupported, bool bCutSupported,
            bool bCopySupported, bool bRemoveSupported, bool bUsedInSearch, int iMaxNesting, char[] cInvalidNameChars)
        {
            // Ids are taken in creation order from a counter that starts at zero, so the first
            // node gets 0 and the second 1. Every node built here receives the tree's SortMode
            // from construction.
            IArchiveNodeDescription archiveNodeDescription = new ArchiveNodeDescription(m_iNextNodeId++, strName,
                strNodeDefaultName, iMaxLengthName, imageSet, iMaxChildren, bAddSupported, bCutSupported,
                bCopySupported, bRemoveSupported, bUsedInSearch, iMaxNesting, SortMode, cInvalidNameChars);
            m_allNodeDescriptions.Add(archiveNodeDescription);
            m_data.Add(archiveNodeDescription.Data);
            return archiveNodeDescription;
        }

        public IEnumerable<IArchiveNodeDescription> AllNodeDescriptions
        {
            get { return m_allNodeDescriptions; }
        }

        /// <summary>
        /// Linear search by data object; returns null when nothing matches and, because the loop
        /// does not stop early, the last match when several do.
        /// </summary>
        public IArchiveNodeDescription GetNodeDescription(IArchiveNodeDescriptionData nodeDescriptionData)
        {
            IArchiveNodeDescription archiveNodeDescription = null;
            foreach (var node in m_allNodeDescriptions)
            {
                if (node.HasData(nodeDescriptionData))
                {
                    archiveNodeDescription = node;
                }
            }
            return archiveNodeDescription;
        }

        public IArchiveNodeDescription RootNodeDescription
        {
            get { return m_rootNodeDescription; }
            set
            {
                // A root that supports removal is rejected before anything is stored, so a failed
                // assignment leaves the previous root in place; value must not be null because it
                // is dereferenced here.
                if (value.IsRemoveSupported)
                {
                    throw new ArgumentException(
                        "Invalid root description. The root node must be a node that cannot be removed.");
                }
                m_rootNodeDescription = value;
                // Keeps the data object's root in step with the description-level root.
                Data.RootNodeDescription = value.Data;
            }
        }

        public void Add(IArchiveTreeValidator validator)
        {
            m_validators.Add(validator);
        }

        public IEnumerable<IArchiveTreeValidator> Validators
        {
            get { return m_validators; }
        }

        public IArchiveSearchDescription Search
        {
            get { return m_searchDescription; }
        }

        public void Add(ICustomTreeCommandDescription customCommand)
        {
            m_customCommands.Add(customCommand);
        }

        public IEnumerable<ICustomTreeCommandDescription> CustomCommands
        {
            get { return m_customCommands; }
        }

        /// <summary>
        /// Walks down from the root, so RootNodeDescription must be set before this is called;
        /// AddAncestorNodes fills the list.
        /// </summary>
        public List<IArchiveNodeDescription> GetAncestorNodeDescriptions(IArchiveNodeDescription descendantDescription)
        {
            var retVal = new List<IArchiveNodeDescription>();
            RootNodeDescription.AddAncestorNodes(descendantDescription, retVal);
            return retVal;
        }

        public IArchiveTreeDescriptionData Data
        {
            get { return m_data; }
        }

        private List<IArchiveNodeDescription> m_allNodeDescriptions;
        private IArchiveNodeDescription m_rootNodeDescription;
        private IArchiveSearchDescription m_searchDescription;
        private List<IArchiveTreeValidator> m_validators;
        private List<ICustomTreeCommandDescription> m_customCommands;
        private IArchiveTreeDescriptionData m_data;
        /// <summary>
        /// Next id handed out by CreateNode; it is only ever incremented, never reset or reused.
        /// </summary>
        private int m_iNextNodeId;
    }
}
