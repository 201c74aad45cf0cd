/*
 * Empty WPF user control whose only job is to serve as the online view model's panel.
 */
using System.Windows.Controls;

namespace Obbera.Modules.Instrument.Vellevia
{
    /// <summary>
    /// Interaktionslogik für OnlineControlPanelVellevia.xaml
    /// </summary>
    public partial class OnlineControlPanelVellevia : UserControl
    {
        public OnlineControlPanelVellevia()
        {
            // Loads the control's XAML markup.
            InitializeComponent();
        }
    }
}
