/*
 * Declares the business-layer contracts of the archive: an archive of trees, each tree with a root
 * node and nodes nested through Children and Parent, plus typed node parameters, search filters,
 * localization and event arguments. Trees and nodes both extend IArchiveNodeParent, so child
 * management and the Raise methods look the same at both levels. A node's values are reached by
 * passing a parameter description to a typed overload, which fixes the returned parameter type at
 * compile time. The clipboard state lives on the archive, not on a single tree.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Media.Imaging;
using Obbera.Framework.Archive.DA;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Commands;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.BL.Interfaces.Search;

namespace Obbera.Framework.Archive.BL.Interfaces
{
    /// <summary>
    /// Holds the clipboard for all of its trees. NodesToPaste lists the pending nodes, and
    /// NodesToPasteAreCut is a separate settable flag that goes with that list.
    /// </summary>
    public interface IArchive
    {
        void Add(IArchiveTree tree);
        void Remove(IArchiveTree tree);
        ObservableCollection<IArchiveTree> Trees { get; }
        ILocalizationDispatcher LocalizationDispatcher { get; }
        List<IArchiveNode> NodesToPaste { get; set; }
        bool NodesToPasteAreCut { get; set; }
    }

    /// <summary>
    /// A node is itself a parent, so the same Children, AddChild and RemoveChild contract applies
    /// from the root down to the leaves. Parent points back up and can be set.
    /// </summary>
    public interface IArchiveNode : IArchiveNodeParent
    {
        event SimplePropertyChangedHandler NameChanged;
        event SimplePropertyChangedHandler ChildOrderChanged;
        event MofificationStateChangedHandler ModificationStateChanged;
        event SimplePropertyChangedHandler IsSelectedChanged;
        event SimplePropertyChangedHandler IsExpandedChanged;
        event SimplePropertyChangedHandler IsMarkedChanged;
        event SimplePropertyChangedHandler IsRemoveSupportedChanged;
        IEnumerable<IParameterGroup> ParameterGroups { get; }
        bool HasNodeValidationErrors { get; }
        ILocalizableString NodeValidationErrorMessage { get; }
        int GetNumberOfValidationErroneousDescendants();
        IArchiveNode Parent { get; set; }
        IArchiveNodeData Data { get; }
        IArchiveNodeDescription Description { get; }
        string DescriptionName { get; }
        string Image { get; }
        string Name { get; set; }
        int MaxLengthName { get; }
        int ManualSortIndex { get; set; }
        void HandleChildNameChanged();
        void HandleChildManualSortIndexChanged();
        object SortKey { get; }
        IModification ModificationState { get; set; }
        bool IsMarked { get; set; }
        void MarkAllNodes(bool bMark);
        bool IsSelected { get; set; }
        bool IsExpanded { get; set; }
        void SetChildrensModificationState(IModification state);
        IArchiveNode CreateChild(IArchiveNodeDescription childDescription);
        bool HasParameters { get; }
        /// <summary>
        /// ContainsParameter and GetParameter come as one overload per parameter kind, keyed by the
        /// description. The static type of the argument chooses the overload and so the interface
        /// returned; for example, an IFloatParameterDescription yields an IFloatParameter.
        /// </summary>
        bool ContainsParameter(IBoolParameterDescription description);
        bool ContainsParameter(IDateTimeParameterDescription description);
        bool ContainsParameter(IEnumParameterDescription description);
        bool ContainsParameter(IFloatParameterDescription description);
        bool ContainsParameter(IIntParameterDescription description);
        bool ContainsParameter(ILongParameterDescription description);
        bool ContainsParameter(IStringParameterDescription description);
        bool ContainsParameter(IStringListParameterDescription description);
        bool ContainsParameter(IUlongParameterDescription description);
        IBoolParameter GetParameter(IBoolParameterDescription description);
        IDateTimeParameter GetParameter(IDateTimeParameterDescription description);
        IEnumParameter GetParameter(IEnumParameterDescription description);
        IFloatParameter GetParameter(IFloatParameterDescription description);
        IIntParameter GetParameter(IIntParameterDescription description);
        ILongParameter GetParameter(ILongParameterDescription description);
        IStringParameter GetParameter(IStringParameterDescription description);
        IStringListParameter GetParameter(IStringListParameterDescription description);
        IUlongParameter GetParameter(IUlongParameterDescription description);
        IEnumerable<IAddCmnd> AddCommands { get; }
        /// <summary>
        /// Add commands are looked up by the description of the node they would create.
        /// HasAddCommand and GetAddCommand form a test-then-fetch pair, as do HasCustomCommand and
        /// GetCustomCommand below.
        /// </summary>
        bool HasAddCommand(IArchiveNodeDescription descriptionOfNodeToAdd);
        IAddCmnd GetAddCommand(IArchiveNodeDescription descriptionOfNodeToAdd);
        IEnumerable<ICustomNodeCmnd> CustomCommands { get; }
        bool HasCustomCommand(ICustomNodeCommandDescription description);
        ICustomNodeCmnd GetCustomCommand(ICustomNodeCommandDescription description);
        /// <summary>
        /// Move, remove and clipboard commands are typed as plain IArchiveCmnd, without the text
        /// and image members that custom commands carry.
        /// </summary>
        IArchiveCmnd MoveUpCommand { get; }
        IArchiveCmnd MoveDownCommand { get; }
        IArchiveCmnd RemoveCommand { get; }
        bool IsRemoveSupported { get; set; }
        IArchiveCmnd CopyCommand { get; }
        IArchiveCmnd CutCommand { get; }
        IArchiveCmnd PasteCommand { get; }
        bool IsAtMaxTreeDepth(int iDescendantLevel);
        int TreeLevel { get; }
        int SubTreeDepth { get; }
        bool HasMaximumNumberOfChildren();
        bool IsMaxNested { get; }
        int GetNesting();
        bool IsDescendantOf(IArchiveNode checkIfAncestor);
        string TreePath { get; }
        bool HasUnstoredData { get; }
        void AddMarkedNodes(List<IArchiveNode> nodeList);
        IArchiveNode GetSelectedNode();
        int GetNextManualSortIndex();
        void MoveChildUp(IArchiveNode child);
        void MoveChildDown(IArchiveNode child);
        void HandleTreeDoubleClick();
        void HandleSearchResultDoubleClick();
        void ParameterValueChanged(IParameter parameter);
        void ParameterIsActiveChanged(IParameter parameter);
        bool HasSameNameAndBothAreNotDeleted(IArchiveNode node);
        bool HasChildOfName(string name);
        IEnumerable<IArchiveNode> ChildrenWithoutDeletedOnes { get; }
    }

    /// <summary>
    /// Each Raise method here takes the node concerned as an argument. RaiseIsActiveChanged also
    /// takes the parameter that changed.
    /// </summary>
    public interface IArchiveNodeParent
    {
        void RaiseMeasurementDoubleClick(IArchiveNode measurementNode);
        void RaiseAfterRemove(IArchiveNode removedNode);
        void RaiseSearchResultDoubleClick(IArchiveNode clickedNode);
        void RaiseTreeIsMarkedChanged(IArchiveNode node);
        void RaiseIsActiveChanged(IArchiveNode node, IParameter parameter);
        System.Collections.ObjectModel.ObservableCollection<IArchiveNode> Children { get; }
        void AddChild(IArchiveNode child);
        void RemoveChild(IArchiveNode child);
        void ClearChildren();
    }

    /// <summary>
    /// Each NodeEventHandler event has a matching Raise method, declared here or in
    /// IArchiveNodeParent, that takes the node. BeforeStore and BeforePaste pass argument objects
    /// instead, and their Cancel property is the only value a handler can write back.
    /// </summary>
    public interface IArchiveTree : IArchiveNodeParent
    {
        event BeforeStoreHandler BeforeStore;
        event TreeEventHandler AfterStore;
        event NodeEventHandler MeasurementDoubleClick;
        event NodeEventHandler SearchResultDoubleClick;
        event NodeEventHandler IsMarkedChanged;
        event NodeEventHandler AfterAdd;
        event NodeEventHandler AfterCopy;
        event NodeEventHandler AfterCut;
        event BeforePasteHandler BeforePaste;
        event NodeEventHandler AfterPaste;
        event NodeEventHandler AfterRemove;
        event IsActiveChangedHandler IsActiveChanged;
        IArchiveTreeDescription Description { get; }
        IArchiveNode RootNode { get; }
        bool HasUnstoredData { get; }
        List<IArchiveNode> MarkedNodes { get; }
        void MarkAllNodes(bool bMark);
        IArchiveNode SelectedNode { get; }
        int MaxDepth { get; }
        ILocalizableString ValidationError { get; }
        ITreeSearch Search { get; }
        IPersistencyManager PersistencyManager { get; }
        IArchiveCmnd StoreCmnd { get; }
        IEnumerable<ICustomTreeCmnd> CustomCmnds { get; }
        ICustomTreeCmnd GetCustomCommand(ICustomTreeCommandDescription description);
        void RaiseBeforeStore(IBeforeStoreEventArgs e);
        void RaiseAfterStore();
        void RaiseAfterAdd(IArchiveNode addedNode);
        void RaiseAfterCopy(IArchiveNode copiedNode);
        void RaiseAfterCut(IArchiveNode cutNode);
        void RaiseBeforePaste(IBeforePasteEventArgs eventArgs);
        void RaiseAfterPaste(IArchiveNode pastedNode);
    }

    /// <summary>
    /// Text is produced on request through a dispatcher passed in as an argument, instead of being
    /// held as a fixed string.
    /// </summary>
    public interface ILocalizableString
    {
        string GetLocalizedText(ILocalizationDispatcher localizationDispatcher);
    }

    /// <summary>
    /// ToBePasted and Parent are read-only, so a handler can inspect the paste but change only
    /// Cancel.
    /// </summary>
    public interface IBeforePasteEventArgs
    {
        IArchiveNode ToBePasted { get; }
        IArchiveNode Parent { get; }
        bool Cancel { get; set; }
    }

    public interface IBeforeStoreEventArgs
    {
        bool Cancel { get; set; }
        IArchiveTree Tree { get; }
    }

    public interface IBoolParameter : IParameter
    {
        bool Value { get; set; }
        IBoolParameterDescription Description { get; }
    }

    public interface IDateTimeParameter : IParameter
    {
        DateTime Value { get; set; }
        IDateTimeParameterDescription Description { get; }
        DateTimeDisplayMode DisplayMode { get; }
    }

    public interface IEnumParameter : IParameter
    {
        string[] PossibleValues { get; }
        string Value { get; set; }
        IEnumParameterDescription Description { get; }
    }

    /// <summary>
    /// Value and UserValue are both nullable here and in IIntParameter, so these parameters can
    /// hold no value at all. The long and ulong variants further down are not nullable.
    /// </summary>
    public interface IFloatParameter : IParameter
    {
        float Min { get; }
        float Max { get; }
        int Precision { get; }
        float? Value { get; set; }
        float? UserValue { get; set; }
        IFloatParameterDescription Description { get; }
    }

    public interface IIntParameter : IParameter
    {
        int Min { get; }
        int Max { get; }
        int? Value { get; set; }
        int? UserValue { get; set; }
        IIntParameterDescription Description { get; }
    }

    /// <summary>
    /// GetString comes in three overloads: with no message parameter, with one, or with a list of
    /// them. GetImage may return null.
    /// </summary>
    public interface ILocalizationDispatcher
    {
        string GetString(string strId, List<string> strMessageParameters);
        string GetString(string strId, string strMessageParameter);
        string GetString(string strId);
        BitmapImage? GetImage(string strId);
    }

    public interface IModification
    {
        ModificationData Data { get; }
    }

    /// <summary>
    /// Besides PropertyChanged, value, active and visible changes each have their own event.
    /// IArchiveNode has matching ParameterValueChanged and ParameterIsActiveChanged methods that
    /// take the parameter, and IArchiveTree has an IsActiveChanged event.
    /// </summary>
    public interface IParameter
    {
        event ParameterChangedHandler ValueChanged;
        event ParameterChangedHandler IsActiveChanged;
        event ParameterChangedHandler IsVisibleChanged;
        event PropertyChangedEventHandler PropertyChanged;
        int Order { get; }
        string Name { get; }
        bool IsReadOnly { get; }
        string TrailingText { get; }
        IImageDescription Image { get; }
        bool IsActive { get; set; }
        bool IsVisible { get; set; }
        bool IsInChoiceGroup { get; }
        string ChoiceGroupId { get; }
        ILocalizableString GetValidationError();
    }

    public interface IResourceResolver
    {
        System.Windows.Media.DrawingImage? GetDrawingImage(string strKey);
    }

    /// <summary>
    /// Mirrors IArchiveNode for searching: parameter groups and one GetFilter overload per
    /// parameter kind, each keyed by a description. It also has a name filter and an IsDoNotCare
    /// flag for the node as a whole.
    /// </summary>
    public interface INodeFilter
    {
        IArchiveNodeDescription Description { get; }
        string DescriptionName { get; }
        INodeNameFilter Name { get; }
        bool IsDoNotCare { get; }
        bool HasParameters { get; }
        IEnumerable<IParameterGroupFilter> ParameterGroups { get; }
        IParameterGroupFilter GetParameterGroup( IParameterGroupDescription description );
        IBoolFilter GetFilter(IBoolParameterDescription description);
        IDateTimeFilter GetFilter(IDateTimeParameterDescription description);
        IEnumFilter GetFilter(IEnumParameterDescription description);
        IFloatFilter GetFilter(IFloatParameterDescription description);
        IIntFilter GetFilter(IIntParameterDescription description);
        ILongFilter GetFilter(ILongParameterDescription description);
        IStringFilter GetFilter(IStringParameterDescription description);
        IUlongFilter GetFilter(IUlongParameterDescription description);
    }

    /// <summary>
    /// Shaped like IEnumParameter, with PossibleValues and a string Value, but reached through its
    /// own description type.
    /// </summary>
    public interface IStringListParameter : IParameter
    {
        string[] PossibleValues { get; }
        string Value { get; set; }
        IStringListParameterDescription Description { get; }
    }

    public interface IStringParameter : IParameter
    {
        int MaxLength { get; }
        bool IsMultiLine { get; }
        string Value { get; set; }
        IStringParameterDescription Description { get; }
    }

    /// <summary>
    /// Min, Max, Value and UserValue are all unsigned here, so none of them can be negative or
    /// null.
    /// </summary>
    public interface IUlongParameter : IParameter
    {
        ulong Min { get; }
        ulong Max { get; }
        ulong Value { get; set; }
        ulong UserValue { get; set; }
        IUlongParameterDescription Description { get; }
    }

    public interface ILongParameter : IParameter
    {
        long Min { get; }
        long Max { get; }
        long Value { get; set; }
        long UserValue { get; set; }
        ILongParameterDescription Description { get; }
    }
}
