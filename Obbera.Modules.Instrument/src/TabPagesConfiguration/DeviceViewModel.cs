/*
 * Shows a connected device's identity data (type, serial number, firmware version and date) and
 * its real-time clock on a configuration tab, and lets the user set the device clock to the PC's
 * local time. The constructor builds the tab and its view with this instance as DataContext,
 * creates the sync command and prepares a one-second timer that starts disabled. The Connected and
 * SelectedIndex setters decide when data is read and when the timer runs. Each tick compares the
 * device clock with local time and updates the status image and info text.
 */
namespace Obbera.Modules.Instrument.TabPagesConfiguration
{
    #region usings

    using System;
    using System.ComponentModel.Composition;
    using System.Resources;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;
    using Obbera.Base;
    using ElnoRex.Interfaces;
    using Obbera.Modules.Instrument.Interfaces;
    using Obbera.Modules.Interfaces;

    #endregion

    [Export(typeof(IConfigurationViewModel))]
    [ExportMetadata("ID", "Device")]
    [ExportMetadata("RequiredInterfaces", new Type[] { typeof(IBasicInfos) })]
    public class DeviceViewModel : BaseConfigurationViewModel
    {
        public DeviceViewModel()
            : base(ResourceHandler.GetResourceManager())
        {
            // The header text comes from the module's resource manager passed to the base
            // constructor.
            ObberaTabItem = new GalteDor.ObberaTabItem { Header = localize["Tab.Device.Text"] };

            Device view = new Device();
            view.DataContext = this;
            this.ObberaTabItem.Content = view;

            // Starting as OK means the first tick raises a ClockStatusImage change only if the
            // device clock is already off.
            _clockIsOK = true;

            CreateCommandProperties();

            // A DispatcherTimer raises Tick on the dispatcher thread that created it, so OnTimer
            // can set bound properties directly; it stays disabled until this tab is shown.
            _timer = new DispatcherTimer();
            _timer.Interval = new TimeSpan(0, 0, 1);        // 1 sec
            _timer.IsEnabled = false;
            _timer.Tick += OnTimer;

            _connected = false;
        }

        #region overrides

        // The getter yields null when the stored object does not implement IDevice; the setter's
        // explicit cast throws InvalidCastException for a device without IBasicInfos.
        public override IDevice Device
        {
            get { return _basicInfos as IDevice; }
            set { _basicInfos = (IBasicInfos)value; }
        }

        // Polled once per second; the difference is device time minus local time, e.g. device
        // 10:00:30 against local 10:01:45 gives -75 s, which counts as a failure. ClockStatusImage
        // is notified only when the state flips, because its getter builds a new image each time.
        // Any exception from the device read is swallowed, so the previous values stay and the
        // timer keeps ticking.
        private void OnTimer(object? sender, EventArgs? e)
        {
            try
            {
                RealTimeClock = _basicInfos.DateTime;
                                         
                TimeSpan timeSpan = RealTimeClock - DateTime.Now;
                // Differences of exactly plus or minus 60 seconds still count as OK.
                if ((timeSpan.TotalSeconds < -60) || (timeSpan.TotalSeconds > 60))
                {
                    if (_clockIsOK == true)
                    {
                        _clockIsOK = false;
                        OnPropertyChanged("ClockStatusImage");
                    }
                    InfoText = localize["Info.ClockFail.Text"];
                }
                else
                {
                    if (_clockIsOK == false)
                    {
                        _clockIsOK = true;
                        OnPropertyChanged("ClockStatusImage");
                    }
                    InfoText = localize["Info.ClockOK.Text"];
                }
            }
            catch
            {
            }
        }

        // Disconnecting always stops polling; connecting reads and starts the timer only when this
        // tab is the selected one.
        public override bool Connected
        {
            set
            {
                _connected = value;
                if (value == false)
                {
                    _timer.Stop();
                }
                else
                {
                    if (this.ObberaTabItem.IsSelected == true)
                    {
                        ReadActualData();
                        _timer.Start();
                    }
                }
            }
        }

