/*
 * Constructs a tab page from its XAML, then looks up a style by the base class type and applies it
 * over the style given in the markup.
 */
using System.Windows.Controls;
using Obbera.Application.Interfaces;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    /// <summary>
    /// Interaktionslogik für TabPageLanguage.xaml
    /// </summary>
    public partial class TabPageLanguage
        : GalteDor.ObberaTabItem
    {
        public TabPageLanguage()
        {
            InitializeComponent();

            this.Style = (System.Windows.Style)
                this.TryFindResource(typeof(GalteDor.ObberaTabItem));
        }
    }
}
