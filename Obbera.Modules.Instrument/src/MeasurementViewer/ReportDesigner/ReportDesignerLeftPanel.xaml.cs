/*
 * Code-behind for the report designer's left panel, whose markup stacks five image elements
 * vertically; it adds no behaviour beyond loading that markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Obbera.Modules.Instrument.MeasurementViewer.ReportDesigner
{
    /// <summary>
    /// Interaction logic for ReportDesignerLeftPanel.xaml
    /// </summary>
    public partial class ReportDesignerLeftPanel : UserControl
    {
        public ReportDesignerLeftPanel()
        {
            InitializeComponent();
        }
    }
}
