/*
 * Code-behind for ReportTemplateView, whose markup hosts one TDesignControl from the report
 * assembly; the constructor only loads that markup.
 */
using System.Windows.Controls;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.Library.Measurement;
using Obbera.Modules.Interfaces;
using Obbera.Report;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    /// <summary>
    /// Interaction logic for ReportDesignerView.xaml
    /// </summary>
    public partial class ReportTemplateView : UserControl
    {
        public ReportTemplateView()
        {
            InitializeComponent();
        }
    }
}
