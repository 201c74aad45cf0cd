/*
 * Tab page whose constructor first loads the XAML-declared content.
 */
using System.Windows.Controls;
using Obbera.Application.Interfaces;
using ElnoRex.Interfaces;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    /// <summary>
    /// Interaktionslogik für TabPageConfigure.xaml
    /// </summary>
    public partial class TabPageConfigure
        : GalteDor.ObberaTabItem
    {
        public TabPageConfigure()
        {
            InitializeComponent();

            // The style keyed by the base tab item type is applied after loading, so it replaces
            // any style set in the markup.
            this.Style = (System.Windows.Style)
                this.TryFindResource(typeof(GalteDor.ObberaTabItem));
        }
    }
}
