using System.Windows.Controls;

namespace Obbera.Modules.Instrument.TabPagesConfiguration
{
    /// <summary>
    /// Interaction logic for PrinterTexts.xaml
    /// </summary>
    public partial class PrinterTexts : UserControl
    {
        public PrinterTexts()
        {
            InitializeComponent();
        }

    }
}
