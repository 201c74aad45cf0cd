/*
 * Supplies the Alneza online page: the constructor hands a new OnlineControlPanelAlneza and
 * the injected connection, program type, archive and protocol services to OnlineBaseViewModel, and
 * the overrides give the localized name, icon and index.
 */
using System;
using System.ComponentModel.Composition;
using Obbera.Modules.Interfaces;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.Base;
using Obbera.BusinessObjects.Instrument.Interfaces;

namespace Obbera.Modules.Instrument.Alneza
{
    public class OnlineAlnezaViewModel : OnlineBaseViewModel, ICoreObberaPage
    {

        /// <summary>
        /// Each view model gets its own control panel instance, created as the base constructor
        /// argument before the base constructor runs.
        /// </summary>
        public OnlineAlnezaViewModel(IConnectionInformer connectionInformer, IProgramTypeProvider progProvider,
            IArchiveExplorer archiveExplorer, IProtocolManager protocolManager)
            : base(new OnlineControlPanelAlneza(), connectionInformer, progProvider, archiveExplorer, protocolManager)
        {
        }


        public override string GetName()
        {
            return localize["Name.InstrumentOnline570.Text"];
        }

        public override ImageSource GetImageSource()
        {
            // Uses the same embedded png as the configuration page.
            return new BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.Instrument.Alneza;component/images/genericAlneza.png", UriKind.RelativeOrAbsolute));
        }

        public override int GetIndex()
        {
            return 1220;
        }

    }
}
