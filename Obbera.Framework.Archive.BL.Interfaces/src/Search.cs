/*
 * Describes search over an archive tree. Per-parameter filters mirror the parameter description
 * types, a name filter offers selectable string match modes, group filters look filters up by
 * parameter description, and queries take a tree and return the matching nodes as a list. Filters
 * expose IsDoNotCare, numeric filters keep bounds in both user and raw form, and ITreeSearch
 * brings settings, a search command, custom commands and observable results together.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Obbera.Framework.Archive.BL.Interfaces.Commands;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;

namespace Obbera.Framework.Archive.BL.Interfaces.Search
{
    public interface IBoolFilter : IParameterFilter
    {
        /// <summary>
        /// Value is bool?, so besides true and false it can be null; IsDoNotCare is read-only here.
        /// </summary>
        bool? Value { get; set; }
        IBoolParameterDescription Description { get; }
        bool IsMatch(bool bToCheck);
        bool IsDoNotCare { get; }
    }

    /// <summary>
    /// Case sensitivity is passed in on each call, so one mode object can serve both settings; Name
    /// is its display text.
    /// </summary>
    public interface IStringFilterMode
    {
        bool IsMatch(string strValue, string strSearchExpression, bool bCaseSensitive);
        string Name { get; }
    }

    public interface IDateTimeFilter : IParameterFilter
    {
        IDateTimeParameterDescription Description { get; }
        /// <summary>
        /// Each bound is nullable, so a filter can set one bound without the other.
        /// </summary>
        DateTime? LowerBound { get; set; }
        DateTime? UpperBound { get; set; }
        bool IsMatch(DateTime toCheck);
        bool IsDoNotCare { get; }
    }

    /// <summary>
    /// Unlike the numeric filters, IsDoNotCare is settable here, and IsMatch compares a string
    /// against the choices in PossibleValues.
    /// </summary>
    public interface IEnumFilter : IParameterFilter
    {
        IEnumParameterDescription Description { get; }
        string[] PossibleValues { get; }
        string Value { get; set; }
        bool IsDoNotCare { get; set; }
        bool IsMatch(string strValue);
    }

    /// <summary>
    /// Holds one INodeFilter per node description, stored with SetFilter and read back with
    /// GetFilter. ResultDescription names the node description the query returns.
    /// </summary>
    public interface IExtendedSearchQuery : ISearchQuery
    {
        IArchiveNodeDescription ResultDescription { get; set; }
        INodeFilter GetFilter( IArchiveNodeDescription nodeDescription);
        void SetFilter(IArchiveNodeDescription nodeDescription, INodeFilter filter);
        List<IArchiveNode> Execute(IArchiveTree tree);
    }

    /// <summary>
    /// Records a match flag per node description through SetMatch; GetCopy returns a separate
    /// IMatchingResult, so one state can be kept while another is changed.
    /// </summary>
    public interface IMatchingResult
    {
        void SetMatch(IArchiveNodeDescription nodeDescription, bool bMatch);
        bool IsAllFiltersMatch { get; }
        List<IArchiveNode> ResultList { get; }
        IMatchingResult GetCopy();
    }

    /// <summary>
    /// User-facing bounds sit next to raw bounds, matching GetUserValue/GetRawValue on
    /// IFloatParameterDescription. IsMatch takes float?, while the int, long and ulong filters take
    /// a value that cannot be null.
    /// </summary>
    public interface IFloatFilter : IParameterFilter
    {
        IFloatParameterDescription Description { get; }
        float? LowerBoundUser { get; set; }
        float? UpperBoundUser { get; set; }
        float? UpperBound { get; set; }
        float? LowerBound { get; set; }
        bool IsMatch(float? fToCheck);
        bool IsDoNotCare { get; }
    }

    /// <summary>
    /// Same shape as the float filter, with nullable Int32 bounds in user and raw form.
    /// </summary>
    public interface IIntFilter : IParameterFilter
    {
        IIntParameterDescription Description { get; }
        Int32? LowerBoundUser { get; set; }
        Int32? UpperBoundUser { get; set; }
        Int32? LowerBound { get; set; }
        Int32? UpperBound { get; set; }
        bool IsMatch(Int32 iToCheck);
        bool IsDoNotCare { get; }
    }

    /// <summary>
    /// Long counterpart, with nullable Int64 bounds in user and raw form.
    /// </summary>
    public interface ILongFilter : IParameterFilter
    {
        ILongParameterDescription Description { get; }
        Int64? LowerBoundUser { get; set; }
        Int64? UpperBoundUser { get; set; }
        Int64? LowerBound { get; set; }
        Int64? UpperBound { get; set; }
        bool IsMatch(Int64 iToCheck);
        bool IsDoNotCare { get; }
    }

    /// <summary>
    /// Has the same matching members as IStringFilter but no Description and no IParameterFilter
    /// base, since it matches node names rather than a parameter.
    /// </summary>
    public interface INodeNameFilter
    {
        string SearchExpression { get; set; }
        bool IsCaseSensitive { get; set; }
        IStringFilterMode SearchMode { get; set; }
        IStringFilterMode[] AllSearchModes { get; }
        bool IsMatch(string strValue);
        bool IsDoNotCare { get; }
    }

    /// <summary>
    /// Order, Name and TrailingText mirror the fields of the same names on IParameterDescription.
    /// </summary>
    public interface IParameterFilter
    {
        int Order { get; }
        string Name { get; }
        string TrailingText { get; }
    }

    /// <summary>
    /// Mirrors IParameterGroup: nine typed filter collections, with ContainsFilter and GetFilter
    /// overloaded by parameter description type.
    /// </summary>
    public interface IParameterGroupFilter
    {
        int Order { get; }
        string DescriptionName { get; }
        bool IsDoNotCare { get; }
        IEnumerable<IBoolFilter> BoolParameters { get; }
        IEnumerable<IDateTimeFilter> DateTimeParameters { get; }
        IEnumerable<IEnumFilter> EnumParameters { get; }
        IEnumerable<IFloatFilter> FloatParameters { get; }
        IEnumerable<IIntFilter> IntParameters { get; }
        IEnumerable<ILongFilter> LongParameters { get; }
        IEnumerable<IStringFilter> StringParameters { get; }
        IEnumerable<IStringListFilter> StringListParameters { get; }
        IEnumerable<IUlongFilter> UlongParameters { get; }
        bool ContainsFilter(IBoolParameterDescription description);
        bool ContainsFilter(IDateTimeParameterDescription description);
        bool ContainsFilter(IEnumParameterDescription description);
        bool ContainsFilter(IFloatParameterDescription description);
        bool ContainsFilter(IIntParameterDescription description);
        bool ContainsFilter(ILongParameterDescription description);
        bool ContainsFilter(IStringParameterDescription description);
        bool ContainsFilter(IStringListParameterDescription description);
        bool ContainsFilter(IUlongParameterDescription description);
        IBoolFilter GetFilter(IBoolParameterDescription description);
        IDateTimeFilter GetFilter(IDateTimeParameterDescription description);
        IEnumFilter GetFilter(IEnumParameterDescription description);
        IFloatFilter GetFilter(IFloatParameterDescription description);
        IIntFilter GetFilter(IIntParameterDescription description);
        ILongFilter GetFilter(ILongParameterDescription description);
        IStringFilter GetFilter(IStringParameterDescription description);
        IStringListFilter GetFilter(IStringListParameterDescription description);
        IUlongFilter GetFilter(IUlongParameterDescription description);
    }

    public interface ISearchResultNode
    {
        IArchiveNode ArchiveNode { get; }
        /// <summary>
        /// Settable so each result can be selected individually.
        /// </summary>
        bool IsSelected { get; set; }
    }

    public interface ISearchSettings
    {
        string SimpleSearchExpression { get; set; }
        IArchiveNodeDescription SelectedResultDescription { get; set; }
        /// <summary>
        /// ActiveNodeFilters lists the node filters currently in use, and GetNodeFilter finds the
        /// filter for a single node description.
        /// </summary>
        IEnumerable<INodeFilter> ActiveNodeFilters { get; }
        INodeFilter GetNodeFilter(IArchiveNodeDescription nodeDescription);
    }

    public interface ISearchQuery
    {
        /// <summary>
        /// Returns a List&lt;IArchiveNode&gt; for the given tree; IExtendedSearchQuery repeats this
        /// signature.
        /// </summary>
        List<IArchiveNode> Execute(IArchiveTree tree);
    }

    public interface IStringFilter : IParameterFilter
    {
        IStringParameterDescription Description { get; }
        string SearchExpression { get; set; }
        bool IsCaseSensitive { get; set; }
        IStringFilterMode SearchMode { get; set; }
        IStringFilterMode[] AllSearchModes { get; }
        bool IsMatch(string strValue);
        bool IsDoNotCare { get; }
    }

    /// <summary>
    /// Same shape as the enum filter: a string Value chosen from PossibleValues, with IsDoNotCare
    /// settable.
    /// </summary>
    public interface IStringListFilter : IParameterFilter
    {
        IStringListParameterDescription Description { get; }
        string[] PossibleValues { get; }
        string Value { get; set; }
        bool IsDoNotCare { get; set; }
        bool IsMatch(string strValue);
    }

    public interface ITreeSearch
    {
        /// <summary>
        /// An ObservableCollection raises CollectionChanged as results are added or removed, so
        /// bound views update without being refreshed by hand.
        /// </summary>
        ObservableCollection<ISearchResultNode> Results { get; }
        IStaticTextCmnd SearchCmnd { get; }
        ISearchSettings Settings { get; }
        IEnumerable<ICustomTreeCmnd> CustomCmnds { get; }
    }

    /// <summary>
    /// Ulong counterpart of the integer filters, with nullable ulong bounds in user and raw form.
    /// </summary>
    public interface IUlongFilter : IParameterFilter
    {
        IUlongParameterDescription Description { get; }
        ulong? LowerBoundUser { get; set; }
        ulong? UpperBoundUser { get; set; }
        ulong? LowerBound { get; set; }
        ulong? UpperBound { get; set; }
        bool IsMatch(ulong iToCheck);
        bool IsDoNotCare { get; }
    }
}
