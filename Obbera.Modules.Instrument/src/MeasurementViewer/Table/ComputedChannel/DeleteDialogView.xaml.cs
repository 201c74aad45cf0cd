/*
 * Code-behind for a WPF user control that only builds its XAML-defined content.
 */
using System.Windows.Controls;

namespace Obbera.Modules.Instrument.MeasurementViewer.Table.ComputedChannel
{
    public partial class DeleteDialogView : UserControl
    {
        public DeleteDialogView()
        {
            InitializeComponent();
        }
    }
}
