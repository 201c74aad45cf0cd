/*
 * Code-behind that only loads the empty control panel markup, and the online view model creates
 * one instance per page.
 */
using System.Windows;
using System.Windows.Controls;

namespace Obbera.Modules.Instrument.Alneza
{
    /// <summary>
    /// Interaction logic for OnlineControlPanelAlneza.xaml
    /// </summary>
    public partial class OnlineControlPanelAlneza : UserControl
    {
        public OnlineControlPanelAlneza()
        {
            InitializeComponent();
        }
    }
}
