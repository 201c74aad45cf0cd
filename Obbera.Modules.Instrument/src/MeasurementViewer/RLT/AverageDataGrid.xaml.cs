/*
 * Ties the AverageDataViewModel notifications to this control's lifetime: Loaded calls
 * ActivateNotification and Unloaded calls DeactivateNotification on the RltViewModel found in
 * DataContext.
 */
using System.Windows;
using System.Windows.Controls;

namespace Obbera.Modules.Instrument.MeasurementViewer.RLT
{
    /// <summary>
    /// Interaction logic for AverageDataGrid.xaml
    /// </summary>
    public partial class AverageDataGrid : UserControl
    {
        #region Constructor

        public AverageDataGrid()
        {
            InitializeComponent();
        }

        #endregion


        #region GUI Events

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            RltViewModel viewModel = DataContext as RltViewModel;
            // DataContext is read when the event fires, not cached, so a null or non-RltViewModel
            // context makes the as cast return null and the call is skipped.
            if (viewModel != null)
            {
                viewModel.AverageDataViewModel.ActivateNotification();
            }
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            RltViewModel viewModel = DataContext as RltViewModel;
            if (viewModel != null)
            {
                viewModel.AverageDataViewModel.DeactivateNotification();
            }
        }

        #endregion

    }
}
