/*
 * Code-behind for the report designer's save panel, whose markup is an empty grid; its constructor
 * only loads that markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Obbera.Modules.Instrument.MeasurementViewer.ReportDesigner
{
    /// <summary>
    /// Interaction logic for ReportDesignerTopSavePanel.xaml
    /// </summary>
    public partial class ReportDesignerTopSavePanel : UserControl
    {
        public ReportDesignerTopSavePanel()
        {
            InitializeComponent();
        }
    }
}
