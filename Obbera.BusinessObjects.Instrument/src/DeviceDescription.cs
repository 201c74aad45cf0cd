/*
 * Describes one attached measuring instrument and manages its connection to a driver. The
 * constructor corrects family and type from the product code, picks display and driver names, asks
 * the device provider for a driver and starts two one-second loops. A background worker polls the
 * driver's error state and sets a flag. A dispatcher timer turns that flag into an
 * InstrumentErrorStateChanged event on the thread that built the object. The SwitchTo methods move
 * ConnectionState, which raises ConnectionStateChanged on every real change, and a failed connect
 * starts a five-second timer that retries while the device is busy or not found. Equality and
 * hashing use only serial number and family.
 */
using System;
using System.ComponentModel;
using Common.Logging;
using Obbera.BusinessObjects.Instrument.Interfaces;
using ElnoRex;
using ElnoRex.Interfaces;
using Obbera.Base.StructureDescription;
using System.Threading;
using System.Windows.Threading;

namespace Obbera.BusinessObjects.Instrument
{
    /// <summary>
    /// DeviceDescription for the connected instrument
    /// </summary>
    public class DeviceDescription : IDeviceDescription, IDisposable
    {
        /// <summary>
        /// Guards Dispose(bool) so the worker cancellation is requested once.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Five-second retry timer; started only from the catch blocks of SwitchToConnected and
        /// SwitchToSwitchedOff, and stopped at the start of each SwitchTo method.
        /// </summary>
        private readonly DispatcherTimer _timer;
        /// <summary>
        /// One-second timer that forwards changes found by the worker; because it is a
        /// DispatcherTimer, its ticks run on the dispatcher of the constructing thread.
        /// </summary>
        private readonly DispatcherTimer _informationTimer;
        /// <summary>
        /// Runs InformationThreadDoWork; started only when a driver was loaded.
        /// </summary>
        private BackgroundWorker _informationThread;
        /// <summary>
        /// Last error state seen by the worker; written on the worker thread and read by
        /// OnCheckInformationState to build the event arguments.
        /// </summary>
        private InstrumentErrorState _state;
        private readonly IDeviceProvider _deviceProvider;
        /// <summary>
        /// Handoff flag: the worker sets it, and the timer handler clears it and raises the event.
        /// </summary>
        private bool _isInformationStateChanged;
        /// <summary>
        /// True unless the device type is one of the two cases in the constructor that clear it;
        /// OnTimerTick reads it through IsSilentConnectAllowed.
        /// </summary>
        private readonly bool _isSilentConnectAllowed;

        /// <summary>
        /// Empty DeviceDescription
        /// </summary>
        public static DeviceDescription Empty()
        {
            // Uses the product code that LoadInstrumentDriver treats as having no driver, so the
            // result has a null Device and NotInitialized state, and the null provider is never
            // called.
            return new DeviceDescription(null, ProductID.unknown, string.Empty, DeviceFamily.unknown, DeviceType.unknown, ConnectionState.NotConnected, string.Empty);
        }

