/*
 * Holds the archive nodes picked up for a paste and answers where they may go. A constructor keeps
 * the given list and derives the first-level nodes, those whose parent is not itself in the list
 * and which are not Deleted. The second constructor also reports two T835 folder facts and keeps
 * Klima top folders at first level. The query methods check first-level nodes against a
 * destination node's description, either as a direct allowed child or through a converter, and
 * against the destination's child names. IsAllowedToPaste combines that compatibility with a depth
 * check over every node in the list, and RemoveFirstLevelNodes peels off one level so the next one
 * becomes first level.
 */
using System.Collections.Generic;
using System.Linq;

using Obbera.Framework.Archive.BL;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.BusinessObjects.Archive.Interfaces;


namespace Obbera.BusinessObjects.Archive
{
    /// <summary>
    /// This class contains the Nodes which were loaded from a marked clipboard file, or a copied archive element
    /// Not empty means, there exists a file to paste
    /// To know if a node is pasteable <see cref="IsAllowedToPaste"/>
    /// </summary>
    public class ObberaArchivePasteList
    {
        /// <summary>
        /// Subset of _nodesToPaste, computed at construction and recomputed by
        /// RemoveFirstLevelNodes. Most queries read this list, while IsEmpty and the depth check
        /// read the full list.
        /// </summary>
        private List<IArchiveNode> _firstLevelNodesToPaste;
        /// <summary>
        /// The caller's list reference itself, so RemoveFirstLevelNodes removes nodes from the
        /// caller's list too.
        /// </summary>
        private List<IArchiveNode> _nodesToPaste;

        /// <summary>
        /// Derives the first level with the plain parent rule only, without the Klima folder
        /// handling of the other constructor.
        /// </summary>
        public ObberaArchivePasteList(List<IArchiveNode> nodesToPaste)
        {
            _nodesToPaste = nodesToPaste;
            _firstLevelNodesToPaste = new List<IArchiveNode>();
            SetFirstLevelNodesToPaste(nodesToPaste);
        }

        private void SetFirstLevelNodesToPaste(List<IArchiveNode> nodesToPaste)
        {
            foreach (IArchiveNode node in nodesToPaste)
            {
                // A root node has a null Parent, which the list does not hold unless null was
                // added, so roots count as first level. Example: for A with child B, B's parent A
                // is in the list, so only A is first level.
                if (!nodesToPaste.Contains(node.Parent) && node.ModificationState != Modification.Deleted)
                    _firstLevelNodesToPaste.Add(node);
            }
        }

        /// <summary>
        /// Drops the current first level from the full list and recomputes it, moving one level
        /// down. Example: the chain A→B→C gives first level {A}; after one call the list is {B, C}
        /// and the first level is {B}, since B's parent A is gone.
        /// </summary>
        public void RemoveFirstLevelNodes()
        {
            foreach (IArchiveNode node in _firstLevelNodesToPaste)
            {
                _nodesToPaste.Remove(node);
            }
            // Cleared before recomputing because SetFirstLevelNodesToPaste only appends.
            _firstLevelNodesToPaste.Clear();
            SetFirstLevelNodesToPaste(_nodesToPaste);
        }

        /// <summary>
        /// Keeps the list like the first constructor, but derives the first level through
        /// NodeHasToBePastedInFirstLevel. When isT835Family is true it also sets two flags from the
        /// nodes; with isT835Family false both flags stay false.
        /// </summary>
        public ObberaArchivePasteList(List<IArchiveNode> nodesToPaste, bool isT835Family, out bool atLeastOneFolderNodeHasSubFolders, out bool atLeastOneFolderNodeHasMeasurements)
        {
            _nodesToPaste = nodesToPaste;
            _firstLevelNodesToPaste = new List<IArchiveNode>();
            atLeastOneFolderNodeHasSubFolders = false;
            atLeastOneFolderNodeHasMeasurements = false;

            foreach (IArchiveNode node in nodesToPaste)
            {
                // Nodes without a parent are skipped for the flags, so a root folder or a
                // parentless measurement never sets them.
                if (isT835Family && node != null && node.Parent != null)
                {
                    if (node.DescriptionName == "Enum.Archive.KlimaNode.Folder" &&
                        node.Parent.DescriptionName == "Enum.Archive.KlimaNode.Folder")
                    {
                        // A folder directly under another folder means some folder in the list has
                        // subfolders.
                        atLeastOneFolderNodeHasSubFolders = true;
                    }
                    if (node.DescriptionName == "Enum.Archive.KlimaNode.T835Measurement")
                    {
                        // Any measurement node with a parent sets this, whatever the parent's
                        // type.
                        atLeastOneFolderNodeHasMeasurements = true;
                    }
                }

                if (NodeHasToBePastedInFirstLevel(nodesToPaste, node, isT835Family))
                    _firstLevelNodesToPaste.Add(node);
            }
        }

