/*
 * Code-behind for the instrument language tab page: it loads the XAML and takes the tab item style
 * of its base type, while its data comes from the DataContext the view model assigns.
 */
using System.Windows;
using System.Windows.Controls;
using ElnoRex.Interfaces;
using Obbera.Modules.ProgramSettings.TabItemsProgramConfig;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    /// <summary>
    /// Interaction logic for TabPageLanguageVellevia.xaml
    /// </summary>
    public partial class TabPageLanguageVellevia : GalteDor.ObberaTabItem
    {
        public TabPageLanguageVellevia()
        {
            InitializeComponent();
            // Implicit styles are keyed on the exact type, so the style is looked up explicitly by
            // the base type.
            Style = (Style)TryFindResource(typeof(GalteDor.ObberaTabItem));
        }
    }
}
