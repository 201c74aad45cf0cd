/*
 * Drives a device information tab. It shows type, serial number and firmware details, checks the
 * device clock against the PC clock, and offers commands to set the clock, adopt the preferred
 * temperature unit and factory-reset the device. The Device setter caches the device along with
 * its ISoldalinSettings and IBasicInfos views. ReadActualData reads the fixed details while the
 * page is connected and its tab is shown; a one-second DispatcherTimer then polls the device clock
 * through OnTimer. Losing the connection or switching tabs stops that polling. The Database setter
 * supplies the store whose preferred unit SynchronizeUnits and IsUnitDifferent compare with the
 * device.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using System.ComponentModel.Composition;

using Obbera.Base;
using ElnoRex.Interfaces;
using ElnoRex.Soldalin;
using Obbera.Library.Measurement;
using Obbera.Modules;
using Obbera.Modules.Instrument.Interfaces;
using Obbera.DB;
using System.Windows.Threading;

namespace Obbera.Modules.Instrument.Soldalin.ConfigurationPages
{
    [Export(typeof(IConfigurationViewModel)), ExportMetadata("ID", "DeviceSoldalin")]
    [ExportMetadata("RequiredInterfaces", new[] { typeof(ISoldalinSettings) })]
    public class DeviceSoldalinViewModel : BaseConfigurationViewModel
    {
        // Mirrors the last value given to Connected; ReadActualData does nothing while it is
        // false.
        bool _connected = false;
        // Ticks once a second on the UI dispatcher; OnTimer is attached and detached alongside
        // starting and stopping it.
        DispatcherTimer _timer;

        #region private members
        private ElnoRex.Soldalin.ISoldalinSettings _t835Settings;
        private ElnoRex.Interfaces.IDevice _device;
        private ElnoRex.Interfaces.IBasicInfos _basicInfos;
        // The last clock verdict from OnTimer. It starts true, so the OK image shows until the
        // first out-of-range reading.
        private bool _clockIsOK=true;

        // Backing fields for display values that this class only stores and announces; nothing in
        // this class assigns them apart from their own setters.
        private DateTime _LastService;
        private string _BatteryLevel;
        private int _MemoryProgress;
        private int _BatteryProgress;
        private string _TotalMemory;
        private string _MemoryUsage;
        #endregion private members

        #region properties

        // Creates the tab and its DeviceSoldalin view bound to this instance, builds the commands,
        // and prepares the timer stopped; polling begins only through Connected or SelectedIndex.
        public DeviceSoldalinViewModel() : base(ResourceHandler.GetResourceManager())
        {
            GalteDor.ObberaTabItem tabItem = new GalteDor.ObberaTabItem { Header = localize["Tab.Device.Text"] };
            ObberaTabItem = tabItem;

            DeviceSoldalin  device = new DeviceSoldalin();
            device.DataContext = this;
            tabItem.Content = device;

         
            CreateCommandProperties();

            _timer = new DispatcherTimer() { Interval = new TimeSpan(0, 0, 1) };
            _timer.IsEnabled = false;
            _connected = false;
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
                // Each cast gives null when the device lacks that interface; all three fields are
                // set from the same assignment.
                _t835Settings = value as ISoldalinSettings;
                _device = value;
                _basicInfos = value as IBasicInfos;
            }
        }

        /// <summary>
        /// Get the tesoT835 settings device interface
        /// </summary>
        public ElnoRex.Soldalin.ISoldalinSettings Settings
        {
            get
            {
                TryToConnect();
                return _t835Settings;
            }
        }

        // Connects only when a device is assigned and not already connected, so calling it before
        // each read reconnects after a dropped link.
        void TryToConnect()
        {
            if (Device != null && !Device.IsConnected)
                Device.Connect();
        }

        // Reads the device clock through IBasicInfos on each tick and judges it against the PC
        // clock.
        void OnTimer(object sender, EventArgs e)
        {
            try
            {
                RealTimeClock = _basicInfos.DateTime;
                // A positive diff means the device is ahead. Example: device 12:02:00 against PC
                // 12:00:30 gives +90 s, which is outside the ±60 s window, so the clock counts as
                // failed.
                TimeSpan diff = RealTimeClock - DateTime.Now;

                /* if the device and PC time differe by more than one minute, the time is incorrect */
                if (diff.TotalSeconds < -60.0 || diff.TotalSeconds > 60.0)
                {
                    // ClockStatusImage is announced again only when the verdict flips, so the
                    // image is rebuilt once per change rather than every second; InfoText is still
                    // set on every tick.
                    if (_clockIsOK)
                    {
                        _clockIsOK = false; 
                        OnPropertyChanged("ClockStatusImage");
                    }
                    InfoText = localize["Info.ClockFail.Text"];
                }
                else
                {
                    if (!_clockIsOK)
                    {
                        _clockIsOK = true;
                        OnPropertyChanged("ClockStatusImage");
                    }

                    InfoText = localize["Info.ClockOK.Text"];
                }
            }
            catch { }
        }

        // False stops polling at once. True starts polling only if this tab is selected; otherwise
        // polling waits for SelectedIndex.
        public override bool Connected {
            set
            {
                _connected = value;
                if (!value)
                {
                    _timer.Stop();
                    _timer.Tick -= OnTimer;
                }
                else
                {
                    if (ObberaTabItem.IsSelected)
                    {
                        ReadActualData();
                        _timer.Tick += OnTimer;
                        _timer.Start();
                    }
                }
            }
        }

        // Polling follows tab selection. The index matching this tab's TabIndex reads the fixed
        // data and enables the timer; any other index disables it and detaches OnTimer.
        public override int SelectedIndex
        {
            set
            {
                if (value == ObberaTabItem.TabIndex) 
                {
                    ReadActualData();
                    _timer.IsEnabled = true;
                    _timer.Tick += OnTimer;
                }
                else
                {
                    _timer.IsEnabled = false;
                    _timer.Tick -= OnTimer;
                }
            }
        }

        #endregion

        /// <summary>
        /// Function for reading all required data from instrument.
        /// </summary>
        private void ReadActualData()
        {
            // Two early returns: nothing is read while disconnected, and nothing while a read is
            // already in progress.
            if (!_connected)
                return;

            if (ReadingData)
                return;

            try
            {
                ReadingData = true;
                TryToConnect();

                // read data from connected device
                DeviceType = _device.Name;
                // Serial numbers shorter than eight characters get leading zeros, so "1234"
                // becomes "00001234"; longer ones are kept as they are.
                SerialNumber = _device.SerialNumber.PadLeft(8, '0');
                FirmwareVersion = _basicInfos.FirmwareVersion;
                FirmwareDate = _basicInfos.FirmwareDate;
                ReadingData = false;
            }
            catch (Exception)
            {
            }
            finally
            {
                // The flag is cleared whatever happens, so a failed read does not block the next
                // one. Exceptions are dropped, and fields set before the failure keep their new
                // values.
                ReadingData = false;
            }
        }

        /// <summary>
        /// Gets or sets the last service date
        /// </summary>
        public DateTime LastService
        {
            get { return _LastService; }
            set
            {
                _LastService = value;
                OnPropertyChanged(() => LastService);
            }
        }

        /// <summary>
        /// Gets if a real device (not a simulated one) is assigned
        /// </summary>
        public bool IsRealDevice
        {
            get
            {
                // A missing device counts as not real. Otherwise the two listed device types count
                // as not real, and every other type counts as real.
                if (Device == null)
                    return false;
                return Device.DeviceType != ElnoRex.Interfaces.DeviceType.soldalin_Simulation
                    && Device.DeviceType != ElnoRex.Interfaces.DeviceType.obsator;
            }
        }

        /// <summary>
        /// Gets or sets the battery level
        /// </summary>
        public string BatteryLevel
        {
            get { return _BatteryLevel; }
            set
            {
                _BatteryLevel = value;
                OnPropertyChanged(() => BatteryLevel);
            }
        }

        /// <summary>
        /// Gets or sets the memory progress
        /// </summary>
        public int MemoryProgress
        {
            get { return _MemoryProgress; }
            set
            {
                _MemoryProgress = value;
                OnPropertyChanged(() => MemoryProgress);
            }
        }

        /// <summary>
        /// Gets or sets the battery progress
        /// </summary>
        public int BatteryProgress
        {
            get { return _BatteryProgress; }
            set
            {
                _BatteryProgress = value;
                OnPropertyChanged(() => BatteryProgress);
            }
        }

        /// <summary>
        /// Gets or sets the total memory
        /// </summary>
        public string TotalMemory
        {
            get { return _TotalMemory; }
            set
            {
                _TotalMemory = value;
                OnPropertyChanged(() => TotalMemory);
            }
        }

        /// <summary>
        /// Gets or sets the memory usage
        /// </summary>
        public string MemoryUsage
        {
            get { return _MemoryUsage; }
            set
            {
                _MemoryUsage = value;
                OnPropertyChanged(() => MemoryUsage);
            }
        }

        private bool _readingData = false;
        // Announced on every change; ReadActualData also uses it to skip overlapping reads.
        public bool ReadingData
        {
            get { return _readingData; }
            set
            {
                _readingData = value;
                OnPropertyChanged(() => ReadingData);
            }
        }
        #endregion properties

        #region public methods

        #endregion public methods

        #region Set Device Properties ICommands

        private ICommand _synchronizeClockCmd;

        public ICommand SynchronizeClockCmd
        {
            get { return _synchronizeClockCmd; }
            set
            {
                _synchronizeClockCmd = value;
                OnPropertyChanged(() => SynchronizeClockCmd);
            }
        }

        private ICommand _updateDeviceUnitsCmd;
        
        /// <summary>
        /// Gets or sets the UpdateDeviceUnitsCmd
        /// </summary>
        public ICommand UpdateDeviceUnitsCmd
        {
            get { return _updateDeviceUnitsCmd; }
            set
            {
                _updateDeviceUnitsCmd = value;
                OnPropertyChanged(() => UpdateDeviceUnitsCmd);
            }
        }        
        
       
        private ICommand _FactoryResetCmd;
        
        public ICommand FactoryResetCmd
        {
            get { return _FactoryResetCmd; }
            set
            {
                _FactoryResetCmd = value;
                OnPropertyChanged(() => FactoryResetCmd);
            }
        }

        /// <summary>
        /// Synchronize the clock of the device with the PC
        /// </summary>
        private void SynchronizeClock()
        {
            try
            {
                // Writes the PC's local time to the device through IBasicInfos; a failure is shown
                // as message 24010 with the exception text.
                _basicInfos.DateTime = DateTime.Now;
            }
            catch (Exception e)
            {
                ErrorBox.ShowError(localize.ResourceManager,24010, e.Message);
            }
        }

        /// <summary>
        /// Synchronize the units of the device with the prefered
        /// </summary>
        private void SynchronizeUnits()
        {
            try
            {
                // The preferred unit comes from the store given through the Database setter.
                Config cfg = new Config(_database);
                Settings.TemperatureUnit = cfg.PreferedTemperature;
                using (new OverrideCursor(Cursors.Wait))
                {
                    // SaveSettings runs under a wait cursor; IsUnitDifferent is announced again
                    // afterwards so the view reflects the saved unit.
                    Settings.SaveSettings();
                    OnPropertyChanged(() => IsUnitDifferent);
                }
            }
            catch (Exception e)
            {
                ErrorBox.ShowError(localize.ResourceManager,24011, e.Message);
            }
        }

        
        /// <summary>
        /// Reset the device to its factory settings
        /// </summary>
        private void FactoryReset()
        {
            // Answering No to confirmation 24018 leaves the device untouched.
            if (ErrorBox.ShowYesNo(localize.ResourceManager, 24018) == WPFMessageBoxResult.No)
                return;

            try
            {
                // Uses the cached settings field rather than Settings, so no reconnect is
                // attempted first; the restart notice uses the same resource text as both caption
                // and body.
                _t835Settings.DoFactoryReset();
                // Restart needed by the user
                WPFMessageBox.Show(localize["Error.24032.Restart"], localize["Error.24032.Restart"], WPFMessageBoxButtons.OK, WPFMessageBoxImage.Information);
            }
            catch (Exception e)
            {
                ErrorBox.ShowError(localize.ResourceManager,24011, e.Message);
            }
        }



        /// <summary>
        /// Firmware update
        /// </summary>
        private void FirmwareUpdate()
        {
        }

        /// <summary>
        /// Create the commands
        /// </summary>
        private void CreateCommandProperties()
        {
            // Each command ignores its parameter and calls the matching private method.
            _synchronizeClockCmd = new RelayCommand(a => SynchronizeClock());
            _updateDeviceUnitsCmd = new RelayCommand(a => SynchronizeUnits());
            _FactoryResetCmd = new RelayCommand(a => FactoryReset());
       }

        #endregion Set Device Properties ICommands
        #region Device Properties

        private string _deviceType;
        public string DeviceType
        {
            get { return _deviceType; }
            set
            {
                _deviceType = value;
                OnPropertyChanged(() => DeviceType);
            }
        }

        private string _serialNumber;
        public string SerialNumber
        {
            get { return _serialNumber; }
            set
            {
                _serialNumber = value;
                OnPropertyChanged(() => SerialNumber);
            }
        }

        private string _firmwareVersion;
        public string FirmwareVersion
        {
            get { return _firmwareVersion; }
            set
            {
                _firmwareVersion = value;
                OnPropertyChanged(() => FirmwareVersion);
            }
        }
        
        private DateTime _firmwareDate;
        public DateTime FirmwareDate
        {
            get { return _firmwareDate; }
            set
            {
                _firmwareDate = value;
                OnPropertyChanged(() => FirmwareDate);
            }
        }

        private DateTime _realTimeClock;
        public DateTime RealTimeClock
        {
            get { return _realTimeClock; }
            set
            {
                _realTimeClock = value;
                OnPropertyChanged(() => RealTimeClock);
            }
        }

        // A new BitmapImage is created on every read, chosen by _clockIsOK; OnTimer raises this
        // property only when that flag flips.
        public System.Windows.Media.ImageSource ClockStatusImage
        {
            get
            {
                if (_clockIsOK)
                    return new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.Instrument;component/images/ClockOK32.png", UriKind.RelativeOrAbsolute));
                else
                    return new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.Instrument;component/images/ClockFail32.png", UriKind.RelativeOrAbsolute));
            }
        }

        // DataAccess object instance for reading/writing configuration to database
        //-------------------------------------------------------------------------
        private Obbera.DataAccess.Interfaces.IDatabase _database { get; set; }

        // Write-only; stores the database used by SynchronizeUnits and IsUnitDifferent.
        public override Obbera.DataAccess.Interfaces.IDatabase Database
        {
            set
            {
                _database = value;
            }
        }


        /// <summary>
        /// Gets if the device and the prefered unit are different
        /// </summary>
        public bool IsUnitDifferent
        {
            get
            {
                // Builds a new Config on every read. The result is false when no settings are
                // available; otherwise it compares the device unit with the preferred one, and
                // reading Settings reconnects if needed.
                Obbera.DB.Config cfg = new Obbera.DB.Config(_database);
                return Settings!=null && Settings.TemperatureUnit != cfg.PreferedTemperature;
            }
        }

        public System.Windows.Media.ImageSource UnitStatusImage
        {
            get
            {
                // Always returns the same warning image; whether it is shown is not decided here.
                return new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/images/Warning24.png", UriKind.RelativeOrAbsolute));
            }
        }

       #endregion Device Properties
    }
}
