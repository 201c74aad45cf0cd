/*
 * Code-behind for the instrument 560 settings tab that builds its XAML content and then applies
 * the style resource keyed by the ObberaTabItem type.
 */
using System.Windows;
using GalteDor;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    public partial class TabPageInstrument560 : ObberaTabItem
    {
        public TabPageInstrument560()
        {
            InitializeComponent();
            Style = (Style)TryFindResource(typeof(ObberaTabItem));
        }
    }
}
