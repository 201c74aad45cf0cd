/*
 * Shows an instrument's identity, firmware, memory, battery and service data on a configuration
 * tab, and offers four device actions as commands. ReadActualData copies the values from the
 * IBasicInfos and IBasicInfosVellevia views of the device into bound properties when the page is
 * connected and its tab is selected. A one-second DispatcherTimer then polls the device clock and
 * compares it with the PC clock, switching ClockStatusImage and InfoText. The commands set the
 * device clock, write the database's preferred units, start a factory reset or load a firmware
 * file. Device must be assigned before Connected or SelectedIndex trigger a read, and Database
 * before units are written.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Windows.Input;

using System.ComponentModel.Composition;

using Obbera.Base;
using ElnoRex.Interfaces;
using Obbera.Modules.Instrument.Interfaces;
using Obbera.DataAccess.Interfaces;
using GalteDor;

namespace Obbera.Modules.Instrument.TabPagesConfiguration
{
    /// <summary>
    /// Exports the page under the ID "DeviceVellevia", with the interfaces a device must offer to
    /// be given this page.
    /// </summary>
    [Export(typeof(IConfigurationViewModel))]
    [ExportMetadata("RequiredInterfaces", new Type[] { typeof(IBasicInfos), typeof(IUnitsVellevia), typeof(IPassword) })]
    [ExportMetadata("ID", "DeviceVellevia")]
    public class DeviceVelleviaViewModel : BaseConfigurationViewModel
    {

        #region [ property members ]

        private bool _connected;

        readonly DispatcherTimer _timer;

        private IBasicInfos          _basicInfos         = null;
        private IBasicInfosVellevia  _basicInfosVellevia = null;
        // Result of the last clock comparison, true at start; ClockStatusImage reads it, and
        // OnTimer raises a change only when it flips.
        private bool                 _clockIsOK;
        private IPassword            _password           = null;

        private IUnitsVellevia _unitsVellevia { get; set; }
        private IDatabase _database { get; set; }

        // backfields
        private DateTime _LastService;
        private string _BatteryLevel;
        private int _MemoryProgress;
        private int _BatteryProgress;
        private string _TotalMemory;
        private string _MemoryUsage;
        private bool _readingData;
        private ICommand _synchronizeClockCmd;
        private ICommand _updateDeviceUnitsCmd;
        private ICommand _FactoryResetCmd;
        private ICommand _FirmwareUpdateCmd;
        private string _deviceType;
        private string _serialNumber;
        private string _firmwareVersion;
        private DateTime  _firmwareDate;
        private DateTime _realTimeClock;

        #endregion

        #region constructor

        public DeviceVelleviaViewModel()
            : base(ResourceHandler.GetResourceManager())
        {
            ObberaTabItem = new ObberaTabItem()
            {
                Header = localize["Tab.Device.Text"]
            };

            // The view binds to this instance, so every OnPropertyChanged below updates the tab's
            // controls.
            DeviceVellevia view = new DeviceVellevia { DataContext = this };
            ObberaTabItem.Content = view;

            _clockIsOK = true;

            CreateCommandProperties();

            // The timer stays disabled until Connected or SelectedIndex starts it; its Tick runs
            // on the dispatcher of the constructing thread, so OnTimer may set bound properties
            // directly.
            _timer = new DispatcherTimer();
            _timer.Interval = new TimeSpan(0, 0, 1);
            _timer.IsEnabled = false;
            _timer.Tick += new EventHandler(OnTimer);
            _connected = false;
        }

        #endregion

        #region [ device propertie ]

        // The getter yields null when no device is set or the object is not an IDevice.
        public override IDevice Device
        {
            get
            {
                return _basicInfos as IDevice;
            }
            // The same object is cast to all four interfaces; a device lacking any of them throws
            // InvalidCastException, while null sets all four references to null.
            set
            {
                _basicInfos         = (IBasicInfos)value;
                _basicInfosVellevia = (IBasicInfosVellevia)value;
                _unitsVellevia      = (IUnitsVellevia)value;
                _password           = (IPassword)value;
            }
        }

        #endregion

        #region [ Process timer to show real time clock from device ]

        // Reads the device clock on each tick and takes device minus PC time. The status image is
        // re-announced only on a change of state, but InfoText is set on every tick. Any
        // exception, including one from a missing device, is swallowed and leaves the status as it
        // was.
        private void OnTimer(object sender, EventArgs e)
        {
            try
            {
                RealTimeClock = _basicInfos.DateTime;
                TimeSpan difference = RealTimeClock - DateTime.Now;

                // The tolerance is ±60 seconds inclusive. Example: device 12:00:30, PC 12:01:45
                // gives -75 s, so the clock counts as failed; -60 s still counts as OK.
                if ((difference.TotalSeconds < -60) || (difference.TotalSeconds > 60))
                {
                    if (_clockIsOK)
                    {
                       _clockIsOK = false;
                       OnPropertyChanged("ClockStatusImage"); 
                    }
                 
                    InfoText   = localize["Info.ClockFail.Text"];
                }
                else
                {
                    if (!_clockIsOK)
                    {
                        _clockIsOK = true;
                        OnPropertyChanged("ClockStatusImage");
                    }

                    InfoText   = localize["Info.ClockOK.Text"];
                }
            }
            catch
            {
            }
        }

        #endregion

        #region [ Public propertie ]

        // A false value stops polling at once. A true value reads data and starts the timer only
        // when this tab is selected; otherwise SelectedIndex does so once the tab is chosen.
        public override bool Connected
        {
            set
            {
                _connected = value;
                if (!value)
                {
                    _timer.Stop();
                    return;
                }
                else
                {
                    // fill actual value if this tab is selected, otherwise the view will be not updated
                    if (ObberaTabItem.IsSelected)
                    {
                        ReadActualData();
                        _timer.Start();
                    }
                }
            }
        }

        // The new index is compared with this tab's TabIndex. On a match the timer is enabled
        // whatever the connection state, while ReadActualData itself returns early when
        // disconnected; any other index pauses polling.
        public override int SelectedIndex
        {
            set
            {
                if (value == this.ObberaTabItem.TabIndex)
                {
                    ReadActualData();
                    _timer.IsEnabled = true;
                }
                else
                {
                    _timer.IsEnabled = false;
                }
            }
        }

        public override IDatabase Database
        {
            set { _database = value; }
        }


        #endregion

        #region [ Private methodes ]

        // Returns at once when disconnected or when a read is already running. ReadingData raises
        // PropertyChanged, so the view can show the busy state. An exception ends the remaining
        // assignments, and the values already set stay visible.
        private void ReadActualData()
        {
            if (!_connected)
            {
                return;
            }

            if (ReadingData)
            {
                return;
            }

            try
            {
                ReadingData = true;
                DeviceType      = _basicInfos.Name;
                // Pads the serial number to eight characters with leading zeros: "1234" becomes
                // "00001234", and longer numbers stay unchanged.
                SerialNumber    = _basicInfos.SerialNumber.PadLeft(8, '0');
                FirmwareVersion = _basicInfos.FirmwareVersion;
                FirmwareDate    = _basicInfos.FirmwareDate;
                RealTimeClock   = _basicInfos.DateTime;
                // The busy flag is cleared before the extended reads below; the finally block
                // clears it again when an exception skips this line.
                ReadingData     = false;

                // Builds text such as "512 MB <localized label> 2048 MB" from the two raw values.
                MemoryUsage = _basicInfosVellevia.MemoryUsage + " MB " + localize["Label.MemoryUsed.Text"] + " " + _basicInfosVellevia.TotalMemory + " MB";
                // Usage as a whole percentage, truncated by the int cast: 512 of 2048 gives 25,
                // and 700 of 2048 gives 34.
                MemoryProgress = (int)((Convert.ToDouble(_basicInfosVellevia.MemoryUsage) / Convert.ToDouble(_basicInfosVellevia.TotalMemory)) * 100.0);
                // The level is shown as text with a percent sign, e.g. "80 %", and separately as
                // an integer for the progress bar.
                BatteryLevel = _basicInfosVellevia.BatteryLevel + " %";
                BatteryProgress = Convert.ToInt32(_basicInfosVellevia.BatteryLevel);

                LastService = _basicInfosVellevia.LastService;
            }
            catch (Exception)
            {
                // ignore error
            }
            finally
            {
                ReadingData = false;
            }
        }

        #endregion

        #region [ Public Properties for binding view]

        public DateTime LastService
        {
            get
            {
                return _LastService;
            }
            set
            {
                _LastService = value;
                OnPropertyChanged("LastService");
            }
        }

        // False without a device and for the two device types named below, so the view can tell
        // real instruments apart. SynchronizeUnits raises its change after it clears Device.
        public bool IsRealDevice
        {
            get
            {
                if (this.Device == null)
                {
                    return false;
                }

                return !((this.Device.DeviceType == ElnoRex.Interfaces.DeviceType.obsator) || (this.Device.DeviceType == ElnoRex.Interfaces.DeviceType.soldalin_Simulation));
            }
        }

        public string BatteryLevel
        {
            get
            {
                return _BatteryLevel;
            }
            set
            {
                _BatteryLevel = value;
                OnPropertyChanged("BatteryLevel");
            }
        }

        public int MemoryProgress
        {
            get
            {
                return _MemoryProgress;
            }
            set
            {
                _MemoryProgress = value;
                OnPropertyChanged("MemoryProgress");
            }
        }

        public int BatteryProgress
        {
            get
            {
                return _BatteryProgress;
            }
            set
            {
                _BatteryProgress = value;
                OnPropertyChanged("BatteryProgress");
            }
        }

        public string TotalMemory
        {
            get
            {
                return _TotalMemory;
            }
            set
            {
                _TotalMemory = value;
                OnPropertyChanged("TotalMemory");
            }
        }

        public string MemoryUsage
        {
            get
            {
                return _MemoryUsage;
            }
            set
            {
                _MemoryUsage = value;
                OnPropertyChanged("MemoryUsage");
            }
        }

        public bool ReadingData
        {
            get
            {
                return _readingData;
            }
            set
            {
                _readingData = value;
                OnPropertyChanged("ReadingData");
            }
        }

        public ICommand SynchronizeClockCmd
        {
            get
            {
                return _synchronizeClockCmd;
            }
            set
            {
                _synchronizeClockCmd = value;
                OnPropertyChanged("SynchronizeClockCmd");
            }
        }

        public ICommand UpdateDeviceUnitsCmd
        {
            get
            {
                return _updateDeviceUnitsCmd;
            }
            set
            {
                _updateDeviceUnitsCmd = value;
                OnPropertyChanged("UpdateDeviceUnitsCmd");
            }
        }

        public ICommand FactoryResetCmd
        {
            get
            {
                return _FactoryResetCmd;
            }
            set
            {
                _FactoryResetCmd = value;
                OnPropertyChanged("FactoryResetCmd");
            }
        }

        public ICommand FirmwareUpdateCmd
        {
            get
            {
                return _FirmwareUpdateCmd;
            }
            set
            {
                _FirmwareUpdateCmd = value;
                OnPropertyChanged("FirmwareUpdateCmd");
            }
        }
        #endregion

        #region [ Commands]

        // When password protection is on, a cancelled dialog aborts. Otherwise the PC's local time
        // is written to the device, and the next timer tick shows the new clock status.
        private void SynchronizeClock()
        {
            if (_password.PasswordProtection)
            {
                PasswordDlgViewModel view = new PasswordDlgViewModel(_password);
                bool result = view.ShowDialog();
                if (result == false)
                {
                    return;
                }
            }
            try
            {
                _basicInfos.DateTime = System.DateTime.Now;
            }
            catch (Exception ex)
            {
                // Error 24010 is shown with the exception's message; the device clock keeps its
                // previous value as far as this method is concerned.
                ErrorBox.ShowError(localize.ResourceManager, 24010, ex.Message);
            }
        }

        // Takes the flow, pressure and temperature units from the database's preferences and fixes
        // humidity to percent RH. After writing them, the device is disconnected and Device is
        // cleared, which sets all four interface references to null. A failure at any step shows
        // FailureWriteUnits with the message.
        private void SynchronizeUnits()
        {
            try
            {
                Obbera.DB.Config dbConfig = new Obbera.DB.Config(_database);
                _unitsVellevia.FlowUnit             = dbConfig.PreferedFlow;
                _unitsVellevia.HumidityUnit         = Obbera.Library.Measurement.Unit.D_PercentRH;
                _unitsVellevia.PressureUnit         = dbConfig.PreferedClimatePressure;
                _unitsVellevia.TemperatureUnit      = dbConfig.PreferedTemperature;

                // The OverrideCursor is disposed on leaving the block, also when an exception is
                // thrown, so the wait cursor covers only the device write and the message.
                using (new OverrideCursor(Cursors.Wait))
                {
                    _unitsVellevia.UpdateUnitsOnDevice();

                    Device.Disconnect();
                    Device = null;

                    WPFMessageBox.Show(localize["Error.24032"],
                                      localize["Error.24032"] + " " + localize["Error.24032.Restart"],
                                      WPFMessageBoxButtons.OK,
                                      WPFMessageBoxImage.Default);
                    OnPropertyChanged("IsRealDevice");
                }
            }
            catch (Exception ex)
            {
                ErrorBox.ShowError(localize.ResourceManager, (int)ErrorNumbers.FailureWriteUnits, ex.Message);
            }
        }

        // Needs the password when protection is on, then a Yes/No confirmation; only No aborts.
        // After the reset a restart message follows. A failure is reported under the
        // FailureWriteUnits number.
        private void FactoryReset()
        {
            if (_password.PasswordProtection)
            {
                PasswordDlgViewModel view = new PasswordDlgViewModel(_password);
                bool result = view.ShowDialog();
                if (result == false)
                {
                    return;
                }
            }

            if (WPFMessageBoxResult.No == ErrorBox.ShowYesNo(localize.ResourceManager, (int)ErrorNumbers.QuestionToFirmwareReset))
            {
                return;
            }

            try
            {
                _basicInfosVellevia.DoFactoryReset();

               WPFMessageBox.Show(localize["Error.24032.Restart"],
                                  localize["Error.24032.Restart"],
                                  WPFMessageBoxButtons.OK,
                                  WPFMessageBoxImage.Default);
             }
            catch (Exception ex)
            {
                ErrorBox.ShowError(localize.ResourceManager, (int)ErrorNumbers.FailureWriteUnits, ex.Message);
            }
        }

        // Asks for the password when protection is on, then for a ZIP file; cancelling either step
        // aborts without contacting the device.
        private void FirmwareUpdate()
        {
            if (_password.PasswordProtection)
            {
                PasswordDlgViewModel view = new PasswordDlgViewModel(_password);
                bool result =  view.ShowDialog();
                if (result == false)
                {
                    return;
                }
            }

            //here we must show the filedialog to select the file
            System.Windows.Forms.OpenFileDialog firmwareFileDialog = new System.Windows.Forms.OpenFileDialog();
            // The filter has the form "description|*.zip", so only ZIP files are listed.
            firmwareFileDialog.Filter = (localize["ZIPFile"] + "|*.zip");
            firmwareFileDialog.Title = localize["Label.FirmwareUpdate.Text"];
            if (firmwareFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            try
            {
                Boolean result = false;
                // Only the update call runs under the wait cursor, so the result messages below
                // appear with the normal cursor.
                using (new OverrideCursor(Cursors.Wait))
                {
                    result =  _basicInfosVellevia.DoFirmwareUpdate(firmwareFileDialog.FileName);
                }

                // True shows the information InfoFirmwareReset; false shows FailureFirmwareUpdate
                // without detail, and an exception shows it with the message.
                if (result)
                {
                    ErrorBox.ShowInformation(localize.ResourceManager, (int)ErrorNumbers.InfoFirmwareReset);
                }
                else
                {
                    ErrorBox.ShowError(localize.ResourceManager, (int)ErrorNumbers.FailureFirmwareUpdate);
                }
            }
            catch (Exception ex)
            {
                ErrorBox.ShowError(localize.ResourceManager, (int)ErrorNumbers.FailureFirmwareUpdate, ex.Message);
            }
        }


        // Called from the constructor; assigns the backing fields directly, so no PropertyChanged
        // is raised. Each RelayCommand ignores its parameter.
        private void CreateCommandProperties()
        {
            _synchronizeClockCmd = new RelayCommand(a => SynchronizeClock());
            _updateDeviceUnitsCmd = new RelayCommand(a => SynchronizeUnits());
            _FactoryResetCmd = new RelayCommand(a => FactoryReset());
            _FirmwareUpdateCmd = new RelayCommand(a => FirmwareUpdate());
        }

        #endregion

        #region [ Public Properties for binding view ]

        public string DeviceType
        {
            get
            {
                return _deviceType;
            }
            set
            {
                _deviceType = value;
                OnPropertyChanged("DeviceType");
            }
        }

        public string SerialNumber
        {
            get
            {
                return _serialNumber;
            }
            set
            {
                _serialNumber = value;
                OnPropertyChanged("SerialNumber");
            }
        }

        public string FirmwareVersion
        {
            get
            {
                return _firmwareVersion;
            }
            set
            {
                _firmwareVersion = value;
                OnPropertyChanged("FirmwareVersion");
            }
        }

        public DateTime FirmwareDate
        {
            get
            {
                return _firmwareDate;
            }
            set
            {
                _firmwareDate = value;
                OnPropertyChanged("FirmwareDate");
            }
        }

        public DateTime RealTimeClock
        {
            get
            {
                return _realTimeClock;
            }
            set
            {
                _realTimeClock = value;
                OnPropertyChanged("RealTimeClock");
            }
        }

        // Builds a new BitmapImage from the Instrument assembly on every read; the view re-reads
        // it only when OnTimer raises the change.
        public ImageSource ClockStatusImage
        {
            get
            {
                if (_clockIsOK)
                {
                    return new BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.Instrument;component/images/ClockOK32.png", UriKind.RelativeOrAbsolute));
                }
                else
                {
                    return new BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.Instrument;component/images/ClockFail32.png", UriKind.RelativeOrAbsolute));
                }
            }
        }

        #endregion
    }
}
