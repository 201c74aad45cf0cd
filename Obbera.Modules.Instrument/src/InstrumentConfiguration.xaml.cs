/*
 * Code-behind for a WPF user control that only loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using GalteDor;

namespace Obbera.Modules.Instrument
{
    /// <summary>
    /// Interaction logic for InstrumentConfiguration.xaml
    /// </summary>
    public partial class InstrumentConfiguration : UserControl
    {
        public InstrumentConfiguration()
        {
            // Keep this first so any later constructor code can rely on markup-created controls
            // existing.
            InitializeComponent();
        }
    }
}
