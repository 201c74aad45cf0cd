/*
 * Code-behind for the search panel. Once the control has loaded, keyboard focus goes to the simple
 * search text box, so typing can start at once.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace Obbera.Modules.Archive
{
    using Obbera.Framework.Archive.VM.Search;
    using GalteDor;

    /// <summary>
    /// Interaction logic for SearchControl.xaml
    /// </summary>
    public partial class SearchControl : UserControl
    {
        public SearchControl()
        {
            InitializeComponent();
        }

        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // first set focus on simple search textbox
            Keyboard.Focus(tbSimpleSearch);
        }

        // The view model's handlers take the events as they come.
        EasySoftSearchControlVm Vm { get { return (EasySoftSearchControlVm)DataContext; } }
        void tbSimpleSearch_PreviewKeyUp(object sender, KeyEventArgs e) { Vm.OnPreviewKeyUp(sender, e); }
        void Expander_Expanded(object sender, RoutedEventArgs e) { Vm.ExtendedSearchExpanded(sender, e); }
        void Expander_Collapsed(object sender, RoutedEventArgs e) { Vm.ExtendedSearchCollapsed(sender, e); }
        void lvResults_SelectionChanged(object sender, SelectionChangedEventArgs e) { Vm.ResultListView_SelectionChanged(sender, e); }
    }
}
