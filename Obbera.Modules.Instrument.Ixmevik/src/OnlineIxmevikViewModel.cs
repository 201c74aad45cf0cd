/*
 * Supplies the Online button of the Ixmevik device with its name, icon and index. It also joins an
 * OnlineControlPanelIxmevik and the injected services to OnlineBaseViewModel.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Obbera.Base;
using Obbera.BusinessObjects.Instrument.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.Modules.Interfaces;
using Obbera.Modules.Instrument;

namespace Obbera.Modules.Instrument.Ixmevik
{
   /// <summary>
   /// ViewModel für device-spezifischen GUI-Teil für Online-Button.
   /// </summary>
   public class OnlineIxmevikViewModel : OnlineBaseViewModel
   {
      #region Constructors

      /// <summary>
      /// Each instance gets its own new control panel. The four services are passed to the base
      /// constructor unchanged.
      /// </summary>
      public OnlineIxmevikViewModel(IConnectionInformer connectionInformer, IProgramTypeProvider progProvider,
			IArchiveExplorer archiveExplorer, IProtocolManager protocolManager)
         : base(new OnlineControlPanelIxmevik(), connectionInformer, progProvider, archiveExplorer, protocolManager)
      { }
      #endregion Constructors

      /// <inheritdoc />
      public override string GetName()
      {
         return this.localize["Name.InstrumentOnline560.Text"];
      }

      /// <inheritdoc />
      public override ImageSource GetImageSource()
      {
         // This is the same resource image the configuration view model uses, built again on each
         // call from the executing assembly's name.
         return new BitmapImage(new Uri("pack://application:,,,/" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + ";component/images/ixmevik.png", UriKind.RelativeOrAbsolute));
      }

      /// <inheritdoc />
      public override int GetIndex()
      {
         // This is a fixed value. The configuration view model of this device returns 1110.
         return 1210;
      }
   } // class OnlineIxmevikViewModel
} // namespace Obbera.Modules.Instrument.Ixmevik
