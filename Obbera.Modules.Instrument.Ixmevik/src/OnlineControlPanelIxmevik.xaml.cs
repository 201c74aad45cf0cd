using System.Windows.Controls;

namespace Obbera.Modules.Instrument.Ixmevik
{
   /// <summary>
   /// The 556/560 online page's control panel; the start/stop controls are on the base page.
   /// </summary>
   public partial class OnlineControlPanelIxmevik : UserControl
   {
      public OnlineControlPanelIxmevik()
      {
         InitializeComponent();
      }
   }
}
