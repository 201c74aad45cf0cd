/*
 * Declares the view-model contracts for an archive search control: a simple search expression, a
 * choice of result node description, per-node filters and a list of result nodes. Each node filter
 * holds a name filter and a view of parameter groups, and each group lists parameter filters.
 * Every parameter filter subtype adds the inputs its kind needs: a nullable flag, a pair of
 * bounds, a text pattern with a mode, or a chosen value among possible ones.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Search;

namespace Obbera.Framework.Archive.VM.Interfaces.Search
{
    public interface IBoolFilterVm : IParameterFilterVm
    {
        /// <summary>
        /// Nullable, so this filter can hold a third state besides true and false.
        /// </summary>
        bool? Value { get; set; }
    }

    public interface IDateTimeFilterVm : IParameterFilterVm
    {
        DateTime? LowerBound { get; set; }
        DateTime? UpperBound { get; set; }
    }

    public interface IEnumFilterVm : IParameterFilterVm
    {
        IEnumValueVm Value { get; set; }
        bool DoNotCare { get; set; }
        CollectionView PossibleValues { get; }
    }

    public interface IFloatFilterVm : IParameterFilterVm
    {
        /// <summary>
        /// Bounds are strings rather than floats, so implementations receive the raw text and must
        /// parse it themselves; the int, long and ulong filters follow the same pattern.
        /// </summary>
        string LowerBound { get; set; }
        string UpperBound { get; set; }
    }

    public interface IIntFilterVm : IParameterFilterVm
    {
        string LowerBound { get; set; }
        string UpperBound { get; set; }
    }

    public interface ILongFilterVm : IParameterFilterVm
    {
        string LowerBound { get; set; }
        string UpperBound { get; set; }
    }

    public interface INodeFilterVm
    {
        string DescriptionName { get; }
        INodeNameFilterVm Name { get; }
        bool HasParameters { get; }
        System.Windows.Data.CollectionView ParameterGroups { get; }
    }

    public interface INodeNameFilterVm
    {
        /// <summary>
        /// Mirrors IStringFilterVm's expression and mode pair, but is not a parameter filter.
        /// </summary>
        string FilterExpression { get; set; }
        List<IStringFilterModeVm> AllFilterModes { get; }
        IStringFilterModeVm SelectedFilterMode { get; set; }
        string Name { get; }
    }

    /// <summary>
    /// Comparable and ordered, so a list of filters can be sorted; how CompareTo uses Order is left
    /// to implementations.
    /// </summary>
    public interface IParameterFilterVm : IComparable<IParameterFilterVm>
    {
        int Order { get; }
        string Name { get; }
        string LabelTextLowerBound { get; }
        string LabelTextUpperBound { get; }
        string LabelTextDoNotCare { get; }
        string TrailingText { get; }
        /// <summary>
        /// Declared directly rather than by inheriting INotifyPropertyChanged, so code holding only
        /// this interface can still subscribe.
        /// </summary>
        event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The indexer and Error have the shape of IDataErrorInfo, which WPF binding validation
        /// queries for per-property error text, but this interface does not derive from it.
        /// </summary>
        string this[string propertyName] { get; }
        string Error { get; }
    }

    public interface IParameterGroupFilterVm : IComparable<IParameterGroupFilterVm>
    {
        string DescriptionName { get; }
        int Order { get; }
        List<IParameterFilterVm> AllParameters { get; }
    }

    public interface ISearchControlVm : INotifyPropertyChanged
    {
        IEnumerable<ICustomTreeCmndVm> CustomCmnds { get; }
        string LabelTextSimpleSearch { get; }
        string SimpleSearchExpression { get; set; }
        string LabelTextResultDescription { get; }
        string LabelTextSearchResults { get; }
        List<ISearchResultNodeDescriptionVm> AllResultNodeDescriptions { get; }
        ISearchResultNodeDescriptionVm SelectedResultNodeDescription { get; set; }
        string LabelTextFilters { get; }
        /// <summary>
        /// ObservableCollection raises change notifications, so a bound view follows added or
        /// removed filters and results without rebinding.
        /// </summary>
        ObservableCollection<INodeFilterVm> NodeFilters { get; }
        ObservableCollection<ISearchResultNodeVm> SearchResults { get; }
        Visibility Visibility { get; set; }
    }

    public interface ISearchResultNodeDescriptionVm
    {
        string Name { get; }
        ImageSource Image { get; }
        /// <summary>
        /// Links each result description to its business-layer description.
        /// </summary>
        IArchiveNodeDescription BusinessDescription { get; }
    }

    public interface ISearchResultNodeVm
    {
        string Name { get; }
        string TreePath { get; }
        bool IsSelected { get; set; }
        System.Windows.Media.ImageSource Image { get; }
        void HandleDoubleClick();
    }

    public interface IStringFilterModeVm
    {
        string Name { get; }
        /// <summary>
        /// Exposes the business-layer mode that this entry displays under Name.
        /// </summary>
        IStringFilterMode BusinessMode { get; }
    }

    public interface IStringFilterVm : IParameterFilterVm
    {
        string FilterExpression { get; set; }
        List<IStringFilterModeVm> AllFilterModes { get; }
        IStringFilterModeVm SelectedFilterMode { get; set; }
    }

    public interface IStringListFilterVm : IParameterFilterVm
    {
        /// <summary>
        /// Same shape as IEnumFilterVm, but the chosen value is a localized string.
        /// </summary>
        ILocalizedStringValueVm Value { get; set; }
        bool DoNotCare { get; set; }
        CollectionView PossibleValues { get; }
    }

    public interface IUlongFilterVm : IParameterFilterVm
    {
        string LowerBound { get; set; }
        string UpperBound { get; set; }
    }
}
