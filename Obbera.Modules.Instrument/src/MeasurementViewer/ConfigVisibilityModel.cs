/*
 * Holds whether the chart configuration panel is shown, plus a German caption for the toggle that
 * follows that state. Setting ConfigShown raises a change only for the caption, not for
 * ConfigShown itself.
 */
using System.Resources;
using Obbera.Base;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    public class ConfigVisibilityModel : OnlineViewModel
    {
        private bool _configShown = true;

        public string ConfigToggleText
        {
            get
            {
                if (!_configShown)
                    return "Chartkonfiguration einblenden";
                return "Chartkonfiguration ausblenden";
            }
        }

        public bool ConfigShown
        {
            get
            {
                return _configShown;
            }
            set
            {
                _configShown = value; OnPropertyChanged(@"ConfigToggleText");
            }
        }

        public ConfigVisibilityModel(ResourceManager rm) : base(rm)
        {

        }
    }
}
