/*
 * Hosts instrument-specific display order editors in a single stack panel and defines no behavior
 * of its own.
 */
namespace Obbera.Modules.Instrument.MeasurementViewer
{
    using System.Windows;
    using System.Windows.Controls;

    
    /// <summary>
    /// This User Control serves as a container for instrument specific display order editors.
    /// </summary>
    public partial class OnlineDisplayOrder : System.Windows.Controls.UserControl
    {
        public OnlineDisplayOrder()
        {
            InitializeComponent();
        }
    }
}
