/*
 * Tab page that loads its markup-defined content and then takes the style resource registered
 * under the base tab item type.
 */
using System.Windows.Controls;
using Obbera.Application.Interfaces;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    /// <summary>
    /// Interaktionslogik für TabPageInstrumentsEasyEmission.xaml
    /// </summary>
    public partial class TabPageInstrumentsEasyEmission
        : GalteDor.ObberaTabItem
    {
        public TabPageInstrumentsEasyEmission()
        {
            InitializeComponent();

            // If no resource matches, TryFindResource returns null and the page falls back to its
            // default style.
            this.Style = (System.Windows.Style)
                this.TryFindResource(typeof(GalteDor.ObberaTabItem));
        }
    }
}
