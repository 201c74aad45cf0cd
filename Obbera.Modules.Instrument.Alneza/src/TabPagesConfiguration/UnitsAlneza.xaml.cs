/*
 * Code-behind for the units user control; the constructor only loads its markup through
 * InitializeComponent.
 */
using System.Windows.Controls;


namespace Obbera.Modules.Instrument.Alneza.TabPagesConfiguration
{
    /// <summary>
    /// Interaction logic for UnitsAlneza.xaml
    /// </summary>
    public partial class UnitsAlneza : UserControl
    {
        public UnitsAlneza()
        {
            InitializeComponent();
        }
    }
}
