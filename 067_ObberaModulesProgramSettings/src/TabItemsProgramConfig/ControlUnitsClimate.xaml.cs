/*
 * User control code-behind that only loads its XAML content; unlike the tab pages, it sets no
 * style and no data context itself.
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

    }
}
