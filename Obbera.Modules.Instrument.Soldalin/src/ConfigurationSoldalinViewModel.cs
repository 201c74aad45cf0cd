/*
 * Describes the instrument's configuration page to the host: a localized name, an icon packed in
 * this assembly, an index and the tab pages to show. GetDemandedTabPages returns a new list of
 * four tab IDs on each call. Its EmissivityTableSoldalin entry matches the ID exported by the
 * emissivity table view model, so these IDs must stay in step with those exports.
 */
namespace Obbera.Modules.Instrument.Soldalin
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Media;

    using Obbera.BusinessObjects.Instrument.Interfaces;

    public class ConfigurationSoldalinViewModel : ConfigurationBaseViewModel
    {
        public ConfigurationSoldalinViewModel(IConnectionInformer connectionInformer)
            : base(connectionInformer)
        {
        }

        public override string GetName()
        {
            return this.localize["Name.ConfigurationSoldalin.Text"];
        }

        public override ImageSource GetImageSource()
        {
            return
                new System.Windows.Media.Imaging.BitmapImage(
                    new Uri(
                        @"pack://application:,,,/Obbera.Modules.Instrument.Soldalin;component/images/Soldalin.png",
                        UriKind.RelativeOrAbsolute));
        }

        public override int GetIndex()
        {
            return 1150;
        }

        public override List<string> GetDemandedTabPages()
        {
            var demandedTabPages = new List<string>();

            // The order of the adds is the order of the returned list.
            demandedTabPages.Add("DeviceSoldalin");
            demandedTabPages.Add("ConfigSoldalin");
            demandedTabPages.Add("Language");
            demandedTabPages.Add("EmissivityTableSoldalin");

            return demandedTabPages;
        }
    }
}
