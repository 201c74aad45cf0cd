/*
 * Copies archive node subtrees from a source tree into a destination tree beneath a given parent
 * node. Each node is either copied as is, when the parent's description lists the source's
 * description among its allowed children, or converted into the one allowed child description that
 * has a converter from the source. Before a node is added, the destination tree raises a
 * before-paste event that can cancel that node together with its whole subtree, and an after-paste
 * event follows the add. The method then recurses into undeleted, marked children whose node type
 * the destination structure description lists as pasteable under the new copy's type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Base.StructureDescription;
using Obbera.Framework.Archive.BL;
using Obbera.BusinessObjects.Archive.Interfaces;

namespace Obbera.BusinessObjects.Archive
{
    public class ObberaArchive
    {
        #region Data Members

        /// <summary>
        /// Passed into every ArchiveNode constructed here.
        /// </summary>
        private IArchive _archive;
        /// <summary>
        /// Describes the destination tree and decides which child types each destination parent
        /// type may receive; the source tree's description is passed in per call instead.
        /// </summary>
        private IObberaArchiveTreeDescription _destinationTreeDescription;

        #endregion Data Members

        #region C'tor

        public ObberaArchive(IArchive archive, IObberaArchiveTreeDescription treeDescription)
        {
            _archive = archive;
            _destinationTreeDescription = treeDescription;
        }

        #endregion C'tor

        #region Methods

        /// <summary>
        /// Does nothing when the destination tree is null. The paste list chooses which of its
        /// first-level nodes suit parentNode, and each one is pasted under its own name because the
        /// name candidate is null.
        /// </summary>
        public void InsertListOfFrameworkNodes(IArchiveTree destinationFrameworkArchiveTree, IArchiveNode parentNode, IObberaArchiveTreeDescription sourceTreeDescription, ObberaArchivePasteList pasteList)
        {
            if (destinationFrameworkArchiveTree == null)
            {
                return;
            }

            List<IArchiveNode> firstLevelNodesOfPasteList = pasteList.GetCompatibleFirstLevelNodes(parentNode);

            foreach (var sourceFirstLevelNode in firstLevelNodesOfPasteList)
            {
                PasteSubTree(destinationFrameworkArchiveTree, parentNode, sourceTreeDescription, sourceFirstLevelNode, null);
            }
        }

        /// <summary>
        /// Pastes a single subtree; a non-null strUniqueNameCandidate renames only its top node.
        /// </summary>
        public void InsertOneFrameworkNode(IArchiveTree destinationFrameworkArchiveTree, IArchiveNode parentNode, IObberaArchiveTreeDescription sourceTreeDescription, IArchiveNode sourceFrameworkNode, string strUniqueNameCandidate)
        {
            if (destinationFrameworkArchiveTree == null)
            {
                return;
            }

            PasteSubTree(destinationFrameworkArchiveTree, parentNode, sourceTreeDescription, sourceFrameworkNode, strUniqueNameCandidate);
        }

        /// <summary>
        /// Recursive calls pass a null name candidate, so only the subtree's top node can be
        /// renamed. The node is added before its children are pasted so that each child can be
        /// attached to newCopy.
        /// </summary>
        private void PasteSubTree(IArchiveTree destinationFrameworkArchiveTree, IArchiveNode destinationParent, IObberaArchiveTreeDescription sourceTreeDescription, IArchiveNode sourceToBePasted, string strUniqueNameCandidate)
        {
            IArchiveNode newCopy = CreateDestinationNode(destinationFrameworkArchiveTree, destinationParent, sourceToBePasted);

            if(strUniqueNameCandidate != null)
                newCopy.Name = strUniqueNameCandidate;

            var e = new BeforePasteEventArgs(newCopy, destinationParent);  
            destinationFrameworkArchiveTree.RaiseBeforePaste(e);
            // A cancelled node is never added, and none of its children are visited.
            if (e.Cancel)
                return;
            destinationParent.AddChild(newCopy);
            destinationFrameworkArchiveTree.RaiseAfterPaste(newCopy);

            foreach (IArchiveNode child in sourceToBePasted.ChildrenWithoutDeletedOnes)
            {
                // Unmarked children are skipped, as are children the destination description does
                // not accept under newCopy's type.
                if (child.IsMarked && IsPasteableNode(newCopy, sourceTreeDescription, child))
                {
                    PasteSubTree(destinationFrameworkArchiveTree, newCopy, sourceTreeDescription, child, null);
                }
            }

        }

        /// <summary>
        /// The parent's type is resolved against the destination description and the child's type
        /// against the source description. The result is false when the destination description has
        /// no entry for the parent's type; otherwise it is true only if that entry's
        /// PasteableChildren contains the child's type.
        /// </summary>
        private bool IsPasteableNode(IArchiveNode destinationParent, IObberaArchiveTreeDescription sourceTreeDescription, IArchiveNode sourceChild)
        {
            NodeType destinationNodeType = GetNodeType(_destinationTreeDescription, destinationParent);
            NodeType sourceNodeType = GetNodeType(sourceTreeDescription, sourceChild);

            //Test, ob die neue Node als Child existiert
            if (_destinationTreeDescription.ObberaArchiveNodeDescriptions.ContainsKey(destinationNodeType))     
            {
                Node node = _destinationTreeDescription.ObberaArchiveNodeDescriptions[destinationNodeType].StructureDescriptionNode;
                var pasteableChildren = node.PasteableChildren;
                bool IsPasteable = pasteableChildren.Contains(sourceNodeType);

                return IsPasteable;
            }

            return false;
        }

        /// <summary>
        /// Linear search that returns the key of the first entry whose FrameworkNodeDescription
        /// equals the node's description. When nothing matches, the node is reported as RootNode,
        /// so unknown descriptions are treated as the root type.
        /// </summary>
        public NodeType GetNodeType(IObberaArchiveTreeDescription treeDescription, IArchiveNode frameworkNode)
        {      
            //Ermitteln des Node-Typs am einfachsten über FrameworkNodeDescription

            IArchiveNodeDescription nodeDesciption = frameworkNode.Description;

            foreach (KeyValuePair<NodeType, IObberaArchiveNodeDescription> obberaArchivNode in treeDescription.ObberaArchiveNodeDescriptions)
            {
                IArchiveNodeDescription neu = obberaArchivNode.Value.FrameworkNodeDescription;
                if (neu.Equals(nodeDesciption))
                {
                    return obberaArchivNode.Key;
                }
            }

            return NodeType.RootNode;
        }

        IArchiveNode CreateDestinationNode(IArchiveTree destinationFrameworkArchiveTree, IArchiveNode destinationParent, IArchiveNode sourceToBePasted)
        {
            IArchiveNode destinationFrameworkNode;

            // A direct copy is made only when the parent already allows the source description.
            if (!IsConversionNeeded(destinationParent, sourceToBePasted))
            {
                //should not use conversion!
                destinationFrameworkNode = CreateUnconvertedDestination(destinationFrameworkArchiveTree, destinationParent, sourceToBePasted);
            }
            else
            {
                destinationFrameworkNode = CreateConvertedDestination(destinationFrameworkArchiveTree, destinationParent, sourceToBePasted);
            }

            return destinationFrameworkNode;
        }

        /// <summary>
        /// The node data is copied through the destination tree's persistency manager.
        /// </summary>
        IArchiveNode CreateUnconvertedDestination(IArchiveTree destinationFrameworkArchiveTree, IArchiveNode destinationParent, IArchiveNode sourceToBePasted)
        {
            //So erstellt man also einen Node ...
            //
            //+ Erst wird eine NodeData-Stream für den Node erstellt ...
            //+ ... und dann dieser NodeData Stream in einem Node eingehängt...
            //+ ... dabei wir der Parameter newDescription = Modification.New übergeben ...
            //+ ... damit der Node auch beim Save erkannt und gestorgt wird.

            IArchiveNodeData copiedArchiveNodeData = sourceToBePasted.Data.CreateCopy(destinationFrameworkArchiveTree.PersistencyManager);
            IArchiveNode destinationFrameworkNode = new ArchiveNode(_archive, destinationFrameworkArchiveTree, destinationParent, Modification.New, copiedArchiveNodeData);

            // Gives the copy a fresh GUID value so that it does not carry the same one as its
            // source.
            ReplaceNodeGuid(destinationFrameworkNode);

            return destinationFrameworkNode;
        }

        /// <summary>
        /// Only the first string parameter whose description name matches the GUID attribute type's
        /// name is replaced, since the method returns right away. A node without such a parameter
        /// is left unchanged.
        /// </summary>
        private void ReplaceNodeGuid(IArchiveNode node)
        {
            string strGuidParameter = Converter.TypeToString(StringAttributeType.Guid);
            foreach (var parameterGroup in node.ParameterGroups)
            {
                foreach (var parameter in parameterGroup.StringParameters)
                {
                    if (parameter.Description.Name == strGuidParameter)
                    {
                        parameter.Value = Convert.ToString(Guid.NewGuid());
                        return;
                    }
                }
            }

        }

        IArchiveNode CreateConvertedDestination(IArchiveTree destinationFrameworkArchiveTree, IArchiveNode destinationParent, IArchiveNode sourceToBePasted)
        {
            // Single throws InvalidOperationException when no allowed child description, or more
            // than one, has a converter from the source description.
            IArchiveNodeDescription convertedDestinationDescription = GetConvertedDestinationDescription(destinationParent.Description, sourceToBePasted.Description).Single();
            // The new node keeps the source node's name, and its values are filled in by the
            // converter below.
            IArchiveNode destinationFrameworkNode = new ArchiveNode(sourceToBePasted.Name, _archive, destinationFrameworkArchiveTree, destinationParent, Modification.New, convertedDestinationDescription);
            IArchiveNodeConverter converter = convertedDestinationDescription.GetConverterFrom(sourceToBePasted.Description);
            converter.CopyValues(sourceToBePasted, destinationFrameworkNode);

            return destinationFrameworkNode;
        }

        bool IsConversionNeeded(IArchiveNode parent, IArchiveNode toPaste)
        {
            // True when the source description is not among the parent's allowed children.
            return !parent.Description.AllowedChildren.Contains(toPaste.Description);
        }

        IEnumerable<IArchiveNodeDescription> GetConvertedDestinationDescription(IArchiveNodeDescription parentDescription, IArchiveNodeDescription toPasteDescription)
        {
            // The query is deferred and runs only when it is enumerated, here by Single.
            return from nodeDescription in parentDescription.AllowedChildren
                   where nodeDescription.HasConverterFrom(toPasteDescription)
                   select nodeDescription;
        }
        #endregion Methods

    }
}
