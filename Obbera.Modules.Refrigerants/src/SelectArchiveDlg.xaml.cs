/*
 * Code-behind for the archive selection dialog: it builds the view and forwards tree selection
 * changes to the view model held in DataContext.
 */
using System.Windows;
using System.Windows.Controls;

namespace Obbera.Modules.Refrigerants
{
    public partial class SelectArchiveDlg
    {
        public SelectArchiveDlg()
        {
            InitializeComponent();
        }

        private void OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            ((SelectArchiveDlgViewModel)DataContext).OnSelectedItemChanged(sender, e);
        }
    }
}
