/*
 * WPF user control code-behind; construction only loads the control's XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Obbera.Modules.Instrument.TabPagesConfiguration
{
    /// <summary>
    /// Interaction logic for PrinterTextsVellevia.xaml
    /// </summary>
    public partial class PrinterTextsVellevia : UserControl
    {
        public PrinterTextsVellevia()
        {
            // Builds the markup-declared elements; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
