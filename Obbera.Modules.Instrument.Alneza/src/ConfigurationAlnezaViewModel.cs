/*
 * Supplies the Alneza configuration page to ConfigurationBaseViewModel through overrides: a
 * localized name, an embedded icon, a fixed index and the ordered settings tab names, while the
 * connection informer only goes to the base constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Obbera.Modules.Interfaces;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Obbera.BusinessObjects;
using System.Linq.Expressions;
using Obbera.BusinessObjects.Instrument.Interfaces;
using Obbera.BusinessObjects.Refrigerants;

namespace Obbera.Modules.Instrument.Alneza
{
    public class ConfigurationAlnezaViewModel : ConfigurationBaseViewModel, ICoreObberaPage
    {
        
        public ConfigurationAlnezaViewModel(IConnectionInformer connectionInformer)
            : base(connectionInformer)
        {
        }


        public override string GetName()
        {
            // The text is resolved through the inherited localize indexer.
            return localize["Name.ConfigurationAlneza.Text"];
        }

        public override ImageSource GetImageSource()
        {
            // Builds a new BitmapImage on each call from the png embedded in the Alneza module
            // assembly.
            return new BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.Instrument.Alneza;component/images/genericAlneza.png", UriKind.RelativeOrAbsolute));
        }

        public override int GetIndex()
        {
            return 1120;
        }

        public override List<string> GetDemandedTabPages()
        {
            // A fresh list is built on each call, so callers may change it freely, and the tab
            // names keep the order they are added here.
            var tabPages = new List<string>();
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
