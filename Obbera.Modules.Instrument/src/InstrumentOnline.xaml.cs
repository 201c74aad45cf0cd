/*
 * WPF user control code-behind whose constructor only loads the layout defined in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Obbera.Modules.Instrument
{
    /// <summary>
    /// Interaction logic for InstrumentOnline.xaml
    /// </summary>
    public partial class InstrumentOnline : UserControl
    {
        public InstrumentOnline()
        {
            // Named XAML elements stay null until this call builds the tree.
            InitializeComponent();
        }
    }
}
