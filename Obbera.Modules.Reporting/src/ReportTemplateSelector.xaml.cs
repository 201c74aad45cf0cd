/*
 * WPF user control code-behind whose only logic loads its XAML layout.
 */
namespace Obbera.Modules.Reporting
{
    using System.Windows.Controls;

    /// <summary>
    /// A report selector.
    /// </summary>
    public partial class ReportTemplateSelector : UserControl
    {
        public ReportTemplateSelector()
        {
            // Without this call, the XAML-declared content never appears.
            this.InitializeComponent();
        }
    }
}
