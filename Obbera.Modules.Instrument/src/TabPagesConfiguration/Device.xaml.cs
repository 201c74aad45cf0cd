/*
 * WPF user control code-behind whose only work is building its XAML-defined layout.
 */
using System.Windows.Controls;
using System.Windows;

namespace Obbera.Modules.Instrument.TabPagesConfiguration
{
    /// <summary>
    /// Interaktionslogik für Device.xaml
    /// </summary>
    public partial class Device : UserControl
    {
        public Device()
        {
            // Named elements from the markup exist only after this call.
            InitializeComponent();
        }
    }
}
