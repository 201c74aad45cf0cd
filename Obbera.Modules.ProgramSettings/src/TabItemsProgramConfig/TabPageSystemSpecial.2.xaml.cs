/*
 * Code-behind that loads the tab's XAML, then applies the style keyed by the ObberaTabItem type,
 * and passes each finished grid cell edit to its TabPageSystemSpecialViewModel.
 */
using System.Windows.Controls;
using Obbera.Application.Interfaces;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    /// <summary>
    /// Interaktionslogik für TabPageSystemSpecial.xaml
    /// </summary>
    public partial class TabPageSystemSpecial
        : GalteDor.ObberaTabItem
    {
        public TabPageSystemSpecial()
        {
            InitializeComponent();

            this.Style = (System.Windows.Style)
                this.TryFindResource(typeof(GalteDor.ObberaTabItem));
        }

        /// <summary>
        /// The cast assumes DataContext is a TabPageSystemSpecialViewModel; anything else makes
        /// this handler throw.
        /// </summary>
        private void OnFieldsChanged(object sender, System.Windows.Controls.DataGridCellEditEndingEventArgs e)
        {
            ((TabPageSystemSpecialViewModel)DataContext).OnFieldsChanged();
        }
    }
}
