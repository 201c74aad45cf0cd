/*
 * Defines a runtime parameter group, which holds one parameter collection per value kind and finds
 * a parameter by its description, next to the group description that builds those descriptions
 * through typed Create methods. The same file declares where images are resolved, the node and
 * tree command contracts, node converters, the date-time display mode and one validator per
 * parameter kind. Every validator exposes a single GetError that returns an ILocalizableString, so
 * its messages stay localizable.
 */
using System.Collections.Generic;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.DA.Interfaces.Description;
using Obbera.Library.Measurement;

namespace Obbera.Framework.Archive.BL.Interfaces
{
    /// <summary>
    /// Nine typed collections, one per parameter kind. ContainsParameter and GetParameter are
    /// overloaded on the description type, so the description object is the lookup key and overload
    /// resolution picks the collection.
    /// </summary>
    public interface IParameterGroup
    {
        int Id { get; }
        int Order { get; }
        string Name { get; }
        IParameterGroupDescription Description { get; }
        IEnumerable<IBoolParameter> BoolParameters { get; }
        IEnumerable<IDateTimeParameter> DateTimeParameters { get; }
        IEnumerable<IEnumParameter> EnumParameters { get; }
        IEnumerable<IFloatParameter> FloatParameters { get; }
        IEnumerable<IIntParameter> IntParameters { get; }
        IEnumerable<ILongParameter> LongParameters { get; }
        IEnumerable<IStringParameter> StringParameters { get; }
        IEnumerable<IStringListParameter> StringListParameters { get; }
        IEnumerable<IUlongParameter> UlongParameters { get; }
        /// <summary>
        /// Calling ContainsParameter before GetParameter means the caller never depends on what
        /// GetParameter does for a description the group lacks.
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
    }
}

namespace Obbera.Framework.Archive.BL.Interfaces.Description
{
    /// <summary>
    /// None is the first member, so an unassigned ResourceType field holds the value None.
    /// </summary>
    public enum ResourceType
    {
        None,
        Application,
        ApplicationMdiSymbolBar,
        Theme,
        Drawing
    }

    public interface IParameterGroupDescription
    {
        int Id { get; }
        int Order { get; }
        string Name { get; }
        bool HasParameters { get; }
        /// <summary>
        /// Unlike HasParameters, this flag also depends on the visibility of the parameters.
        /// </summary>
        bool HasOnlyStaticInvisibleParameters { get; }
        IParameterGroupDescriptionData Data { get; }
        IEnumerable<IBoolParameterDescription> BoolParameters { get; }
        IEnumerable<IDateTimeParameterDescription> DateTimeParameters { get; }
        IEnumerable<IEnumParameterDescription> EnumParameters { get; }
        IEnumerable<IFloatParameterDescription> FloatParameters { get; }
        IEnumerable<IIntParameterDescription> IntParameters { get; }
        IEnumerable<ILongParameterDescription> LongParameters { get; }
        IEnumerable<IStringParameterDescription> StringParameters { get; }
        IEnumerable<IStringListParameterDescription> StringListParameters { get; }
        IEnumerable<IUlongParameterDescription> UlongParameters { get; }
        /// <summary>
        /// The returned group is passed as the last argument to the Create methods below.
        /// </summary>
        IChoiceGroupDescription CreateChoiceGroup();
        /// <summary>
        /// Every Create method starts with order, name, trailing text and image, then the
        /// kind-specific default and limits, then visibility, read-only, unique and choice group.
        /// The string variant puts cInvalidChars just before the choice group. There are Create
        /// methods for seven of the nine kinds; string-list and ulong descriptions have none on
        /// this interface.
        /// </summary>
        IBoolParameterDescription CreateBoolParameter(int iOrder, string strName, string strTrailingText, IImageDescription image, bool bDefault, IVisibilityDescription visibility, bool bReadOnly, bool bUnique, IChoiceGroupDescription choiceGroup);
        IDateTimeParameterDescription CreateDateTimeParameter(int iOrder, string strName, string strTrailingText, IImageDescription image, System.DateTime defaultVal, DateTimeDisplayMode eDisplayMode, IVisibilityDescription visibility, bool bReadOnly, bool bUnique, IChoiceGroupDescription choiceGroup);
        /// <summary>
        /// The constraint is struct, not Enum, so the compiler accepts any value type for T; the
        /// caller supplies the enum type through T and its default value as eDefault.
        /// </summary>
        IEnumParameterDescription CreateEnumParameter<T>(int iOrder, string strName, string strTrailingText, IImageDescription image, T eDefault, IVisibilityDescription visibility, bool bReadOnly, bool bUnique, IChoiceGroupDescription choiceGroup) where T : struct;
        IFloatParameterDescription CreateFloatParameter(int iOrder, string strName, string strTrailingText, IImageDescription image, float fMin, float fMax, int iPrecision, float fDefault, IVisibilityDescription visibility, bool bReadOnly, bool bUnique, IChoiceGroupDescription choiceGroup);
        /// <summary>
        /// The only Create method that takes a user-facing Unit; the overload above builds a float
        /// description without one.
        /// </summary>
        IFloatParameterDescription CreateFloatParameter(int iOrder, string strName, string strTrailingText, IImageDescription image, float fMin, float fMax, int iPrecision, float fDefault, Unit eUnitUser, IVisibilityDescription visibility, bool bReadOnly, bool bUnique, IChoiceGroupDescription choiceGroup);
        IIntParameterDescription CreateIntParameter(int iOrder, string strName, string strTrailingText, IImageDescription image, int iMin, int iMax, int iDefault, IVisibilityDescription visibility, bool bReadOnly, bool bUnique, IChoiceGroupDescription choiceGroup);
        ILongParameterDescription CreateLongParameter(int iOrder, string strName, string strTrailingText, IImageDescription image, long iMin, long iMax, long iDefault, IVisibilityDescription visibility, bool bReadOnly, bool bUnique, IChoiceGroupDescription choiceGroup);
        IStringParameterDescription CreateStringParameter(int iOrder, string strName, string strTrailingText, IImageDescription image, int iMaxLength, string strDefault, bool bMultiLine, IVisibilityDescription visibility, bool bReadOnly, bool bUnique, char[] cInvalidChars, IChoiceGroupDescription choiceGroup);
    }

