/*
 * Loads the refrigerant page layout, an empty grid with one named column.
 */
using System.Windows.Controls;

namespace Obbera.Modules.Instrument.TabPagesConfiguration
{
    /// <summary>
    /// Interaction logic for Refrigerants.xaml
    /// </summary>
    public partial class Refrigerants : UserControl
    {
    #region methods
    public Refrigerants()
    {
      // Sets GridTabItemButtons and GridComlumnBindingButtons from the XAML, and both are null
      // before this call.
      InitializeComponent();
    }
    #endregion methods
    }
}
