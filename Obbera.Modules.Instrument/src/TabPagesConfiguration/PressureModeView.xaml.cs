/*
 * Loads the page layout, which is a bare grid with no named parts.
 */
using System.Windows.Controls;

namespace Obbera.Modules.Instrument.TabPagesConfiguration
{
  /// <summary>
  /// Interaktionslogik für PressureModeView.xaml
  /// </summary>
  public partial class PressureModeView : UserControl
  {
    #region methods
      public PressureModeView()
    {
      // Builds the grid from the XAML, and without this call the page shows no content.
      InitializeComponent();
    }
    #endregion methods
  }
}
