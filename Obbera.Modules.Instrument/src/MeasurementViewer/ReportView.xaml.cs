/*
 * Code-behind for the report display view, whose markup is an empty grid; its constructor does
 * nothing beyond loading that markup.
 */
namespace Obbera.Modules.Instrument.MeasurementViewer
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ReportView.xaml
    /// </summary>
    public partial class ReportView : UserControl
    {
        public ReportView()
        {
            InitializeComponent();
        }
    }
}
