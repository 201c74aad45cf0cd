/*
 * Connects the initial-page tab's UI events to the view model held in DataContext. Each handler
 * drops the event arguments and calls the view model method of the same name, so any selection,
 * cell-edit or button logic lives in TabPageInitialPageViewModel.
 */
using System.Windows;
using System.Windows.Controls;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    /// <summary>
    /// Interaction logic for InitialPageControl.xaml
    /// </summary>
    public partial class InitialPageControl : UserControl
    {
        public InitialPageControl()
        {
            InitializeComponent();
        }

        private TabPageInitialPageViewModel ViewModel
        {
            // The cast needs DataContext to be a TabPageInitialPageViewModel. Any other object
            // makes every handler throw InvalidCastException, and a null DataContext makes each
            // call fail.
            get { return (TabPageInitialPageViewModel)DataContext; }
        }

        private void OnSelectedItemsChanged(object sender, RoutedEventArgs e) { ViewModel.OnSelectedItemsChanged(); }

        private void OnSelectedFavoritesChanged(object sender, RoutedEventArgs e) { ViewModel.OnSelectedFavoritesChanged(); }

        private void OnCellChanged(object sender, DataGridCellEditEndingEventArgs e) { ViewModel.OnCellChanged(); }

        private void OnAddOneClicked(object sender, RoutedEventArgs e) { ViewModel.OnAddOneClicked(); }

        private void OnDeleteOneClicked(object sender, RoutedEventArgs e) { ViewModel.OnDeleteOneClicked(); }

        private void OnUpClicked(object sender, RoutedEventArgs e) { ViewModel.OnUpClicked(); }

        private void OnDownClicked(object sender, RoutedEventArgs e) { ViewModel.OnDownClicked(); }

        private void OnDefaultClicked(object sender, RoutedEventArgs e) { ViewModel.OnDefaultClicked(); }
    }
}
