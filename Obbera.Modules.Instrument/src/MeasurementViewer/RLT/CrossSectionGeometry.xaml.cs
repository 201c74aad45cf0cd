/*
 * Pairs this control's Loaded and Unloaded events with ActivateNotification and
 * DeactivateNotification on the CrossSectionViewModel of an RltViewModel DataContext, switching
 * its notifications on when the control loads and off when it unloads.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using Obbera.BusinessObjects.Measurement;
using Obbera.BusinessObjects.Measurement.Interfaces;
using ElnoRex.Interfaces;

namespace Obbera.Modules.Instrument.MeasurementViewer.RLT
{
    /// <summary>
    /// Interaction logic for CrossSectionGeometry.xaml
    /// </summary>
    public partial class CrossSectionGeometry : UserControl
    {
        #region Constructor

        public CrossSectionGeometry()
        {
            this.InitializeComponent();
        }

        #endregion


        #region GUI Events

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            RltViewModel viewModel = DataContext as RltViewModel;
            // A missing or differently typed DataContext yields null here, and activation is
            // skipped.
            if (viewModel != null)
            {
                viewModel.CrossSectionViewModel.ActivateNotification();
            }
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            RltViewModel viewModel = DataContext as RltViewModel;
            // Unloaded reads DataContext again, so if it changed after Loaded, deactivation goes
            // to the current view model rather than the one activated.
            if (viewModel != null)
            {
                viewModel.CrossSectionViewModel.DeactivateNotification();
            }
        }

        #endregion
    }
}
