/*
 * Code-behind for the pressure mode user control; the constructor only loads its markup through
 * InitializeComponent.
 */
using System.Windows.Controls;


namespace Obbera.Modules.Instrument.Alneza.TabPagesConfiguration
{
    /// <summary>
    /// Interaction logic for PressureModeView.xaml
    /// </summary>
    public partial class PressureModeView : UserControl
    {
        public PressureModeView()
        {
            InitializeComponent();
        }
    }
}
