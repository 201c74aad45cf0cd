using GalteDor;

namespace Obbera.Modules.Backup
{
    /// <summary>
    /// Interaction logic for BackupDlg.xaml
    /// </summary>
    public partial class BackupDlg : ObberaDialog
    {
        public BackupDlg()
        {
            InitializeComponent();
        }
    }
}
