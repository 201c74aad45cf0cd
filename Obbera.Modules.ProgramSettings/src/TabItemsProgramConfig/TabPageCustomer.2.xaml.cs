/*
 * Code-behind for a settings tab page that builds its XAML content and then applies the style
 * resource keyed by the ObberaTabItem type.
 */
using System.Windows;
using GalteDor;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    public partial class TabPageCustomer : ObberaTabItem
    {
        public TabPageCustomer()
        {
            InitializeComponent();
            Style = (Style)TryFindResource(typeof(ObberaTabItem));
        }
    }
}
