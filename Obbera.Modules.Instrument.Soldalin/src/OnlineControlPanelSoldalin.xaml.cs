/*
 * Code-behind for the online control panel, acting only when its DataContext is an
 * OnlineSoldalinViewModel; otherwise both handlers do nothing. On load it reassigns the customer
 * emissivity setting to refresh the bound box, and when the emissivity box reports a validation
 * error it sets the view model's input-error flag.
 */
using System.Windows;
using System.Windows.Controls;

namespace Obbera.Modules.Instrument.Soldalin
{
    /// <summary>
    /// Interaktionslogik für OnlineControlPanelSoldalin.xaml
    /// </summary>
    public partial class OnlineControlPanelSoldalin : UserControl
    {
        public OnlineControlPanelSoldalin()
        {
            this.InitializeComponent();
        }

        void OnUserControlLoaded(object sender, RoutedEventArgs e)
        {
            ForceUpdatingEmissivity();
        }
        
        void ForceUpdatingEmissivity()
        {
            //force the box to update the emisivity
            OnlineSoldalinViewModel viewModel = this.DataContext as OnlineSoldalinViewModel;
            if (viewModel != null)
            {
                //force updating...we do the trick of changing the status temporarily
                var tmpEmissivity = viewModel.EmissivityCustomerSetting;
                // Setting 0 before restoring the saved value leaves the setting unchanged overall
                // while making the restore a fresh assignment.
                viewModel.EmissivityCustomerSetting = 0;
                viewModel.EmissivityCustomerSetting = tmpEmissivity;
            }
        }

        private void OnEmissivityError(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            OnlineSoldalinViewModel viewModel = this.DataContext as OnlineSoldalinViewModel;
            // Only newly added errors set the flag, and nothing here resets it when errors are
            // removed.
            if (viewModel != null && e.Action == ValidationErrorEventAction.Added)
            {
                viewModel.EmissivityInputError = true;
            }
        }

    }
}
