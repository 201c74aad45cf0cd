/*
 * Code-behind for the measuring mode user control; the constructor only loads its markup through
 * InitializeComponent.
 */
using System.Windows.Controls;


namespace Obbera.Modules.Instrument.Alneza.TabPagesConfiguration
{
    /// <summary>
    /// Interaction logic for MeasureModeView.xaml
    /// </summary>
    public partial class MeasureModeView : UserControl
    {
        public MeasureModeView()
        {
            InitializeComponent();
        }
    }
}
