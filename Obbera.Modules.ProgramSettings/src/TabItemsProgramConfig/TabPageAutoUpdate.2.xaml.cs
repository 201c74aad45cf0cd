/*
 * Builds a tab page from its XAML markup, then gives it the style resource stored under the shared
 * tab item base type.
 */
using System.Windows.Controls;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    /// <summary>
    /// Interaktionslogik für TabPageAutoUpdate.xaml
    /// </summary>
    public partial class TabPageAutoUpdate
        : GalteDor.ObberaTabItem
    {
        public TabPageAutoUpdate()
        {
            InitializeComponent();

            // A failed lookup yields null, which leaves the page on its default style.
            this.Style = (System.Windows.Style)
                this.TryFindResource(typeof(GalteDor.ObberaTabItem));
        }
    }
}
