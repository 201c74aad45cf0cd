/*
 * Dialog that shows the search view model given as its data context. DataContext is set before
 * InitializeComponent so that bindings find it. Closing sets that view model's Visibility to
 * Hidden, which requires the context to be a SearchControlVm.
 */
using Obbera.Framework.Archive.VM.Search;
using GalteDor;
using System.Windows;
using System.ComponentModel;

namespace Obbera.Modules.Archive
{
    public partial class SearchWindow : ObberaDialog
    {

        public SearchWindow(object datacontext)
        {
            DataContext = datacontext;
            
            InitializeComponent();
        }
        void Window_Closing(object sender, CancelEventArgs e)
        {
            ((SearchControlVm)DataContext).Visibility = Visibility.Hidden;
        }

        void SearchControl_Loaded(object sender, RoutedEventArgs e)
        {
        }
       
    }
}
