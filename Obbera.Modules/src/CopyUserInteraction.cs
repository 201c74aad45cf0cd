using Obbera.Framework.Archive.BL.Interfaces.Commands;
using Obbera.Modules.Interfaces;

namespace Obbera.Modules
{
    /// <summary>
    /// Copies the marked nodes of one explorer's tree under the node the user selected in the
    /// other explorer's tree, through that node's paste-from-device (or paste-from-PC) command;
    /// without a selected node that takes them nothing is copied.
    /// </summary>
    public class CopyUserInteraction
    {
        public void InsertNodesWithUserInteraction(IArchiveExplorer archiveExplorer, IExplorer destinationExplorer,
            IExplorer sourceExplorer, MeasurementTreeTreeVm destinationTreeVm, bool fromDeviceToPc)
        {
            MeasurementTreeNodeVm target = destinationTreeVm.SelectedItemVM;
            if (target == null)
            {
                return;
            }
            ICustomNodeCmnd paste = fromDeviceToPc ? target.CopyMarkedNodesFromDeviceTree : target.CopyMarkedNodesFromPCTree;
            if (paste != null && paste.CanExecute(null))
            {
                paste.Execute(null);
            }
        }
    }
}
