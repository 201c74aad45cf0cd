/*
 * Dialog code-behind that forwards tree selection changes to the ExplorerDlgViewModel, which must
 * be the dialog's DataContext.
 */
using System.Windows;

namespace Obbera.Modules
{
    public partial class ExplorerDlg
    {
        public ExplorerDlg()
        {
            InitializeComponent();
        }

        private void OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            ((ExplorerDlgViewModel)DataContext).OnSelectedItemChanged(sender, e);
        }
    }
}