        /// <summary>
        /// Instance field initializers run before the constructor body, so Log is ready for the
        /// first line of the constructor.
        /// </summary>
        private readonly ILog Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Order matters: ConnectionState is set from the argument before LoadInstrumentDriver
        /// runs, so the loader can replace it with NotInitialized or Ignored; no one can subscribe
        /// yet, so these changes raise no visible event.
        /// </summary>
        public DeviceDescription(IDeviceProvider deviceProvider, ProductID productID, string path, DeviceFamily deviceFamily, DeviceType deviceType, ConnectionState connectionState, string serialNumber)
        {
                Log.Info("DeviceDescription::DeviceDescription " + deviceFamily + ", DeviceType " + deviceType + ", ConnectionState " + connectionState + ", S/N " + serialNumber);

                // in various cases the deviceType is not accurate (esp 480 sd, <NoData> etc) so let's trust the ProductID
                if (productID == ProductID.vellevia_SD)
                {
                    // 480 sd
                    deviceFamily = DeviceFamily.vellevia;
                    // These corrected values feed the switch below, so this product code always
                    // lands in the Device_0480_5504 case and turns silent connect off.
                    deviceType = DeviceType.vellevia_SD;
                }
                else if (productID == ProductID.soldalin_Simulation)
                {
                    // 835-t2 simulation
                    deviceFamily = DeviceFamily.soldalin;
                    deviceType = DeviceType.soldalin_Simulation;
                }

                _isInformationStateChanged = false;

                // Cancellation support is needed so that CancelAsync in Dispose sets
                // CancellationPending, which the polling loop checks.
                _informationThread = new BackgroundWorker();
                _informationThread.WorkerSupportsCancellation = true;
                _informationThread.WorkerReportsProgress = false;
                _informationThread.DoWork += InformationThreadDoWork;

                // Defaults to true; only the two cases in the switch below clear it, and being
                // readonly it cannot change after construction.
                _isSilentConnectAllowed = true;

                _deviceProvider = deviceProvider;

                Path = path;
                DeviceFamily = deviceFamily;
                DeviceType = deviceType;
                DeviceName = string.Empty;
                DriverName = string.Empty;
                // Goes through the setter, which logs the value; LoadInstrumentDriver below may
                // still override it.
                ConnectionState = connectionState;
                SerialNumber = serialNumber;
                Device = null;

                // Configure DispatcherTimers used by this class 

                _timer = new DispatcherTimer { Interval = new TimeSpan(0, 0, 5) };
                _timer.Tick += OnTimerTick;

                _informationTimer = new DispatcherTimer { Interval = new TimeSpan(0, 0, 1) };
                _informationTimer.Tick += OnCheckInformationState;

                // Names follow the device type; only Default falls back to the family, and an
                // unmatched type or family leaves both names empty.
                switch (deviceType)
                {
                    case DeviceType.unknown:
                        switch (deviceFamily)
                        {
                            case DeviceFamily.obbera556_560:
                                DeviceName = "obbera 556/560";
                                DriverName = "Ixmevik";
                                break;

                            case DeviceFamily.alneza:
                                DeviceName = "obbera 570";
                                DriverName = "Alneza";
                                break;

                            case DeviceFamily.obsator:
                                DeviceName = "obbera 999";
                                DriverName = "Obsator";
                                break;

                            case DeviceFamily.vellevia:
                                DeviceName = "obbera 480";
                                DriverName = "Vellevia";
                                break;

                            case DeviceFamily.soldalin:
                                DeviceName = "obbera 835";
                                DriverName = "Soldalin";
                                break;
                        }
                        break;

                    case DeviceType.obbera556_1:
                    case DeviceType.obbera556_2:
                    case DeviceType.ixmevik_1:
                    case DeviceType.ixmevik_2:
                        DeviceName = "obbera 556/560";
                        DriverName = "Ixmevik";
                        break;

                    case DeviceType.alneza:
                        DeviceName = "obbera 570";
                        DriverName = "Alneza";
                        break;

                    //78940 no-name products 480 due to wlan
                    case DeviceType.vellevia:
                        DeviceName = "obbera 480";
                        DriverName = "Vellevia";
                        break;

                    //96038 no-name products 480 sd 
                    case DeviceType.vellevia_SD:
                        DeviceName = "obbera 480 SD";
                        DriverName = "Vellevia";
                        _isSilentConnectAllowed = false;
                        break;

                    case DeviceType.soldalin:
                        DeviceName = "obbera 835";
                        DriverName = "Soldalin";
                        break;

                    case DeviceType.soldalin_Simulation:
                        DeviceName = "obbera 835 Simulation";
                        DriverName = "Soldalin";
                        _isSilentConnectAllowed = false;
                        break;

                    case DeviceType.obsator:
                        DeviceName = "obbera 999";
                        DriverName = "Obsator";
                        break;
                }

                // Runs after the names are set; the loader may change ConnectionState and returns
                // null when no driver is available.
                Device = LoadInstrumentDriver(productID, serialNumber, path);

                // Start the information check if we have a valid device
                if (Device != null)
                    _informationThread.RunWorkerAsync();
                // Started even without a driver; the flag is then never set, so every tick returns
                // at once.
                _informationTimer.Start();
        }

