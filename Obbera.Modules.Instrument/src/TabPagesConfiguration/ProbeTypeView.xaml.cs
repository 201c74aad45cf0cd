/*
 * Loads the probe page layout, an empty grid with one named column for buttons.
 */
using System.Windows.Controls;

namespace Obbera.Modules.Instrument.TabPagesConfiguration
{
    /// <summary>
    /// Interaktionslogik für ProbeTypeView.xaml
    /// </summary>
    public partial class ProbeTypeView : UserControl
    {
    #region methods
    public ProbeTypeView()
    {
      // Sets GridTabItemButtons from the XAML, and it stays null before this call.
      InitializeComponent();
    }
    #endregion methods
    }
}
