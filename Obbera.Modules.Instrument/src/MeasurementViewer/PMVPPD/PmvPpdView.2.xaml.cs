/*
 * Code-behind for the PMV/PPD view; its constructor only loads the XAML-defined content, including
 * the named line chart.
 */
using System.Windows.Controls;
using Obbera.Library.Measurement;
using GalteDor.Controls.LineChart;

namespace Obbera.Modules.Instrument.MeasurementViewer.PMVPPD
{
    /// <summary>
    /// Interaktionslogik für PmvPpdView.xaml
    /// </summary>
    internal partial class PmvPpdView : UserControl
    {
        public PmvPpdView()
        {
            InitializeComponent();
        }
    }
}
