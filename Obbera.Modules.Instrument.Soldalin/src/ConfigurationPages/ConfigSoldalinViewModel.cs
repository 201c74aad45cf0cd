/*
 * Exposes the alarm, laser and backlight settings of a connected device as bindable properties for
 * a configuration tab, exported through MEF as an IConfigurationViewModel. The Device setter keeps
 * the device together with its ISoldalinSettings view. Each property first reconnects the device
 * if needed, then reads or writes Settings directly, so the tab shows and changes the live device
 * values. Setters write only when the value actually changes, then raise PropertyChanged and
 * OnValuesChanged. When the tab becomes selected, the threshold and unit properties are raised
 * again so the view reads fresh values from the device.
 */
namespace Obbera.Modules.Instrument.Soldalin.ConfigurationPages
{
    using System.Linq.Expressions;

    using System.ComponentModel.Composition;

    using ElnoRex.Soldalin;
    using Obbera.Modules.Instrument.Interfaces;

    /// <summary>
    /// Tags the export with ID and RequiredInterfaces metadata; ISoldalinSettings is the same
    /// interface the Device setter casts the assigned device to.
    /// </summary>
    [Export(typeof(IConfigurationViewModel)), ExportMetadata("ID", "ConfigSoldalin")]
    [ExportMetadata("RequiredInterfaces", new [] { typeof(ISoldalinSettings)})]
    public class ConfigSoldalinViewModel : BaseConfigurationViewModel, GalteDor.ITabAssociated
    {
       #region private members

        // Same object as _device seen through ISoldalinSettings; it is null when the assigned
        // device does not implement that interface.
        private ISoldalinSettings _t835Settings;
        private ElnoRex.Interfaces.IDevice _device;
        #endregion private members

        #region properties

        // Builds the tab item with a localized header and hosts a new ConfigSoldalin view whose
        // DataContext is this instance, so the view binds to the properties below.
        public ConfigSoldalinViewModel()
            : base(ResourceHandler.GetResourceManager())
        {
            ObberaTabItem = new GalteDor.ObberaTabItem { Header = localize["Tab.Config.Text"] };
            ObberaTabItem.Content = new ConfigSoldalin { DataContext = this };
        }

        #region IDeviceUiController implementation
        public override ElnoRex.Interfaces.IDevice Device
        {
            get
            {
                return _device;
            }
            set
            {
                // The as-cast gives null instead of throwing when the device lacks
                // ISoldalinSettings; both fields are replaced in the same assignment, so Settings
                // and Device always come from the same device.
                _t835Settings = value as ISoldalinSettings;
                _device = value;
            }
        }


        // Every access goes through TryToConnect, so just reading a bound property can open the
        // device connection.
        public ElnoRex.Soldalin.ISoldalinSettings Settings
        {
            get
            {
                TryToConnect();
                return _t835Settings; 
            }
        }

        // Connects only when a device is assigned and not already connected, so calling it before
        // every access reconnects only after the connection has been lost.
        void TryToConnect()
        {
            if (Device != null && !Device.IsConnected)
                Device.Connect();
        }

        // The switch and threshold properties below share one pattern: reconnect, compare with the
        // device value, and write only on a change. Rebinding an unchanged value therefore sends
        // nothing to the device and raises no events.
        public bool AlarmBeeperOn
        {
            get
            {
                TryToConnect();
                return Settings.IsAlarmBeeperOn;
            }
            set
            {
                TryToConnect();
                if (Settings.IsAlarmBeeperOn != value)
                {
                    Settings.IsAlarmBeeperOn = value;
                    // PropertyChanged updates the bound control; the base class's OnValuesChanged
                    // is then called for the same change.
                    OnPropertyChanged(() => AlarmBeeperOn);
                    OnValuesChanged();
                }
            }
        }

        public bool IrAlarmOn
        {
            get
            {
                TryToConnect();
                return Settings.IsIrAlarmOn;
            }
            set
            {
                TryToConnect();
                if (Settings.IsIrAlarmOn != value)
                {
                    Settings.IsIrAlarmOn = value;
                    OnPropertyChanged(() => IrAlarmOn);
                    OnValuesChanged();
                }
            }
        }

        public bool IsLaserOn
        {
            get
            {
                TryToConnect();
                return Settings.IsLaserOn;
            }
            set
            {
                TryToConnect();
                if (Settings.IsLaserOn != value)
                {
                    Settings.IsLaserOn = value;
                    OnPropertyChanged(() => IsLaserOn);
                    OnValuesChanged();
                }
            }
        }


        public bool TcAlarmOn
        {
            get
            {
                TryToConnect();
                return Settings.IsTcAlarmOn;
            }
            set
            {
                TryToConnect();
                if (Settings.IsTcAlarmOn != value)
                {
                    Settings.IsTcAlarmOn = value;
                    OnPropertyChanged(() => TcAlarmOn);
                    OnValuesChanged();
                }
            }
        }

        public bool DdAlarmOn
        {
            get
            {
                TryToConnect();
                return Settings.IsDDAlarmOn;
            }
            set
            {
                TryToConnect();
                if (Settings.IsDDAlarmOn != value)
                {
                    Settings.IsDDAlarmOn = value;
                    OnPropertyChanged(() => DdAlarmOn);
                    OnValuesChanged();
                }
            }
        }