        private bool NodeHasToBePastedInFirstLevel(List<IArchiveNode> nodesToPaste, IArchiveNode frameworkNode, bool isT835Family)
        {
            // A node is first level if its parent is outside the list or it is a Klima top folder,
            // and in either case it is not Deleted. Example: with a T835 folder F under a
            // non-folder P, both in the list, P is in the list yet F is a top folder, so both P
            // and F are first level.
            var nodeHasToBePastedInFirstLevel = ((!nodesToPaste.Contains(frameworkNode.Parent) ||
                                             NodeIsKlimaTopFolder(frameworkNode, isT835Family)) &&
                                             frameworkNode.ModificationState != Modification.Deleted);
            return nodeHasToBePastedInFirstLevel;
        }

        private bool NodeIsKlimaTopFolder(IArchiveNode frameworkNode, bool isT835Family)
        {
            // Outside the T835 family this is always false. A folder counts as top when it has no
            // parent or its parent is not a folder, so a folder under a folder is not top.
            var isKlimaTopFolder = isT835Family && frameworkNode != null &&
                                   (frameworkNode.DescriptionName == "Enum.Archive.KlimaNode.Folder" &&
                                    (frameworkNode.Parent == null ||
                                     (frameworkNode.Parent.DescriptionName != "Enum.Archive.KlimaNode.Folder")));
            
            return isKlimaTopFolder;
        }