    /// <summary>
    /// Node-level command: CanExecute and Execute both get the node, while Text, ToolTip and Image,
    /// with its ResourceType, supply what is shown for it.
    /// </summary>
    public interface ICustomNodeCommandDescription
    {
        bool CanExecute(IArchiveNode node);
        void Execute(IArchiveNode selectedNode);
        string Image { get; }
        ResourceType ImageResourceType { get; }
        string Text { get; }
        string ToolTip { get; }
    }

    /// <summary>
    /// Tree-level counterpart of the node command, taking the whole IArchiveTree instead of one
    /// node.
    /// </summary>
    public interface ICustomTreeCommandDescription
    {
        bool CanExecute(IArchiveTree tree);
        void Execute(IArchiveTree tree);
        string Image { get; }
        ResourceType ImageResourceType { get; }
        string Text { get; }
        string ToolTip { get; }
    }

    /// <summary>
    /// SourceDescription is the key that IArchiveNodeDescription uses to find this converter.
    /// CopyValues writes into a target node the caller passes in and returns nothing.
    /// </summary>
    public interface IArchiveNodeConverter
    {
        IArchiveNodeDescription SourceDescription { get; }
        void CopyValues(IArchiveNode sourceNode, IArchiveNode targetNode);
    }
}

namespace Obbera.Framework.Archive.BL.Interfaces.Description.Parameters
{
    /// <summary>
    /// The two modes differ only in whether seconds are shown; DateAndTime is the first member and
    /// so the default value.
    /// </summary>
    public enum DateTimeDisplayMode
    {
        DateAndTime,
        DateAndTimeAndSeconds
    }
}

namespace Obbera.Framework.Archive.BL.Interfaces.Validators
{
    /// <summary>
    /// The tree validator checks a whole IArchiveTree; each of the others checks one parameter of
    /// its own kind.
    /// </summary>
    public interface IArchiveTreeValidator { ILocalizableString GetError(IArchiveTree archiveTree); }
    public interface IBoolValidator { ILocalizableString GetError(IBoolParameter parameter); }
    public interface IDateTimeValidator { ILocalizableString GetError(IDateTimeParameter parameter); }
    public interface IEnumValidator { ILocalizableString GetError(IEnumParameter parameter); }
    public interface IFloatValidator { ILocalizableString GetError(IFloatParameter parameter); }
    public interface IIntValidator { ILocalizableString GetError(IIntParameter parameter); }
    public interface ILongValidator { ILocalizableString GetError(ILongParameter parameter); }
    public interface IStringValidator { ILocalizableString GetError(IStringParameter parameter); }
    public interface IStringListValidator { ILocalizableString GetError(IStringListParameter parameter); }
    public interface IUlongValidator { ILocalizableString GetError(IUlongParameter parameter); }
}