        public bool SmAlarmOn
        {
            get
            {
                TryToConnect();
                return Settings.IsSMAlarmOn;
            }
            set
            {
                TryToConnect();
                if (Settings.IsSMAlarmOn != value)
                {
                    Settings.IsSMAlarmOn = value;
                    OnPropertyChanged(() => SmAlarmOn);
                    OnValuesChanged();
                }
            }
        }

        // The device stores brightness as a fraction and the UI works in percent. Example: a
        // device value of 0.75 reads as 75, and setting 40 stores 0.4.
        public float Backlight
        {
            get 
            {
                TryToConnect();
                return Settings.Backlight*100.0f; 
            }
            set
            {
                TryToConnect();
                float val = value / 100.0f;
                // The comparison is made after scaling, so a UI value that maps to the device's
                // current fraction causes no write and no event.
                if (Settings.Backlight != val)
                {
                    Settings.Backlight = val;
                    OnPropertyChanged(() => Backlight);
                    OnValuesChanged();
                }
            }
        }

        public float IrAlarmLow
        {
            get
            {
                TryToConnect();
                return Settings.IrAlarmLow;
            }
            set 
            {
                TryToConnect();
                if (Settings.IrAlarmLow != value)
                {
                    Settings.IrAlarmLow = value;
                    OnPropertyChanged(() => IrAlarmLow);
                    OnValuesChanged();
                }
            }
        }

        public float IrAlarmHigh
        {
            get
            {
                TryToConnect();
                return Settings.IrAlarmHigh;
            }
            set
            {
                TryToConnect();
                if (Settings.IrAlarmHigh != value)
                {
                    Settings.IrAlarmHigh = value;
                    OnPropertyChanged(() => IrAlarmHigh);
                    OnValuesChanged();
                }
            }
        }

        public float TcAlarmLow
        {
            get 
            {
                TryToConnect();
                return Settings.TcAlarmLow;
            }
            set
            {
                TryToConnect();
                if (Settings.TcAlarmLow != value)
                {
                    Settings.TcAlarmLow = value;
                    OnPropertyChanged(() => TcAlarmLow);
                    OnValuesChanged();
                }
            }
        }

        public float TcAlarmHigh
        {
            get
            {
                TryToConnect();
                return Settings.TcAlarmHigh;
            }
            set
            {
                TryToConnect();
                if (Settings.TcAlarmHigh != value)
                {
                    Settings.TcAlarmHigh = value;
                    OnPropertyChanged(() => TcAlarmHigh);
                    OnValuesChanged();
                }
            }
        }

        public float DdAlarm
        {
            get
            {
                TryToConnect();
                return Settings.DDAlarm;
            }
            set
            {
                TryToConnect();
                if (Settings.DDAlarm != value)
                {
                    Settings.DDAlarm = value;
                    OnPropertyChanged(() => DdAlarm);
                    OnValuesChanged();
                }
            }
        }

        // Read-only mirror of Settings.HasDDAlarm; unlike DdAlarm it has no setter and raises no
        // change event of its own.
        public bool DdAlarmEnabled
        {
            get
            {
                return Settings.HasDDAlarm;
            }
        }
        public float SmAlarm
        {
            get
            {
                TryToConnect();
                return Settings.SMAlarm;
            }
            set
            {
                TryToConnect();
                if (Settings.SMAlarm != value)
                {
                    Settings.SMAlarm = value;
                    OnPropertyChanged(() => SmAlarm);
                    OnValuesChanged();
                }
            }
        }

        public bool SmAlarmEnabled
        {
            get
            {
                return Settings.HasSMAlarm;
            }
        }

        // GradC selects the Celsius text; any other unit value gets the "Unit.GradF.Text" resource
        // string.
        public string TemperatureUnit
        {
            get
            {
                return Settings.TemperatureUnit == Obbera.Library.Measurement.Unit.GradC ?
                    localize["Unit.GradC.Text"]:
                    localize["Unit.GradF.Text"];
            }
        }

        // A constant localized label; the device is not consulted.
        public string HumidityUnit
        {
            get
            {
                return  localize["Unit.Humidity.Text"];
            }
        }
        #endregion properties

        #region public methods

        #endregion public methods

        
        // Each setter above writes to Settings as soon as its value changes, so there is nothing
        // left to apply here and success is reported.
        public override bool Apply()
        {
            return true;
        }

      
        /// <summary> 
        /// Set the selected tab index
        /// </summary> 
        int GalteDor.ITabAssociated.SelectedIndex
        {
            set 
            {
                // Explicit ITabAssociated member with no getter; the index is passed on to the
                // base class before the selection check below.
                base.SelectedIndex =value;

                // Update the controls each time the tab is activated since the data may be changed in the device settings
                if (ObberaTabItem.IsSelected)
                {
                    // Raising these again makes each binding call its getter, which runs
                    // TryToConnect and reads the current value from the device.
                    OnPropertyChanged(() => IrAlarmHigh);
                    OnPropertyChanged(() => IrAlarmLow);
                    OnPropertyChanged(() => TcAlarmHigh);
                    OnPropertyChanged(() => TcAlarmLow);
                    OnPropertyChanged(() => DdAlarm);
                    OnPropertyChanged(() => SmAlarm);
                    OnPropertyChanged(() => TemperatureUnit);
                }
            }
        }

        // Forwards to the base class's ObberaTabItem, so callers using ITabAssociated get the tab
        // created in the constructor.
        GalteDor.ObberaTabItem GalteDor.ITabAssociated.ObberaTabItem
        {
            get
            {
                return base.ObberaTabItem;
            }
            set
            {
                base.ObberaTabItem = value;
            }
        }
        #endregion
    }

}
