/*
 * Describes the stored form of an archive node and of its parameter groups. A node holds its
 * description, name, sort index, state flags, groups and children, and can copy itself. A group
 * holds the stored value of each parameter and hands one out for a given description.
 */
using System.Collections.Generic;
using Obbera.Framework.Archive.DA.Interfaces.Description;

namespace Obbera.Framework.Archive.DA.Interfaces
{
    public interface IArchiveNodeData
    {
        IArchiveNodeDescriptionData Description { get; set; }
        string Name { get; set; }
        int ManualSortIndex { get; set; }
        bool IsRemoveSupported { get; set; }
        ModificationData Modification { get; set; }
        bool IsMarked { get; set; }
        IEnumerable<IParameterGroupData> ParameterGroups { get; }
        /// <summary>
        /// Children is a settable list, so the whole child collection can be replaced, not only
        /// edited.
        /// </summary>
        List<IArchiveNodeData> Children { get; set; }
        IArchiveNodeData CreateCopy(IPersistencyManager persistencyManager);
        void CopyValues(IParameterGroupData original, IParameterGroupDescriptionData description);
    }

    public interface IParameterGroupData
    {
        int DescriptionId { get; set; }
        IEnumerable<IBoolData> BoolParameters { get; }
        IEnumerable<IDateTimeData> DateTimeParameters { get; }
        IEnumerable<IEnumData> EnumParameters { get; }
        IEnumerable<IFloatData> FloatParameters { get; }
        IEnumerable<IIntData> IntParameters { get; }
        IEnumerable<ILongData> LongParameters { get; }
        IEnumerable<IStringData> StringParameters { get; }
        IEnumerable<IStringListData> StringListParameters { get; }
        IEnumerable<IUlongData> UlongParameters { get; }
        /// <summary>
        /// ParameterGroup calls these with the data part of each parameter description to get the
        /// stored value its parameter wraps; the overload is picked by the static type of the
        /// argument.
        /// </summary>
        IBoolData GetParameter(IBoolParameterDescriptionData description);
        IDateTimeData GetParameter(IDateTimeParameterDescriptionData description);
        IEnumData GetParameter(IEnumParameterDescriptionData description);
        IFloatData GetParameter(IFloatParameterDescriptionData description);
        IIntData GetParameter(IIntParameterDescriptionData description);
        ILongData GetParameter(ILongParameterDescriptionData description);
        IStringData GetParameter(IStringParameterDescriptionData description);
        IStringListData GetParameter(IStringListParameterDescriptionData description);
        IUlongData GetParameter(IUlongParameterDescriptionData description);
        void CopyValues(IParameterGroupData original, IParameterGroupDescriptionData description);
    }
}
