/*
 * Supplies the Vellevia settings page by overriding base-class hooks: a title looked up in the
 * inherited localize table, an icon embedded in this assembly, a fixed list position and the tab
 * names the page requires. The constructor only forwards the connection informer, so the class
 * holds no state of its own. Each method builds a fresh value on every call.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Obbera.BusinessObjects.Instrument.Interfaces;

namespace Obbera.Modules.Instrument.Vellevia
{
    /// <summary>
    /// View-Model für das Konfigurationspanel für Vellevia
    /// </summary>
    public class ConfigurationVelleviaViewModel : ConfigurationBaseViewModel
    {
        #region " Konstruktor "

        /// <summary>
        /// Passes the connection informer straight to the base class.
        /// </summary>
        public ConfigurationVelleviaViewModel(IConnectionInformer connectionInformer) : base(connectionInformer)
        {
        }

        #endregion

        #region " Public virtual Operations "
        /// <summary>
        /// Liefert den Namen für die zugehörigen Register.
        /// </summary>
        public override string GetName()
        {
            // The title comes from the inherited localize table under this resource key.
            return localize["Name.ConfigurationVellevia.Text"];
        }

        /// <summary>
        /// Liefert die Image-Source für die zugehörigen Register.
        /// </summary>
        public override ImageSource GetImageSource()
        {
            // The pack URI points at an image compiled into this assembly, and the online page
            // uses the same image.
            return new BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.Instrument.Vellevia;component/images/vellevia.png", UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Liefert den Positions-Index in der ListBox.
        /// </summary>
        public override int GetIndex()
        {
            // The online page returns 1240, so the two pages keep a fixed order relative to each
            // other.
            return 1140;
        }

        /// <summary>
        /// Liefert die Liste der in diesem Modul erforderlichen Module.
        /// </summary>
        public override List<string> GetDemandedTabPages()
        {
            // A new list is built on each call, so a caller can change it without affecting later
            // calls.
            List<string> demandedTabs = new List<string>();

            demandedTabs.Add("DeviceVellevia");
            demandedTabs.Add("EnergyManager");
            demandedTabs.Add("Language");
            demandedTabs.Add("Password");
            demandedTabs.Add("Probes");
            demandedTabs.Add("PrinterTextsVellevia");

            return demandedTabs;
        }
        #endregion
    }
}
