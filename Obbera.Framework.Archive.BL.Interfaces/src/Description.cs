/*
 * Declares the schema side of the archive. A tree description creates node descriptions and holds
 * the root, tree validators, custom tree commands and search settings. Node descriptions carry
 * naming limits, edit permissions, allowed children, converters, validators and parameter groups.
 * Smaller interfaces cover image sets, sort modes, choice groups and visibility. Tree, node and
 * parameter-group descriptions each expose a Data object from the data-access layer, and
 * GetNodeDescription maps that data back to a node description.
 */
using System.Collections.Generic;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Validators;

namespace Obbera.Framework.Archive.BL.Interfaces.Description
{
    /// <summary>
    /// Node descriptions are built by IArchiveTreeDescription.CreateNode, whose arguments match the
    /// read-only properties from Name through InvalidNameChars one for one.
    /// </summary>
    public interface IArchiveNodeDescription
    {
        int Id { get; }
        string Name { get; }
        string NodeDefaultName { get; }
        int MaxLengthName { get; }
        char[] InvalidNameChars { get; }
        IArchiveNodeImageSet ImageSet { get; }
        int MaxChildren { get; }
        ISortMode SortMode { get; }
        bool IsAddSupported { get; }
        bool IsCutSupported { get; }
        bool IsCopySupported { get; }
        bool IsRemoveSupported { get; }
        bool IsUsedInSearch { get; }
        int MaxNesting { get; }
        bool HasParameters { get; }
        /// <summary>
        /// Parameter groups are created through the node description itself with an order and a
        /// name; GetParameterGroup later finds one by its int Id.
        /// </summary>
        IParameterGroupDescription CreateParameterGroup(int iOrder, string strName);
        IEnumerable<IParameterGroupDescription> ParameterGroups { get; }
        IParameterGroupDescription GetParameterGroup(int iId);
        void Add(IArchiveNodeConverter archiveNodeConverter);
        void Add(IArchiveNodeValidator validator);
        void Add(ICustomNodeCommandDescription customCommand);
        void AddAllowedChild(IArchiveNodeDescription allowedChild);
        /// <summary>
        /// Converters are registered with Add and matched by their SourceDescription.
        /// GetAllowedChildThatHasConverterFrom searches AllowedChildren for a child description
        /// that has a converter from the given one.
        /// </summary>
        IArchiveNodeConverter GetConverterFrom(IArchiveNodeDescription source);
        bool HasConverterFrom(IArchiveNodeDescription source);
        IArchiveNodeDescription GetAllowedChildThatHasConverterFrom(IArchiveNodeDescription toBeConverted);
        IEnumerable<IArchiveNodeValidator> Validators { get; }
        IEnumerable<ICustomNodeCommandDescription> CustomCommands { get; }
        IEnumerable<IArchiveNodeDescription> AllowedChildren { get; }
        bool HasData(IArchiveNodeDescriptionData toCheck);
        IArchiveNodeDescriptionData Data { get; }
        bool IsMeasurement { get; }
        /// <summary>
        /// Fills a list the caller supplies rather than returning one; the tree's
        /// GetAncestorNodeDescriptions returns a List instead.
        /// </summary>
        void AddAncestorNodes(IArchiveNodeDescription descendant, List<IArchiveNodeDescription> ancestors);
        bool IsAncestorOf(IArchiveNodeDescription descendant);
        /// <summary>
        /// Takes an ILocalizationDispatcher, so the name it produces for a new node can depend on
        /// localization.
        /// </summary>
        string GetNewNodeName(ILocalizationDispatcher localizationDispatcher);
    }

    public interface IArchiveNodeImageSet
    {
        /// <summary>
        /// ResourceType says where the four image id strings below are resolved: the add-command
        /// image and the tree icons for new, unchanged and changed nodes.
        /// </summary>
        ResourceType ResourceType { get; }
        string AddCommandImage { get; set; }
        string TreeIconNew { get; set; }
        string TreeIconUnchanged { get; set; }
        string TreeIconChanged { get; set; }
    }

    public interface IArchiveSearchDescription
    {
        void Add(ICustomTreeCommandDescription customCommand);
        IEnumerable<ICustomTreeCommandDescription> CustomCommands { get; }
        ResourceType SearchCommandImageResourceType { get; }
        bool CaseSensitive { get; set; }
    }

    public interface IArchiveTreeDescription
    {
        int MaxTreeDepth { get; }
        ISortMode SortMode { get; }
        bool IsManualSort { get; }
        IArchiveNodeDescription CreateNode(string strName, int iMaxLengthName, IArchiveNodeImageSet imageSet, int iMaxChildren, bool bAddSupported, bool bCutSupported, bool bCopySupported, bool bRemoveSupported, bool bUsedInSearch, int iMaxNesting, char[] cInvalidNameChars);
        /// <summary>
        /// The only difference from the overload above is strNodeDefaultName, placed after strName.
        /// </summary>
        IArchiveNodeDescription CreateNode(string strName, string strNodeDefaultName, int iMaxLengthName, IArchiveNodeImageSet imageSet, int iMaxChildren, bool bAddSupported, bool bCutSupported, bool bCopySupported, bool bRemoveSupported, bool bUsedInSearch, int iMaxNesting, char[] cInvalidNameChars);
        IEnumerable<IArchiveNodeDescription> AllNodeDescriptions { get; }
        /// <summary>
        /// Maps a data-access description back to the matching node description in this tree.
        /// </summary>
        IArchiveNodeDescription GetNodeDescription(IArchiveNodeDescriptionData nodeDescriptionData);
        /// <summary>
        /// Settable, unlike the other structural properties, so the root can be assigned after its
        /// node description has been created.
        /// </summary>
        IArchiveNodeDescription RootNodeDescription { get; set; }
        void Add(IArchiveTreeValidator validator);
        IEnumerable<IArchiveTreeValidator> Validators { get; }
        IArchiveSearchDescription Search { get; }
        void Add(ICustomTreeCommandDescription customCommand);
        IEnumerable<ICustomTreeCommandDescription> CustomCommands { get; }
        List<IArchiveNodeDescription> GetAncestorNodeDescriptions(IArchiveNodeDescription descendantDescription);
        IArchiveTreeDescriptionData Data { get; }
    }

    public interface IChoiceGroupDescription
    {
        string Id { get; }
    }

    public interface IImageDescription
    {
        ResourceType ResourceType { get; set; }
        string Id { get; set; }
    }

    /// <summary>
    /// GetSortKey returns object. The two flags say whether a node's name or its manual sort index
    /// feeds into that key.
    /// </summary>
    public interface ISortMode
    {
        object GetSortKey(IArchiveNode node);
        bool OrderIsAffectedByName { get; }
        bool OrderIsAffectedByManualSortIndex { get; }
    }

    public interface IVisibilityDescription
    {
        VisibilityDescriptionData Data { get; }
    }
}
