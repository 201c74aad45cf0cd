namespace Obbera.Modules.Instrument
{
    using GalteDor;

    /// <summary>
    /// Interaction logic for PasswordDlg.xaml
    /// </summary>
    public partial class PasswordDlg : ObberaDialog
    {
        public PasswordDlg()
        {
            InitializeComponent();
        }
    }
}
