/*
 * Code-behind for the adjustment dialog; it builds the XAML content and passes grid cell edits on
 * to the view model.
 */
using System.Windows.Controls;
using GalteDor;

namespace Obbera.Modules.Instrument.TabPagesConfiguration
{
    /// <summary>
    /// Interaktionslogik für AdjustmentDlg.xaml
    /// </summary>
    public partial class AdjustmentDlg
    {
        public AdjustmentDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// DataContext must be an AdjustmentDlgViewModel, or the cast throws.
        /// </summary>
        private void OnCellUpdated(object sender, Infragistics.Windows.DataPresenter.Events.CellUpdatedEventArgs e)
        {
            ((AdjustmentDlgViewModel)DataContext).OnAdjustmentValuesChanged(sender, e);
        }
    }
}
