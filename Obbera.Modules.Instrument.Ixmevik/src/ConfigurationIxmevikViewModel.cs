/*
 * Supplies the Ixmevik configuration screen with its name, icon, index and needed tab pages by
 * overriding ConfigurationBaseViewModel members. Each override builds its value on demand, and no
 * state is kept here.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Collections.Generic;
using Obbera.BusinessObjects.Instrument.Interfaces;


namespace Obbera.Modules.Instrument.Ixmevik
{
   /// <summary>
   /// Definiert ViewModel für device-spezifischen GUI-Teil für Konfiguration.
   /// </summary>
   public class ConfigurationIxmevikViewModel : ConfigurationBaseViewModel
   {
      #region Constructors

      /// <summary>
      /// The connection informer is only handed on to the base class.
      /// </summary>
      public ConfigurationIxmevikViewModel(IConnectionInformer connectionInformer) : base(connectionInformer)
      { }
      #endregion Constructors

      /// <inheritdoc />
      public override string GetName()
      {
         return this.localize["Name.ConfigurationIxmevik.Text"];
      }

      /// <inheritdoc />
      public override ImageSource GetImageSource()
      {
         // The pack URI uses the name of the assembly holding this code, so images/ixmevik.png is
         // read from that assembly's resources. A new BitmapImage is built on each call.
         return new BitmapImage(new Uri("pack://application:,,,/" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Name +
               ";component/images/ixmevik.png", UriKind.RelativeOrAbsolute));
      }

      /// <inheritdoc />
      public override int GetIndex()
      {
         return 1110;
      }

      /// <inheritdoc />
      public override List<string> GetDemandedTabPages()
      {
         // A fresh list is built on each call, so changes a caller makes do not reach later calls.
         var retValue = new List<string>();
         retValue.Add("Device");
         retValue.Add("Refrigerants");
         retValue.Add("PrinterTexts");

         return retValue;
      }
   } // class ConfigurationIxmevikViewModel
} // namespace Obbera.Modules.Instrument.Ixmevik
