/*
 * Tab page code-behind that loads its XAML and then applies the shared tab item style.
 */
using System.Windows;
using System.Windows.Controls;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    /// <summary>
    /// Interaction logic for TabPageAutoUpdateT480.xaml
    /// </summary>
    public partial class TabPageAutoUpdateT480 : GalteDor.ObberaTabItem
    {
        public TabPageAutoUpdateT480()
        {
            InitializeComponent();
            // The style is looked up by the base type because implicit styles match the exact type
            // only; if no style is found, Style is set to null.
            Style = (Style)TryFindResource(typeof(GalteDor.ObberaTabItem));
        }

        private void OnLanguageSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ((TabPageAutoUpdateT480ViewModel)DataContext).OnLanguageSelectionChanged();
        }
    }
}
