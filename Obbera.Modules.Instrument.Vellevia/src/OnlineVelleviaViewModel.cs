/*
 * Supplies the Vellevia live-measurement page. The constructor creates a new control panel and
 * hands it to the base class, along with the connection informer, program type provider, archive
 * explorer and protocol manager. The overrides then supply the page's title, icon and list
 * position.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System;
using Obbera.BusinessObjects.Instrument.Interfaces;
using Obbera.Base;
using Obbera.Modules.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces;

namespace Obbera.Modules.Instrument.Vellevia
{
    /// <summary>
    /// View-Model für das Online-Panel für Vellevia
    /// </summary>
    public class OnlineVelleviaViewModel : OnlineBaseViewModel 
    {
        #region " Konstruktor "

        /// <summary>
        /// Each view model gets its own panel instance, created as an argument before the base
        /// constructor runs.
        /// </summary>
        public OnlineVelleviaViewModel(IConnectionInformer connectionInformer,
            IProgramTypeProvider progProvider,
            IArchiveExplorer archiveExplorer,
            IProtocolManager protocolManager) : 
            base(new OnlineControlPanelVellevia(),connectionInformer, progProvider, archiveExplorer, protocolManager)
        {
        }

        #endregion

        #region " Public virtual Operations "
        /// <summary>
        /// Liefert den Namen für die zugehörigen Register.
        /// </summary>
        public override string GetName()
        {
            // The title is looked up under its own key, separate from the settings page's key.
            return localize["Name.InstrumentOnline480.Text"]; 
        }

        /// <summary>
        /// Liefert die Image-Source für die zugehörigen Register.
        /// </summary>
        public override ImageSource GetImageSource()
        {
            // Same embedded image as the settings page.
            return new BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.Instrument.Vellevia;component/images/vellevia.png", UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Liefert den Positions-Index in der ListBox.
        /// </summary>
        public override int GetIndex()
        {
            // List position, 100 above the settings page's 1140.
            return 1240;
        }
        #endregion
    }
}
