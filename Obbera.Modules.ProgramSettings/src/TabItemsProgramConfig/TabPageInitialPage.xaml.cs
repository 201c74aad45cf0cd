/*
 * Code-behind for the start-page settings tab that builds its XAML content and then applies the
 * style resource keyed by the ObberaTabItem type.
 */
using System.Windows;
using GalteDor;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    public partial class TabPageInitialPage : ObberaTabItem
    {
        public TabPageInitialPage()
        {
            InitializeComponent();
            Style = (Style)TryFindResource(typeof(ObberaTabItem));
        }
    }
}
