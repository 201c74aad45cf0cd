/*
 * Describes the data layer of an archive tree: a set of node descriptions with one root, the child
 * kinds each node description allows, the operations it supports, and its parameter groups. Each
 * parameter group in turn collects parameter description data of nine types, one Add overload and
 * one read sequence per type.
 */
using System.Collections.Generic;

namespace Obbera.Framework.Archive.DA.Interfaces.Description
{
    public interface IArchiveTreeDescriptionData
    {
        /// <summary>
        /// The root description is settable, so it is assigned on its own and not through Add.
        /// </summary>
        IArchiveNodeDescriptionData RootNodeDescription { get; set; }
        IEnumerable<IArchiveNodeDescriptionData> NodeDescriptions { get; }
        bool IsManualSort { get; }
        void Add(IArchiveNodeDescriptionData nodeDescriptionData);
        IArchiveNodeDescriptionData GetNodeDescription(string name);
    }

    public interface IArchiveNodeDescriptionData
    {
        int Id { get; }
        string Name { get; }
        string NodeDefaultName { get; }
        int MaxLengthName { get; }
        int MaxChildren { get; }
        bool IsAddSupported { get; }
        bool IsCutSupported { get; }
        bool IsCopySupported { get; }
        bool IsRemoveSupported { get; }
        int MaxNesting { get; }
        bool IsUsedInSearch { get; }
        void Add(IParameterGroupDescriptionData parameterGroupDescription);
        IEnumerable<IParameterGroupDescriptionData> ParameterGroups { get; }
        /// <summary>
        /// Allowed children are added one at a time and read back as a sequence.
        /// </summary>
        void AddAllowedChild(IArchiveNodeDescriptionData archiveNodeDescription);
        IEnumerable<IArchiveNodeDescriptionData> AllowedChildren { get; }
    }

    public interface IParameterGroupDescriptionData
    {
        /// <summary>
        /// ParameterGroupDescription fixes id, order and name when it builds its data object; they
        /// are read-only here.
        /// </summary>
        int Id { get; }
        int Order { get; }
        string Name { get; }
        /// <summary>
        /// ParameterGroupDescription calls one of these overloads with each new parameter's data
        /// right after building it; the overload is chosen by the static type of that data.
        /// </summary>
        void Add(IBoolParameterDescriptionData boolParameter);
        void Add(IDateTimeParameterDescriptionData dateTimeParameter);
        void Add(IEnumParameterDescriptionData enumParameter);
        void Add(IFloatParameterDescriptionData floatParameter);
        void Add(IIntParameterDescriptionData intParameter);
        void Add(ILongParameterDescriptionData longParameter);
        void Add(IStringParameterDescriptionData stringParameter);
        void Add(IStringListParameterDescriptionData stringListParameter);
        void Add(IUlongParameterDescriptionData ulongParameter);
        IEnumerable<IBoolParameterDescriptionData> BoolParameters { get; }
        IEnumerable<IDateTimeParameterDescriptionData> DateTimeParameters { get; }
        IEnumerable<IEnumParameterDescriptionData> EnumParameters { get; }
        IEnumerable<IFloatParameterDescriptionData> FloatParameters { get; }
        IEnumerable<IIntParameterDescriptionData> IntParameters { get; }
        IEnumerable<ILongParameterDescriptionData> LongParameters { get; }
        IEnumerable<IStringParameterDescriptionData> StringParameters { get; }
        IEnumerable<IStringListParameterDescriptionData> StringListParameters { get; }
        IEnumerable<IUlongParameterDescriptionData> UlongParameters { get; }
    }
}
