/*
 * WPF user control code-behind that adds no logic and only loads its layout from XAML.
 */
using System.Windows;
using System.Windows.Controls;


namespace Obbera.Modules.Instrument.TabPagesConfiguration
{
    /// <summary>
    /// Interaction logic for EnergyManager.xaml
    /// </summary>
    public partial class EnergyManager : UserControl
    {

        #region Constructor

        public EnergyManager()
        {
            // Loads the XAML markup and assigns named element fields, so any later constructor
            // code touching them must come after this call.
            InitializeComponent();
        }
        #endregion     
    }
}
