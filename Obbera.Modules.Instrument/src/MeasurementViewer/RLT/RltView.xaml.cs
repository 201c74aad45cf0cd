/*
 * Code-behind for a WPF view that ties its view model's notifications to the view's lifetime:
 * loading activates them and unloading deactivates them. This only happens when the data context
 * is an RltViewModel; otherwise both handlers do nothing.
 */
using System.Windows;
namespace Obbera.Modules.Instrument.MeasurementViewer.RLT
{
    /// <summary>
    /// Interaction logic for RltView.xaml
    /// </summary>
    public partial class RltView
    {
        public RltView()
        {
            this.InitializeComponent();
        }

        private void OnUserControlLoaded(object sender, RoutedEventArgs e)
        {
            if (this.DataContext != null && this.DataContext is RltViewModel)
            {
                (this.DataContext as RltViewModel).ActivateNotification();
            }
        }

        /// <summary>
        /// Mirrors the load handler, so each activation on load has a matching deactivation.
        /// </summary>
        private void OnUserControlUnloaded(object sender, RoutedEventArgs e)
        {
            if (this.DataContext != null && this.DataContext is RltViewModel)
            {
                (this.DataContext as RltViewModel).DeactivateNotification();
            }
        }
    }
}
