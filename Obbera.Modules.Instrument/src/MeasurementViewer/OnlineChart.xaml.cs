/*
 * Code-behind for the chart control. It exposes the inner C1Chart and builds CrossHair objects
 * from the grid, marker rectangle, popup and highlight ellipse declared in the markup. A
 * ChartModel DataContext is activated both when the control loads and whenever the DataContext
 * changes, so the same model can be activated more than once. The popup's two text boxes select
 * all their text on focus and on mouse release.
 */
namespace Obbera.Modules.Instrument.MeasurementViewer
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    
    /// <summary>
    /// OnlineChart
    /// </summary>
    public partial class OnlineChart : System.Windows.Controls.UserControl {
        
        public OnlineChart() {
            InitializeComponent();
        }
        
        /// <summary>
        /// Chart
        /// </summary>
        public C1.WPF.C1Chart.C1Chart Chart
        {
            get
            {
                return this.chart;
            }
        }
        
        /// <summary>
        /// CrossHair
        /// </summary>
        public CrossHair CrossHair
        {
            get
            {
                // Each read builds a new CrossHair over the same four elements, so two reads give
                // two separate objects.
                return new CrossHair(this.canvas, this.marker, this.markerPopup, this.markerHighlight);
            }
        }
        
        
        /// <summary>
        /// ChartDataContextChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChartDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Any other DataContext, including null, is ignored.
            var chartModel = this.DataContext as ChartModel;
            if (chartModel != null)
                chartModel.Activate();
        }

        /// <summary>
        /// ChartLoaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChartLoaded(object sender, RoutedEventArgs e)
        {
            var chartModel = this.DataContext as ChartModel;
            if (chartModel != null)
                chartModel.Activate();
        }

        private void TextBoxGotFocus(object sender, RoutedEventArgs e)
        {
            this.SelectTextBoxText(e.Source as System.Windows.Controls.TextBox);
        }

        private void TextBoxPreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // This also covers a click into a box that already has focus, where GotFocus is not
            // raised again.
            this.SelectTextBoxText(e.Source as System.Windows.Controls.TextBox);
        }

        private void SelectTextBoxText(System.Windows.Controls.TextBox textBox)
        {
            if (textBox != null)
                textBox.SelectAll();
        }
    }
}