        /// <summary>
        /// Implements IDisposable to free unmanager resources
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Cancels the information thread
        /// </summary>
        public void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // Stops both timers and requests cancellation; the worker leaves its loop after
                // finishing its current pass and one-second sleep.
                if (disposing)
                {
                    _timer.Stop();
                    _informationTimer.Stop();

                    // cancel the thread
                    if (_informationThread != null)
                        _informationThread.CancelAsync();
                }

                _disposed = true;
            }
        }

        /// <summary>
        /// Gets or sets the device family.
        /// </summary>
        public DeviceFamily DeviceFamily
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the device type.
        /// </summary>
        public DeviceType DeviceType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the device description.
        /// </summary>
        public string DeviceName
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the path to the driver.
        /// </summary>
        public string Path
        {
            get;
            set;
        }
        /// <summary>
        /// Gets the instance to the driver.
        /// </summary>
        public IDevice Device
        {
            get;
            set;
        }
        /// <summary>
        /// Gets the name of the driver to substitute the right driver.
        /// </summary>
        public string DriverName
        {
            get;
            set;
        }
        /// <summary>
        /// Gets the instance of IStructureDescription used to access the storage.
        /// </summary>
        public IStructureDescription StorageStructure
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the connection state.
        /// </summary>
        private ConnectionState _connectionState;
        public ConnectionState ConnectionState
        {
            get
            {
                return _connectionState;
            }
            set
            {
                // Assigning the current value does nothing, so ConnectionStateChanged fires only
                // on a real change and on whatever thread made the assignment.
                if (value != _connectionState)
                {
                    _connectionState = value;
                    Log.Info("Instrument " + DeviceType + ", S/N " + SerialNumber + ", new connection state " + _connectionState);

                    if (ConnectionStateChanged != null)
                        ConnectionStateChanged(this, EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// S/N of connected instrument
        /// </summary>
        public string SerialNumber
        {
            get;
            set;
        }
        
        /// <summary>
        /// Switch to Connected
        /// </summary>
        public void SwitchToConnected()
        {
            Log.Info("DeviceDescription::SwitchToConnected");

            // Stopping first keeps a retry tick from re-entering while this call runs; only the
            // catch below restarts it.
            _timer.Stop();

            if (Device != null)
            {
                // Ignored persists here: the method returns without connecting and the retry timer
                // stays stopped.
                if (ConnectionState == ConnectionState.Ignored)
                    return;

                try
                {
                    // Open a connection if there is no other listener, otherwise connect is counted with one
                    Device.Connect();

                    // DeviceType is refreshed from the driver, but DeviceName and DriverName are
                    // not recomputed.
                    DeviceType = Device.DeviceType;

                    // If the device is still connected change connection state
                    // the extra check is necessary because the device might be disconnected by the above connect call
                    if (Device.IsConnected == true)
                    {
                        // set \ reset state
                        ConnectionState = ConnectionState.Connected;
                        // update path
                        if (Path != Device.DevicePath && !string.IsNullOrWhiteSpace(Device.DevicePath))
                            Path = Device.DevicePath;
                    }
                }
                catch (DeviceException dex)
                {
                    Log.Info("DeviceDescription::SwitchToConnected Exception " + dex.DeviceError);
                    // A busy port maps to InUse and every other device error to DeviceNotFound;
                    // OnTimerTick retries both. Exceptions other than DeviceException leave this
                    // method with the timer stopped.
                    if (dex.DeviceError == DeviceError.PortInUse)
                        ConnectionState = ConnectionState.InUse;
                    else
                        ConnectionState = ConnectionState.DeviceNotFound;

                    // try again later
                    _timer.Start();
                }
            }
            else
            {
                // With no driver there is nothing to connect, so the device is marked Ignored.
                ConnectionState = ConnectionState.Ignored;
            }

            Log.Info("DeviceDescription::SwitchToConnected State " + ConnectionState);
        }

        /// <summary>
        /// Switch to Disconnected
        /// </summary>
        public void SwitchToDisconnected()
        {
            Log.Info("DeviceDescription::SwitchToDisconnected");

            _timer.Stop();

            if (Device != null)
            {
                switch (ConnectionState)
                {
                    // A non connected device, no need to disconnect
                    case ConnectionState.Ignored:
                        // Ignored devices were never connected, so there is nothing to release.
                        return;

                    default:
                        try
                        {
                            // Any exception from Disconnect is discarded, so the state always ends
                            // as NotInitialized, a state the retry timer does not act on.
                            Device.Disconnect();
                        }
                        catch
                        { }

                        ConnectionState = ConnectionState.NotConnected;
                        return;
                }
            }
            else
            {
                ConnectionState = ConnectionState.Ignored;
            }
        }

        /// <summary>
        /// Switch to SwitchedOff
        /// </summary>
        public void SwitchToSwitchedOff()
        {
            // Unlike SwitchToConnected, this has no Ignored check, sets Connected without checking
            // IsConnected, and uses NotInitialized rather than Ignored when there is no driver.
            Log.Info("DeviceDescription::SwitchToSwitchedOff");

            _timer.Stop();

            if (Device != null)
            {
                try
                {
                    // Open a connection if there is no other listener, otherwise connect is counted with one
                    Device.Connect();

                    DeviceType = Device.DeviceType;

                    // Set right after Connect returns, without a driver check, because any failure
                    // arrives as an exception.
                    ConnectionState = ConnectionState.Connected;
                }
                catch (DeviceException dex)
                {
                    if (dex.DeviceError == DeviceError.PortInUse)
                        ConnectionState = ConnectionState.InUse;
                    else
                        ConnectionState = ConnectionState.DeviceNotFound;

                    // try again later
                    _timer.Start();
                }
            }
            else
            {
                ConnectionState = ConnectionState.NotConnected;
            }
        }

        /// <summary>
        /// Creates the storage structure once per instance; later calls are ignored whatever type
        /// they pass. If CreateInstance or the cast throws, StorageStructure stays null, so a later
        /// call can try again.
        /// </summary>
        public void CreateStorageStructure(Type implementationType, object[] arg)
        {
            // This is scoped to the lifecycle of the device, once per instrument
            if (StorageStructure != null)
                return;

            // A null arg selects the parameterless constructor; otherwise the constructor matching
            // the argument types is used.
            if (arg != null)
            {
                StorageStructure = (IStructureDescription)Activator.CreateInstance(implementationType, arg);
            }
            else
            {
                StorageStructure = (IStructureDescription)Activator.CreateInstance(implementationType);
            }

        }

        public bool Equals(IDeviceDescription other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // The static object.Equals handles null serial numbers, so two descriptions with null
            // serials and the same family compare equal.
            return Equals(other.SerialNumber, SerialNumber) && Equals(other.DeviceFamily, DeviceFamily);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type check, so a subclass instance is never equal through this overload,
            // while Equals(IDeviceDescription) accepts any implementation.
            if (obj.GetType() != typeof(DeviceDescription)) return false;
            return Equals((IDeviceDescription)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Uses the same two fields as Equals, so equal instances hash alike; unchecked
                // lets the multiply wrap. Example: with a null serial the result is 0 * 397 ^
                // family hash, which is just the family hash.
                return ((SerialNumber != null ? SerialNumber.GetHashCode() : 0) * 397) ^ DeviceFamily.GetHashCode();
            }
        }

        /// <summary>
        /// Triggered every interval of the _timer
        /// </summary>
        private void OnTimerTick(object sender, EventArgs e)
        {
            // Device types that cleared the flag in the constructor are never reconnected
            // automatically.
            if (IsSilentConnectAllowed == false)
                return;

            // Only these two states are retried; SwitchToConnected stops the timer and restarts it
            // on another failure, so retries repeat every five seconds until a connect succeeds or
            // the state changes.
            if (ConnectionState == ConnectionState.DeviceNotFound || ConnectionState == ConnectionState.InUse)
                SwitchToConnected();
        }

        /// <summary>
        /// Loads the driver for the instrument using the product id
        /// </summary>
        private IDevice LoadInstrumentDriver(ProductID productID, string serialNumber, string devicePath)
        {
            // The same product code Empty uses; it means no driver is loaded.
            if (productID == ProductID.unknown)
            {
                ConnectionState = ConnectionState.NotConnected;
                return null;
            }

            // "X04" gives uppercase hex padded to four digits, for example 0x1A2 becomes "01A2";
            // this string is the provider's lookup key.
            string productIDasString = ((int)productID).ToString("X04");
            try
            {
                // Any exception here, whether from the provider or from the setup calls below,
                // falls into the catch and marks the device Ignored.
                IDevice device = _deviceProvider.GetDevice(productIDasString);
                device.SerialNumberToConnect(serialNumber);
                device.DevicePath = devicePath;
                device.ProductID = productID;

                return device;
            }
            catch 
            {
                ConnectionState = ConnectionState.Ignored;
                return null;
            }
        }

        /// <summary>
        /// A thread checking for information state of the device.
        /// 
        /// A BackgroundWorker is used to check for current information state of the device. <br/>
        /// If there are changes an event is fired
        /// 
        /// <note><br/>
        /// Implementation of reading more than one state may be not required.
        /// One information should be sufficient.
        /// </note>
        /// </summary>
        private void InformationThreadDoWork(object sender, DoWorkEventArgs e)
        {
            // The cancel flag is checked once per pass, so the loop ends up to about a second
            // after CancelAsync.
            while (!_informationThread.CancellationPending)
            {
                try
                {
                    // 23588 - Zeigen von möglichen Problemen mit dem angeschlossenen Messgerät
                    // Legacy code read _instrumentController.GetInstrumentErrorStates()
                    // Due to performance reasons we may ignore the HighLevel polling of device states

                    InstrumentErrorState instrumentErrorState = InstrumentErrorState.OK;
                    // The error state is read only while connected; otherwise OK is assumed.
                    if (Device.IsConnected)
                        instrumentErrorState = Device.InstrumentErrorState;

                    // Notify only if states not 0
                    // Otherwise a dongle without read / write capability will block every read request 
                    // 81924 - Datalogger-Initialisierung findet im Hintergrund ständig statt und verunmöglicht Messungen
                    if (instrumentErrorState != _state || instrumentErrorState != InstrumentErrorState.OK)
                    {
                        // The flag is set when the state differs from the last value or is not OK,
                        // so a lasting fault re-raises the event every second. Example: readings
                        // OK, X, X, OK set the flag on the second, third and fourth pass.
                        _state = instrumentErrorState;
                        _isInformationStateChanged = true;
                        Log.Info("InformationThreadDoWork Changed detected " + _state);
                    }
                }
                catch (DeviceException ex)
                {
                    // This error ends the worker: return skips the sleep and the loop, and nothing
                    // shown restarts it. Other DeviceException errors are ignored and polling
                    // continues.
                    if (ex.DeviceError == DeviceError.ICommunicationStillRunning)
                        return;
                }
                catch (Exception ex)
                {
                    // Any other exception is logged and polling continues.
                    Log.Info("InformationThreadDoWork " + ex.Message);
                }

                Thread.Sleep(1000);
            }
            Log.Info("InformationThreadDoWork canceled");
        }

        private void OnCheckInformationState(object sender, EventArgs e)
        {
            // Runs on the dispatcher thread; if the worker set the flag several times between
            // ticks, only the latest _state is reported, once.
            if (!_isInformationStateChanged)
                return;

            // Cleared before the event is raised, so a change the worker finds while handlers run
            // is kept for the next tick.
            _isInformationStateChanged = false;
            if (InstrumentErrorStateChanged != null)
                InstrumentErrorStateChanged(this, new InstrumentErrorStateChangedEventArgs(_state));
        }

        /// <summary>
        /// Event signaling that connection state has been changed
        /// </summary>
        public event EventHandler ConnectionStateChanged;

        /// <summary>
        /// Event signaling that an error has occured
        /// </summary>
        public event InstrumentErrorStateChangedEventHandler InstrumentErrorStateChanged;

        public bool IsSilentConnectAllowed
        {
            // Fixed at construction; false only for the two device types that cleared it in the
            // constructor.
            get { return _isSilentConnectAllowed; }
        }
    }
}
