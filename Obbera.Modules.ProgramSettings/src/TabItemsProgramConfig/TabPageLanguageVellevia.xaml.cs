/*
 * Sets up the device-language tab page from its XAML and applies the style resource keyed by the
 * ObberaTabItem type, when one is found.
 */
using System.Windows;
using GalteDor;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    /// <summary>
    /// Interaktionslogik für TabPageLanguageVellevia.xaml
    /// </summary>
    public partial class TabPageLanguageVellevia : ObberaTabItem
    {
        public TabPageLanguageVellevia()
        {
            InitializeComponent();
            this.Style = (Style)TryFindResource(typeof(ObberaTabItem));
        }
    }
}
