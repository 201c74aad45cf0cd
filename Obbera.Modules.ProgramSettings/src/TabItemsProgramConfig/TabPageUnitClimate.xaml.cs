/*
 * Code-behind for the climate units tab page: it loads the XAML, then applies the style found for
 * the ObberaTabItem type.
 */
using System.Windows;
using System.Windows.Controls;
using System.Resources;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    /// <summary>
    /// Interaktionslogik für TabPageUnitClimate.xaml
    /// </summary>
    public partial class TabPageUnitClimate : GalteDor.ObberaTabItem
    {
        public TabPageUnitClimate()
        {
            InitializeComponent();
            // If no such style resource is found, TryFindResource returns null and the page keeps
            // its default style.
            this.Style = (Style)TryFindResource(typeof(GalteDor.ObberaTabItem));
        }
    }
}
