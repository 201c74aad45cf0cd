/*
 * Code-behind that only loads the markup docking a scrollable status area above the measurement
 * tree view.
 */
using System.Windows;
using System.Windows.Controls;
using Obbera.Framework.Archive.VM.Interfaces;

namespace Obbera.Modules.Explorer
{
    public partial class MeasurementTree : UserControl
    {
        public MeasurementTree()
        {
            InitializeComponent();
        }

        private void OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var tree = DataContext as MeasurementTreeTreeVm;
            if (tree != null)
            {
                tree.OnSelectedItemChanged(sender, e);
            }
        }
    }
}
