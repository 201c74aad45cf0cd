using System.Windows.Controls;

namespace Obbera.Modules.Instrument.MeasurementViewer.WBGT
{
    /// <summary>
    /// The WBGT tab: the means of the three sensors and the two indices.
    /// </summary>
    public partial class WbgtView : UserControl
    {
        public WbgtView()
        {
            InitializeComponent();
        }
    }
}
