/*
 * A WPF window whose constructor just loads the layout declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Obbera.Modules.Archive.ReportSelector {
    /// <summary>
    /// Interaction logic for ReportSelectorView.xaml
    /// </summary>
    public partial class ReportSelectorView : Window
    {
        public ReportSelectorView()
        {
            // Without this call, the window shows none of its XAML-declared content.
            InitializeComponent();
        }
    }
}
