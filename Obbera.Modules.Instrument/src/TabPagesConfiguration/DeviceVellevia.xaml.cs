/*
 * WPF user control code-behind with no logic beyond loading its XAML layout.
 */
using System.Windows.Controls;
using System.Windows;

namespace Obbera.Modules.Instrument.TabPagesConfiguration
{
    /// <summary>
    /// Interaktionslogik für DeviceVellevia.xaml
    /// </summary>
    public partial class DeviceVellevia : UserControl
    {
        public DeviceVellevia()
        {
            // Builds the element tree declared in the markup.
            InitializeComponent();
        }
    }
}
