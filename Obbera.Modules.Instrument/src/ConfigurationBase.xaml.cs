/*
 * Code-behind for a WPF user control with no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace Obbera.Modules.Instrument
{
    /// <summary>
    /// Interaction logic for ConfigurationBase.xaml
    /// </summary>
    public partial class ConfigurationBase : UserControl
    {
        public ConfigurationBase()
        {
            // Builds the control's visual tree from its paired XAML markup.
            InitializeComponent();
        }
    }
}
