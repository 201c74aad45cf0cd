/*
 * Code-behind for the probe type user control; the constructor only loads its markup through
 * InitializeComponent.
 */
using System.Windows.Controls;


namespace Obbera.Modules.Instrument.Alneza.TabPagesConfiguration
{
    /// <summary>
    /// Interaction logic for ProbeTypeView.xaml
    /// </summary>
    public partial class ProbeTypeView : UserControl
    {
        public ProbeTypeView()
        {
            InitializeComponent();
        }
    }
}
