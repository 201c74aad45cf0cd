/*
 * Code-behind for a WPF user control whose content is defined entirely in markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Obbera.Modules.Instrument
{
    /// <summary>
    /// Interaction logic for ConnectionManager.xaml
    /// </summary>
    public partial class ConnectionManager : UserControl
    {
        public ConnectionManager()
        {
            // Named markup elements stay unset until this call has run.
            InitializeComponent();
        }
    }
}
