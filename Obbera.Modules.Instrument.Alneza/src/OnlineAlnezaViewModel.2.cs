/*
 * Supplies the live-readings screen for this device model. It hands the base view model a new
 * control panel and the connection informer, and answers the base's queries for a localized title,
 * a picture and a sort position.
 */
using System;
using System.Windows.Media;
using Obbera.BusinessObjects.Instrument.Interfaces;

namespace Obbera.Modules.Instrument.Alneza
{
    public class OnlineAlnezaViewModel : OnlineBaseViewModel
    {
        /// <summary>
        /// Each view model builds its own OnlineControlPanelAlneza, so no panel is shared between
        /// instances.
        /// </summary>
        public OnlineAlnezaViewModel(IConnectionInformer connectionInformer)
            : base(new OnlineControlPanelAlneza(), connectionInformer)
        {
        }

        public override string GetName()
        {
            return base.localize["Name.InstrumentOnline570.Text"];
        }

        public override ImageSource GetImageSource()
        {
            return new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.Instrument.Alneza;component/images/genericAlneza.png", UriKind.RelativeOrAbsolute));
        }

        public override int GetIndex()
        {
            return 1220;
        }
    }
}
