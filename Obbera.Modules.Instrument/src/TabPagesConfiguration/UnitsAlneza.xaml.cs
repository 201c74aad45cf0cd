/*
 * Code-behind for a WPF user control whose whole layout is declared in XAML.
 */
using System.Windows.Controls;

namespace Obbera.Modules.Instrument.TabPagesConfiguration
{

  public partial class UnitsAlneza : UserControl
   {
    #region Constructor and Destructor

    public UnitsAlneza()
    {
       // Named XAML elements stay null until this call loads the markup.
       InitializeComponent();
    }

    #endregion
   
  }
}
