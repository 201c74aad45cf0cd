/*
 * A WPF user control whose entire content is declared in its paired XAML markup.
 */
using System.Windows.Controls;

namespace Obbera.Modules.Instrument.Soldalin.ConfigurationPages
{
    /// <summary>
    /// Interaction logic for ConfigSoldalin.xaml
    /// </summary>
    public partial class ConfigSoldalin : UserControl
    {
        public ConfigSoldalin()
        {
            // Builds the XAML-declared elements; without this call the control shows nothing.
            InitializeComponent();
        }
    }
}
