/*
 * WPF user control code-behind whose content is defined entirely in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Obbera.Modules.Instrument.TabPagesConfiguration
{
    /// <summary>
    /// Interaction logic for Probes.xaml
    /// </summary>
    public partial class Probes : UserControl
    {

        #region Constructor

        public Probes()
        {
            // Builds the visual tree from XAML; named elements are unset until this runs.
            InitializeComponent();
        }
        #endregion     
    }
}
