/*
 * Code-behind for the Soldalin device view, whose constructor only builds the control's visual
 * tree from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;


namespace Obbera.Modules.Instrument.Soldalin
{
    /// <summary>
    /// Interaktionslogik für DeviceSoldalin.xaml
    /// </summary>
    public partial class DeviceSoldalin : UserControl
    {
        public DeviceSoldalin()
        {
            this.InitializeComponent();
        }


    }
}
