/*
 * Loads the page layout, which is an empty grid with a single column set aside for buttons.
 */
using System.Windows;
using System.Windows.Controls;
using Obbera.Modules.Instrument.TabPages;

namespace Obbera.Modules.Instrument.TabPagesConfiguration
{
    /// <summary>
    /// Interaktionslogik für MeasureModeView.xaml
    /// </summary>
    public partial class MeasureModeView
    {
    #region methods
    public MeasureModeView()
    {
      // Fills GridTabItemButtons and GridComlumnBindingButtons from the XAML, so both stay null
      // until this call has run.
      InitializeComponent();
    }
    #endregion methods
    }
}