        // Called with the index of the newly selected tab; setting IsEnabled has the same effect
        // as Start and Stop.
        public override int SelectedIndex
        {
            set
            {
                if (value == ObberaTabItem.TabIndex)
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

        #endregion

        #region private functions

        // Returns early when disconnected or when a read is already running. No try/finally
        // surrounds the device reads, so an exception leaves ReadingData true and later calls
        // return at that guard.
        private void ReadActualData()
        {
            if (_connected == false)
            {
                return;
            }

            if (ReadingData == true)
            {
                return;
            }

            ReadingData = true;
            DeviceType = _basicInfos.Name;
            // PadLeft fills to eight characters with leading zeros, e.g. "1234" becomes
            // "00001234"; longer values are kept whole.
            SerialNumber = _basicInfos.SerialNumber.PadLeft(8, '0');
            FirmwareVersion = _basicInfos.FirmwareVersion;
            FirmwareDate = _basicInfos.FirmwareDate;
            RealTimeClock = _basicInfos.DateTime;
            ReadingData = false;

        }

        #region synchronize clock
        // Writes local PC time to the device; the displayed clock is refreshed on the next timer
        // tick. A failure is shown as error 24010 with the exception message.
        private void SynchronizeClock()
        {
            try
            {
                _basicInfos.DateTime = System.DateTime.Now;
            }
            catch (Exception e)
            {
                ErrorBox.ShowError(localize.ResourceManager, 24010, e.Message);
            }
        }
        #endregion

        #endregion

        #region Comands

        private void CreateCommandProperties()
        {
            // The command parameter is ignored.
            _synchronizeClockCmd = new RelayCommand(
                (a) =>
                {
                    this.SynchronizeClock();
                });
        }

        #endregion
       
        #region Bindings

        public bool ReadingData
        {
            get => _readingData;
            set
            {
                _readingData = value; this.OnPropertyChanged("ReadingData");
            }
        }

        public ICommand SynchronizeClockCmd
        {
            get => _synchronizeClockCmd;
            set { _synchronizeClockCmd = value; this.OnPropertyChanged("SynchronizeClockCmd"); }
        }

        public string DeviceType
        {
            get => _deviceType;
            set
            {
                _deviceType = value; this.OnPropertyChanged("DeviceType");
            }
        }

        public string SerialNumber
        {
            get => _serialNumber;
            set
            {
                _serialNumber = value; this.OnPropertyChanged("SerialNumber");
            }
        }

        public string FirmwareVersion
        {
            get => _firmwareVersion;
            set
            {
                _firmwareVersion = value; this.OnPropertyChanged("FirmwareVersion");
            }
        }

        public DateTime FirmwareDate
        {
            get => _firmwareDate;
            set
            {
                _firmwareDate = value; this.OnPropertyChanged("FirmwareDate");
            }
        }

        public DateTime RealTimeClock
        {
            get => _realTimeClock;
            set
            {
                _realTimeClock = value; this.OnPropertyChanged("RealTimeClock");
            }
        }

        // Picks the OK or fail image from _clockIsOK and creates a new BitmapImage from the pack
        // URI on every get.
        public ImageSource? ClockStatusImage
        {
            get
            {
                if (_clockIsOK == true)
                {
                    return new BitmapImage(new Uri(@"pack://application:,,,/Obbera.Modules.Instrument;component/images/ClockOK32.png", UriKind.RelativeOrAbsolute));
                }
                else
                {
                    return new BitmapImage(new Uri(@"pack://application:,,,/Obbera.Modules.Instrument;component/images/ClockFail32.png", UriKind.RelativeOrAbsolute));
                }
            }
        }
        #endregion

        #region fields

        private bool _connected;
        private readonly DispatcherTimer _timer;
        // Set only through the Device property; OnTimer, ReadActualData and SynchronizeClock all
        // go through it.
        private IBasicInfos? _basicInfos;
        private bool _clockIsOK;
        private bool _readingData;

        private ICommand? _synchronizeClockCmd;
        private string? _deviceType;
        private string? _serialNumber;
        private string? _firmwareVersion;
        private DateTime _firmwareDate;
        private DateTime _realTimeClock;

        #endregion

    }
}
