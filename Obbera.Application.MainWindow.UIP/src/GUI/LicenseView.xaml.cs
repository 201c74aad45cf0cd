/*
 * Licence key dialog: the key fields pass their keys through the view model's input checks, and
 * the dialog's closing, by Cancel or otherwise, is the view model's cancel (which ends an expired
 * trial that still has no key).
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Obbera.Application.MainWindow.GUI
{
    /// <summary>
    /// Interaction logic for LicenseView.xaml
    /// </summary>
    public partial class LicenseView : UserControl
    {
        public LicenseView()
        {
            InitializeComponent();
            Loaded += (s, e) => Window.GetWindow(this).Closed += (ws, we) => ViewModel.OnLicenseCancelClicked();
        }

        private LicenseViewModel ViewModel
        {
            get { return (LicenseViewModel)DataContext; }
        }

        private void OnLicenseOnePreviewKeyDown(object sender, KeyEventArgs e) { ViewModel.OnLicenseOnePreviewKeyDown(sender, e); }
        private void OnLicenseTwoPreviewKeyDown(object sender, KeyEventArgs e) { ViewModel.OnLicenseTwoPreviewKeyDown(sender, e); }
        private void OnLicenseThreePreviewKeyDown(object sender, KeyEventArgs e) { ViewModel.OnLicenseThreePreviewKeyDown(sender, e); }
        private void OnLicenseFourPreviewKeyDown(object sender, KeyEventArgs e) { ViewModel.OnLicenseFourPreviewKeyDown(sender, e); }
    }
}
