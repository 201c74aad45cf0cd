/*
 * Code-behind that loads the unit tab's XAML, applies the style keyed by the ObberaTabItem type,
 * and relays selection changes to TabPageUnitRefrigerantViewModel, which marks the page changed.
 */
using System.Windows.Controls;
using Obbera.Application.Interfaces;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    /// <summary>
    /// Interaktionslogik für TabPageUnitRefrigerant.xaml
    /// </summary>
    public partial class TabPageUnitRefrigerant
        : GalteDor.ObberaTabItem
    {
        public TabPageUnitRefrigerant()
        {
            InitializeComponent();

            this.Style = (System.Windows.Style)
                this.TryFindResource(typeof(GalteDor.ObberaTabItem));
        }

        /// <summary>
        /// DataContext must be a TabPageUnitRefrigerantViewModel; anything else makes this handler
        /// throw.
        /// </summary>
        private void OnSelectionChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            ((TabPageUnitRefrigerantViewModel)DataContext).OnSelectionChanged();
        }
    }
}
