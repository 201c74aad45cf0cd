/*
 * Supplies the configuration screen for this device model. The base view model receives the
 * connection informer, and this subclass only answers the base's queries for a localized title, a
 * picture loaded from the module assembly's resources, a sort position and the ordered list of
 * settings tab keys.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Obbera.Application.MainWindow.Interfaces;
using Obbera.BusinessObjects.Instrument.Interfaces;

namespace Obbera.Modules.Instrument.Alneza
{
    public class ConfigurationAlnezaViewModel : ConfigurationBaseViewModel
    {
        public ConfigurationAlnezaViewModel(IConnectionInformer connectionInformer)
            :base(connectionInformer)
        { }

        public override string GetName()
        {
            return base.localize["Name.ConfigurationAlneza.Text"];
        }

        public override ImageSource GetImageSource()
        {
            return new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.Instrument.Alneza;component/images/genericAlneza.png", UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Places this screen ahead of the live-readings screen, which returns 1220.
        /// </summary>
        public override int GetIndex()
        {
            return 1120;
        }

        /// <summary>
        /// Tabs appear in list order. A new list is built on every call, so a caller that changes
        /// it does not affect later calls.
        /// </summary>
        public override List<string> GetDemandedTabPages()
        {
            List<String> tabPages = new List<String>();
            tabPages.Add("Device");
            tabPages.Add("Language");
            tabPages.Add("UnitsAlneza");
            tabPages.Add("PressureMode");
            tabPages.Add("ProbeType");
            tabPages.Add("MeasureMode");
            tabPages.Add("EfficiencyCalc");
            tabPages.Add("Refrigerants");
            tabPages.Add("PrinterTexts");
            return tabPages;
        }
    }
}
