/*
 * Tab page built from XAML; after loading, it assigns the style found under the base tab item
 * type.
 */
using System.Windows.Controls;
using Obbera.Application.Interfaces;
using ElnoRex.Interfaces;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    /// <summary>
    /// Interaktionslogik für TabPageProgConfig.xaml
    /// </summary>
    public partial class TabPageProgConfig
        : GalteDor.ObberaTabItem
    {
        public TabPageProgConfig()
        {
            InitializeComponent();

            // Setting this after InitializeComponent overrides any Style given in the markup.
            this.Style = (System.Windows.Style)
                this.TryFindResource(typeof(GalteDor.ObberaTabItem));
        }
    }
}
