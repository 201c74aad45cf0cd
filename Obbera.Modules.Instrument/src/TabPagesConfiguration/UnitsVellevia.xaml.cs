/*
 * Code-behind for a WPF user control that only loads its XAML markup in the constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace Obbera.Modules.Instrument.TabPagesConfiguration
{
    public partial class UnitsVellevia : UserControl
    {
        public UnitsVellevia()
        {
            InitializeComponent();
        }
    }
}
