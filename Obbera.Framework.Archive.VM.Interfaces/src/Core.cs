/*
 * Declares the view-model contracts for a WPF archive tree: one tree view model, node view models
 * and typed parameter view models. The tree and its nodes share IArchiveNodeParentVm, so either
 * can be a parent whose sorted Children are exposed as a CollectionView. A node view model wraps
 * an IArchiveNode and offers its parameter groups, commands and validity. A parameter group holds
 * parameter view models of one interface for each value kind. Float, Int, Long and Ulong values
 * are strings, while Bool and DateTime values keep their own types.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.VM.Interfaces.Search;

namespace Obbera.Framework.Archive.VM.Interfaces
{
    /// <summary>
    /// Receives the node whose IsDeleted state changed.
    /// </summary>
    public delegate void DeletedChangedHandler(IArchiveNodeVm changedNode);

    /// <summary>
    /// Lets code handle a node's parent the same way whether it is the tree or another node.
    /// </summary>
    public interface IArchiveNodeParentVm
    {
        event PropertyChangedEventHandler PropertyChanged;
        CollectionView Children { get; }
        void SortChildren();
        ILocalizationDispatcher LocalizationDispatcher { get; }
    }

    public interface IArchiveNodeVm : IArchiveNodeParentVm
    {
        event DeletedChangedHandler DeletedChanged;
        /// <summary>
        /// Answers whether this view model wraps the given business node.
        /// </summary>
        bool IsViewModelOf(IArchiveNode businessNode);
        string NameLabelText { get; }
        string DescriptionName { get; }
        ImageSource Image { get; }
        string Name { get; set; }
        int MaxLengthName { get; }
        /// <summary>
        /// Typed as object, so each implementation decides what kind of key it sorts by.
        /// </summary>
        object SortKey { get; }
        bool IsDeleted { get; }
        bool IsMarked { get; set; }
        bool IsSelected { get; set; }
        bool IsExpanded { get; set; }
        string PathString { get; }
        bool HasParameters { get; }
        CollectionView ParameterGroups { get; }
        List<ICmndVm> AllCommands { get; }
        List<ICmndVm> AddCommands { get; }
        List<ICmndVm> CustomCommands { get; }
        ICmndVm CopyCommand { get; }
        ICmndVm CutCommand { get; }
        ICmndVm PasteCommand { get; }
        ICmndVm RemoveCmnd { get; }
        ICmndVm MoveUpCmnd { get; }
        ICmndVm MoveDownCmnd { get; }
        bool IsTreeValid { get; }
        string LocalizedErrorMessage { get; }
        ILocalizableString RawErrorMessage { get; }
        /// <summary>
        /// Error and the string indexer have the same shapes as the members of IDataErrorInfo.
        /// </summary>
        string Error { get; }
        string this[string propertyName] { get; }
        void HandleDoubleClick();
        IArchiveNode ArchiveNode { get; }
    }

    public interface IArchiveTreeVm : IArchiveNodeParentVm
    {
        IArchiveTree BusinessTree { get; }
        CollectionView ArchiveNodes { get; }
        bool IsTreeValid { get; }
        string ValidatorMessage { get; }
        ICmndVm StoreCmnd { get; }
        ICmndVm ShowSearchDialogCmnd { get; }
        IEnumerable<ICustomTreeCmndVm> CustomCmnds { get; }
        /// <summary>
        /// Unlike CustomCmnds, this one is typed as plain ICmndVm.
        /// </summary>
        IEnumerable<ICmndVm> AllCmnds { get; }
        ISearchControlVm SearchDialog { get; }
    }

    public interface IBoolParameterVm : IParameterVm
    {
        bool Value { get; set; }
    }

    /// <summary>
    /// Adds display text and a tooltip to WPF's ICommand, so a view can label a button or menu item
    /// from the command alone.
    /// </summary>
    public interface ICmndVm : ICommand
    {
        string Text { get; }
        string ToolTip { get; }
    }

    public interface ICustomNodeCmndVm : ICmndVm
    {
        ICustomNodeCommandDescription CommandDescription { get; }
    }

    public interface ICustomTreeCmndVm : ICmndVm
    {
        ICustomTreeCommandDescription CommandDescription { get; }
    }

    public interface IDateTimeParameterVm : IParameterVm
    {
        DateTime Value { get; set; }
        DateTimeDisplayMode DisplayMode { get; }
    }

    public interface IEnumParameterVm : IParameterVm
    {
        /// <summary>
        /// Set from one of the IEnumValueVm items in PossibleValues.
        /// </summary>
        IEnumValueVm Value { get; set; }
        CollectionView PossibleValues { get; }
    }

    /// <summary>
    /// Has the same members as ILocalizedStringValueVm but is a separate type, so enum and
    /// string-list values cannot be mixed up.
    /// </summary>
    public interface IEnumValueVm
    {
        string UnlocalizedValue { get; }
        string LocalizedValue { get; }
    }

    /// <summary>
    /// A string, so the view can hold text that is not yet a valid number.
    /// </summary>
    public interface IFloatParameterVm : IParameterVm
    {
        string Value { get; set; }
    }

    public interface IIntParameterVm : IParameterVm
    {
        string Value { get; set; }
    }

    public interface ILocalizedStringValueVm
    {
        string UnlocalizedValue { get; }
        string LocalizedValue { get; }
    }

    public interface ILongParameterVm : IParameterVm
    {
        string Value { get; set; }
    }

    /// <summary>
    /// Comparable so that groups can be sorted, with Order exposed beside the name.
    /// </summary>
    public interface IParameterGroupVm : IComparable<IParameterGroupVm>
    {
        event PropertyChangedEventHandler PropertyChanged;
        int Order { get; }
        string Name { get; }
        List<IParameterVm> AllParameters { get; }
        bool IsTreeValid { get; }
        string LocalizedErrorMessage { get; }
        ILocalizableString RawErrorMessage { get; }
        IParameterGroup BusinessGroup { get; }
    }

    /// <summary>
    /// Each value kind in this file extends this shared base, which gives it a name, an order,
    /// validity and state flags.
    /// </summary>
    public interface IParameterVm : IComparable<IParameterVm>
    {
        event PropertyChangedEventHandler PropertyChanged;
        string Name { get; }
        string TrailingText { get; }
        ImageSource Image { get; }
        int Order { get; }
        bool IsTreeValid { get; }
        ILocalizableString RawErrorMessage { get; }
        bool IsActive { get; set; }
        bool IsVisible { get; }
        bool IsEnabled { get; }
        bool IsChoiceButtonVisible { get; }
        string ChoiceGroupId { get; }
        bool IsReadOnly { get; }
    }

    public interface IStringListParameterVm : IParameterVm
    {
        /// <summary>
        /// Set from one of the items in PossibleValues.
        /// </summary>
        ILocalizedStringValueVm Value { get; set; }
        CollectionView PossibleValues { get; }
    }

    public interface IStringParameterVm : IParameterVm
    {
        string Value { get; set; }
        int MaxLength { get; }
        bool IsMultiLine { get; }
    }

    public interface IUlongParameterVm : IParameterVm
    {
        string Value { get; set; }
    }
}
