/*
 * Code-behind for the live display. Ctrl plus the mouse wheel over the scroll viewer becomes zoom
 * steps on the slider, and the slider's two-way binding carries each value to the view model's
 * Zoom.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Common.Logging;
using Obbera.BusinessObjects.Measurement;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    /// <summary>
    /// Interaction logic for OnlineDisplay.xaml
    /// </summary>
    public partial class OnlineDisplay : UserControl
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of OnlineDisplay
        /// </summary>
        public OnlineDisplay()
        {
            InitializeComponent();
        }

        #endregion

    
        private void OnScrollViewerPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Without Ctrl the event is left alone, so the viewer scrolls normally. With Ctrl it
            // is marked handled, so it does not also scroll, and each notch moves the slider by
            // SmallChange, 0.1.
            if ((Keyboard.Modifiers & ModifierKeys.Control) <= 0)
                return;

            e.Handled = true;
            ZoomSlider.Value += e.Delta > 0
                                    ? ZoomSlider.SmallChange
                                    : -ZoomSlider.SmallChange;
        }

    }
}
