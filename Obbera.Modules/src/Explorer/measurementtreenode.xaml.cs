/*
 * Code-behind for one tree node, an image beside a label, that forwards a double-click on the
 * label to the node's bound model.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Obbera.Framework.Archive.VM.Interfaces;

namespace Obbera.Modules.Explorer
{
    public partial class MeasurementTreeNode : UserControl
    {
        public MeasurementTreeNode()
        {
            InitializeComponent();
        }

        private void Name_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The node must be bound to an IArchiveNodeVm: any other DataContext type throws here,
            // and a null DataContext fails on the call below.
            IArchiveNodeVm vm = (IArchiveNodeVm)DataContext;
            vm.HandleDoubleClick();
        }
    }
}
