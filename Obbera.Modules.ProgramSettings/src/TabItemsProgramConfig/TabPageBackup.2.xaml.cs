/*
 * Code-behind for the backup tab that loads its XAML, applies the shared tab item style and hands
 * the browse click and selection change to the TabPageBackupViewModel that sets itself as
 * DataContext.
 */
using System.Windows.Controls;
using Common.Logging;
using Microsoft.Win32;
using Obbera.Application.Interfaces;
using Obbera.DataAccess.Interfaces;
using ElnoRex.Interfaces;
using Obbera.Modules.Interfaces;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    /// <summary>
    /// Interaktionslogik für TabPageBackup.xaml
    /// </summary>
    public partial class TabPageBackup
        : GalteDor.ObberaTabItem
    {
        public TabPageBackup()
        {
            InitializeComponent();

            // The style is keyed by the base type, and when none is found Style becomes null.
            this.Style = (System.Windows.Style)
                this.TryFindResource(typeof(GalteDor.ObberaTabItem));
        }

        /// <summary>
        /// The cast throws if DataContext is not a TabPageBackupViewModel.
        /// </summary>
        private void OnBrowseClicked(object sender, System.Windows.RoutedEventArgs e)
        {
            ((TabPageBackupViewModel)DataContext).OnBrowseClicked();
        }

        private void OnSelectionChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            ((TabPageBackupViewModel)DataContext).OnSelectionChanged();
        }
    }
}
