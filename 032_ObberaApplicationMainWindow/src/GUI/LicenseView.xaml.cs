/*
 * Code-behind for a licence view whose markup holds only a help text block inside a border.
 */
using System.Windows;
using System.Windows.Controls;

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
        }
    }
}
