/*
 * Code-behind for the report designer's top panel, whose markup holds a single combo box in a
 * grid; construction only loads that markup.
 */
using System.Windows.Controls;

using Obbera.BusinessObjects.Measurement.Interfaces;
using System.Windows;
using Obbera.Report;

namespace Obbera.Modules.Instrument.MeasurementViewer.ReportDesigner
{
    /// <summary>
    /// Interaction logic for ReportDesignerTopPanel.xaml
    /// </summary>
    public partial class ReportDesignerTopPanel : UserControl
    {
        public ReportDesignerTopPanel()
        {
            InitializeComponent();
        }
    }
}
