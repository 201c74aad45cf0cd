/*
 * Builds a framework archive tree description from a structure description and keeps one Obbera
 * node description per structure node type. The constructor first creates every node description
 * against a new framework tree description, whose maximum depth comes from the structure root. It
 * then points that tree's root at the description for the root node type, and only afterwards
 * links each description to its insertable children. GetNodeType maps a framework node back to its
 * structure type by comparing descriptions.
 */
using System.Collections.Generic;

using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.Base.StructureDescription;
using Obbera.Framework.Archive.BL.Description;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;


namespace Obbera.BusinessObjects.Archive
{
    public class ObberaArchiveTreeDescription: IObberaArchiveTreeDescription
    {
        private IStructureDescription _structureDescription;
        private StructureRoot  _root;
        private Dictionary<NodeType, IObberaArchiveNodeDescription> _obberaArchiveNodeDescriptions;
        private IArchiveTreeDescription _iFrameworkTreeDescription;

        public ObberaArchiveTreeDescription(IStructureDescription structure)
        {
            _structureDescription = structure;

            ArchiveTreeDescription frameworkTreeDescription = new ArchiveTreeDescription(structure.RootDescription.MaxTreeDepth, new NodeNameSortMode(), false, ResourceType.None, false);
            _iFrameworkTreeDescription = frameworkTreeDescription;
            // Must run before SetObberaArchiveAllowedChildren, which looks up child types in the
            // dictionary filled here. A child type listed after its parent would otherwise be
            // missing.
            CreateObberaArchiveNodeDescriptions(structure, frameworkTreeDescription);
            SetObberaArchiveAllowedChildren(structure);
        }

        private void CreateObberaArchiveNodeDescriptions(IStructureDescription structure, ArchiveTreeDescription frameworkTreeDescription)
        {
            _obberaArchiveNodeDescriptions = new Dictionary<NodeType, IObberaArchiveNodeDescription>();

            ObberaArchiveNodeDescription obberaNodeDescription;
            foreach (Node structureNode in structure.RootDescription.Nodes)
            {
                obberaNodeDescription = new ObberaArchiveNodeDescription(frameworkTreeDescription,structureNode);
                // Two structure nodes with the same type make Dictionary.Add throw.
                _obberaArchiveNodeDescriptions.Add(structureNode.Type, obberaNodeDescription);
            }
            // Throws KeyNotFoundException if no structure node has the root node type.
            frameworkTreeDescription.RootNodeDescription = _obberaArchiveNodeDescriptions[structure.RootDescription.RootNodeType].FrameworkNodeDescription;
        }
        
        private void SetObberaArchiveAllowedChildren(IStructureDescription structure)
        {
            foreach (Node node in structure.RootDescription.Nodes)
            {
                foreach (NodeType insertableChild in node.InsertableChildren)
                {
                    // Both the parent type and the child type must have been created above, or the
                    // indexer throws.
                    _obberaArchiveNodeDescriptions[node.Type].AddInsertableChild(_obberaArchiveNodeDescriptions[insertableChild]);
                }
            }
        }

        /// <summary>
        /// Determines the structure node type of the given Framework node by means of description comparison
        /// </summary>
        /// <param name="archiveNode">A framework node</param>
        /// <returns>The node type whose description matches the framework node, or NodeType.Unknown</returns>
        public NodeType GetNodeType(IArchiveNode archiveNode)
        {
            NodeType type = NodeType.Unknown;
            // Compares descriptions with == and does not stop at a match. If several entries
            // matched, the last one in dictionary order wins, and no match leaves Unknown.
            foreach (KeyValuePair<NodeType, IObberaArchiveNodeDescription> nodeDescr in ObberaArchiveNodeDescriptions)
                if (archiveNode.Description == nodeDescr.Value.FrameworkNodeDescription) 
                    type = nodeDescr.Key;
            return type;
        }

        #region Properties

        public StructureRoot RootDescription
        {
            // The constructor does not assign this, so it holds only what a caller sets.
            get { return _root; }
            set { _root = value; }
        }
        
        public Dictionary<NodeType, IObberaArchiveNodeDescription> ObberaArchiveNodeDescriptions
        {
            get {return _obberaArchiveNodeDescriptions; }
            // Replacing the dictionary changes what GetNodeType scans, but not the framework tree
            // description built from the old one.
            set { _obberaArchiveNodeDescriptions = value; }
        }
        
        public IArchiveTreeDescription FrameworkArchiveTreeDescription
        {
            get
            {
                return _iFrameworkTreeDescription;
            }
        }
        
        public IStructureDescription StructureDescription
        {
            get
            {
                return _structureDescription;
            }
        }
        #endregion
    }
}
