using System.Linq;
using Obbera.Base.StructureDescription;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Commands;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Modules.Interfaces;

namespace Obbera.Modules
{
    /// <summary>
    /// The node-type rules of a tree node's add menu (MeasurementTreeNodeVm.AddChildCommands), kept
    /// apart from the view model, which needs WPF.
    /// </summary>
    public static class AddChildCommandFilter
    {
        /// <summary>
        /// Node types that are never offered in the add menu.
        /// </summary>
        private static readonly NodeType[] s_notAddable =
        {
            NodeType.MeasFileNode, NodeType.ValuesFormat, NodeType.MeasPointValFound, NodeType.DateTimeFormat,
            NodeType.ResolutionValue, NodeType.TemperatureLimit, NodeType.ValVerFormat, NodeType.MeasChannelNode,
            NodeType.MeasSettings, NodeType.Measpoint, NodeType.SensorIndication, NodeType.ClimateEasySensors,
            NodeType.InternalSensor
        };

        /// <summary>
        /// Rejects add commands that create any of the thirteen listed node types. A type missing
        /// from the dictionary yields a null description, which blocks a command only if that
        /// command's own description is null.
        /// </summary>
        public static bool IsAllowedNodeCommand(IExplorer explorer, IAddCmnd command)
        {
            IObberaArchiveNodeDescription measurementNodeDes = null;
            return !s_notAddable.Any(type => command.NodeDescription == GetFrameworkNodeDescription(ref measurementNodeDes, explorer, type));
        }

        /// <summary>
        /// Looks up the type in the explorer's description dictionary and returns its framework
        /// description, or null. The ref argument is overwritten only on a hit, so across several
        /// calls it keeps the last description found.
        /// </summary>
        public static IArchiveNodeDescription GetFrameworkNodeDescription(ref IObberaArchiveNodeDescription measurementNodeDes, IExplorer explorer, NodeType type)
        {
            IArchiveNodeDescription measurementNodeDescription = null;

            if (explorer.ExplorerDescription.ObberaArchiveNodeDescriptions.ContainsKey(type))
            {
                measurementNodeDes = explorer.ExplorerDescription.ObberaArchiveNodeDescriptions[type];
                measurementNodeDescription = measurementNodeDes.FrameworkNodeDescription;
            }

            return measurementNodeDescription;
        }
    }
}
