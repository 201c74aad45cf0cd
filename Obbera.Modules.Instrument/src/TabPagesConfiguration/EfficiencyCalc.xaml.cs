/*
 * Code-behind for an empty user control whose constructor only loads its XAML markup through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Obbera.Modules.Instrument.TabPagesConfiguration
{
    /// <summary>
    /// Interaction logic for EfficiencyCalc.xaml
    /// </summary>
    public partial class EfficiencyCalc : UserControl
    {
        public EfficiencyCalc()
        {
            InitializeComponent();
        }
    }
}
