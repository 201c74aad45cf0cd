/*
 * User control code-behind that loads its XAML content and reports a changed unit choice to the
 * climate units tab; unlike the tab pages, it sets no style and no data context itself.
 */
using System.Windows;
using System.Windows.Controls;
using Common.Logging;
using Obbera.Base;
using Obbera.DataAccess.Interfaces;
using Obbera.Modules.Interfaces;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    /// <summary>
    /// Interaktionslogik für ControlUnitsClimate.xaml
    /// </summary>
    public partial class ControlUnitsClimate : UserControl
    {
        public ControlUnitsClimate()
        {
            InitializeComponent();
        }

        private void OnSelectionChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            ((TabPageUnitClimateViewModel)DataContext).OnSelectionChanged();
        }

    }
}