        /// <summary>
        /// True, if this list contains no Nodes
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // Counts every node in the list, not just the first level, so a list holding only
                // Deleted nodes is not empty.
                return (_nodesToPaste.Count() == 0);
            }
        }

        public int MaxDepth
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// The highest single trees in the list of Nodes to Paste
        /// </summary>
        public List<IArchiveNode> FirstLevelNodesToPaste
        {
            get
            {
                return _firstLevelNodesToPaste;
            }
        }

        /// <summary>
        /// Keeps, in order, the non-Deleted first-level nodes that the destination can take
        /// directly or through conversion.
        /// </summary>
        public List<IArchiveNode> GetCompatibleFirstLevelNodes(IArchiveNode destination)
        {
            List<IArchiveNode> compatibleFirstLevelNodes = new List<IArchiveNode>();

            foreach (IArchiveNode node in FirstLevelNodesToPaste)
            {
                if (DescriptionTypesCompatible(destination.Description, node.Description) && node.ModificationState != Modification.Deleted)
                {
                    compatibleFirstLevelNodes.Add(node);
                }
            }
            return compatibleFirstLevelNodes;
        }

        public List<IArchiveNode> GetCompatibleSingleNamedFirstLevelNodes(IArchiveNode destination)
        {
            List<IArchiveNode> compatibleSingleNamedFirstLevelNodes = new List<IArchiveNode>();

            foreach (IArchiveNode node in FirstLevelNodesToPaste)
            {
                // Like GetCompatibleFirstLevelNodes, but also drops nodes whose name
                // HasChildOfName reports among the destination's children.
                if (DescriptionTypesCompatible(destination.Description, node.Description)
                    && !destination.HasChildOfName(node.Name)
                    && node.ModificationState != Modification.Deleted)
                {
                    compatibleSingleNamedFirstLevelNodes.Add(node);
                }
            }
            return compatibleSingleNamedFirstLevelNodes;
        }

        /// <summary>
        /// Returns the first non-Deleted first-level node the destination cannot take, or null when
        /// every one fits or the first level is empty.
        /// </summary>
        public IArchiveNode GetOneIncompatibleFirstLevelNode(IArchiveNode destination)
        {
            foreach (IArchiveNode node in FirstLevelNodesToPaste)
            {
                if (!DescriptionTypesCompatible(destination.Description, node.Description) &&
                     node.ModificationState != Modification.Deleted)
                {
                    return node;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first first-level node whose description is a measurement, or null. The
        /// Deleted state is not checked here.
        /// </summary>
        public IArchiveNode GetOneMeasurementFirstLevelNode()
        {
            foreach (IArchiveNode node in FirstLevelNodesToPaste)
            {
                if (node.Description.IsMeasurement)
                    return node;
            }

            return null;
        }

        /// <summary>
        /// Collects first-level nodes that are compatible with the destination and share a name
        /// with one of its non-deleted children.
        /// </summary>
        public List<IArchiveNode> GetFirstLevelNodesWithExistingNames(IArchiveNode destination)
        {
            List<IArchiveNode> firstLevelNodesWithSameName = new List<IArchiveNode>();

            foreach (IArchiveNode childToPaste in FirstLevelNodesToPaste)
            {

                foreach (IArchiveNode child in destination.ChildrenWithoutDeletedOnes)
                {
                    if ((DescriptionTypesCompatible(destination.Description, childToPaste.Description))
                        && child.HasSameNameAndBothAreNotDeleted(childToPaste)
                        && childToPaste.ModificationState != Modification.Deleted)
                    {
                        firstLevelNodesWithSameName.Add(childToPaste);
                        // Stops at the first matching child so each pasted node is added at most
                        // once.
                        break;
                    }
                }
            }
            return firstLevelNodesWithSameName;
        }
        
        /// <summary>
        /// <para>Returns true if a node can pasted in a target node. This depends on:</para>
        /// <para>- The nodes which should be pasted.</para>
        /// <para>- The nodes wherever the nodes are pasted (target node)</para>
        /// <para></para>
        /// <para>pasting a position node cannot not be done in a folder node, eg</para>
        /// </summary>
        /// <returns>True, if this instance of <see cref="ObberaArchivePasteList"/> may be used to paste in the <see cref="IArchiveTree"/> which is given as a parameter</returns>
        public bool IsAllowedToPaste(IArchiveTree destinationFrameworkArchiveTree, IArchiveNode parentNode)
        {
            // A null tree refuses the paste before any other check runs.
            if (destinationFrameworkArchiveTree == null)
            {
                return false;
            }
            // Needs nodes to paste, every first-level node compatible with parentNode, and no node
            // exceeding the tree's depth limit. Evaluation stops at the first failing condition.
            return (_nodesToPaste.Count > 0
                && AllNodesAllowedToPaste(parentNode)
                && !IsSubTreeTooDeep(destinationFrameworkArchiveTree, parentNode, _nodesToPaste)
            );

        }

        private bool IsSubTreeTooDeep(IArchiveTree destinationFrameworkArchiveTree, IArchiveNode parent, List<IArchiveNode> childrenToPaste)
        {
            foreach(IArchiveNode toPaste in childrenToPaste)
            {
                // Checks every node in the list, not just the first level. Example: a parent at
                // TreeLevel 3 and a node with SubTreeDepth 2 against MaxTreeDepth 5 gives 5 >= 5,
                // so it is too deep; SubTreeDepth 1 gives 4 and passes.
                if (parent.TreeLevel + toPaste.SubTreeDepth >= destinationFrameworkArchiveTree.Description.MaxTreeDepth)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// True when no non-Deleted first-level node is incompatible, so an empty first level gives
        /// true.
        /// </summary>
        public bool AllNodesAllowedToPaste(IArchiveNode destination)
        {
            foreach (IArchiveNode firstLevelNode in FirstLevelNodesToPaste)
            {
                if (!DescriptionTypesCompatible(destination.Description, firstLevelNode.Description) &&
                     firstLevelNode.ModificationState != Modification.Deleted)
                {
                    return false;
                }
            }
            return true;
        }

        public bool DescriptionTypesCompatible(IArchiveNodeDescription destinationParent, IArchiveNodeDescription nodeToPaste)
        {
            // Direct rule: the destination lists this exact description among its allowed
            // children.
            var result = destinationParent.AllowedChildren.Contains(nodeToPaste);
            // The converter check runs even when the direct rule already matched; its result is
            // used only when that rule fails.
            var converted = ExistsConvertedDestinationDescription(destinationParent, nodeToPaste);
            if (!result) 
                result = converted;
            return result;
        }

        private bool ExistsConvertedDestinationDescription(IArchiveNodeDescription parentDescription, IArchiveNodeDescription toPasteDescription)
        {
            var convertedDescription = GetConvertedDestinationDescription(parentDescription, toPasteDescription);

            // Count enumerates the lazy Where query, and one allowed child with a converter from
            // the pasted description is enough.
            return convertedDescription != null && convertedDescription.Count() > 0;
        }

        private IEnumerable<IArchiveNodeDescription> GetConvertedDestinationDescription(IArchiveNodeDescription parentDescription, IArchiveNodeDescription toPasteDescription)
        {
            return parentDescription.AllowedChildren.Where(
               nodeDescription => nodeDescription.HasConverterFrom(toPasteDescription));
        }
    }
}
