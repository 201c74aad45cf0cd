/*
 * Base view model for the online instrument pages. On activation it wraps the connected device in
 * an online manager, builds the display tabs, restores the saved measure type and cycle, and
 * starts a dispatcher timer. Each timer tick drives a small state machine: Off or InvalidState
 * tries to connect, PowerDown probes the device, and Active runs a periodic alive check. The tick
 * interval is 5 s while the instrument is not Active and 500 ms while it is. The Start and Stop
 * commands depend on that state, on the crash flag and on the manager. Deactivate stops
 * everything, offers to save a dirty protocol, stores the measure type and cycle in the database
 * config, and then releases the manager.
 */
namespace Obbera.Modules.Instrument
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;

    using Common.Logging;

    using NValidate.Framework;

    using Obbera.Base;
    using Obbera.BusinessObjects.Instrument;
    using Obbera.BusinessObjects.Instrument.Interfaces;
    using Obbera.BusinessObjects.Measurement.Interfaces;
    using Obbera.DataAccess.Interfaces;
    using Obbera.DB;
    using ElnoRex;
    using ElnoRex.Interfaces;
    using Obbera.Modules.Instrument.MeasurementViewer;
    using Obbera.Modules.Interfaces;
    using Obbera.Report;

    using Obbera.Library.Measurement;
    using GalteDor;
    using InstrumentState = ElnoRex.Interfaces.InstrumentState;

    /// <summary>
    /// provides the basic functionality for the different online viewmodels
    /// which usually inherited from this component
    /// </summary>

    //ReSharper disable once InconsistentNaming
    public abstract class OnlineBaseViewModel : ObberaPage
    {
        //ReSharper disable once InconsistentNaming
        readonly ProgramType _programType;

        //ReSharper disable once InconsistentNaming
        protected readonly IConnectionInformer _connectionInformer;

        //ReSharper disable once InconsistentNaming
        readonly IArchiveExplorer _archiveExplorer;

        /// <summary>
        /// Set only by IsActivated; until then OnConnectionChanged forces Connected to false and
        /// returns early.
        /// </summary>
        bool _isActivated;

        //ReSharper disable once InconsistentNaming
        IDatabase _database;

        /// <summary>
        /// timer is called every second to refresh the data displayed
        /// </summary>

        //ReSharper disable once InconsistentNaming
        readonly DispatcherTimer _timer;

        /// <summary>
        /// Re-entry guard for OnTimerTick; ActivateWPF clears it before calling the tick directly.
        /// </summary>
        bool _inTimer;

        //ReSharper disable once InconsistentNaming
        protected readonly IProtocolManager _protocolManager;

        /// <summary>
        /// The same object as _device, cast to IOnline in ActivateWPF.
        /// </summary>
        IOnline _online;

        //ReSharper disable once InconsistentNaming
        IDevice _device;

        /// <summary>
        /// Set when the connection reports an unsupported device family; it blocks CanStart until
        /// the next ActivateWPF clears it.
        /// </summary>
        bool _crashed;

        /// <summary>
        /// Cleared on data loss and set again when recording starts, stops or the cycle is raised
        /// enough; while false, the online chart tab is blocked and the table tab is used.
        /// </summary>
        bool _chartSelectionAllowed;

        /// <summary>
        /// Time the chart-blocked banner was shown; updateTabPageInfoVisibility hides the banner
        /// one minute later.
        /// </summary>
        DateTime _noChartStartMessage;

        //ReSharper disable once InconsistentNaming
        Visibility _noChartMessageVisibility;

        readonly ProtocolDisplayController _protocolDisplay;

        //ReSharper disable once InconsistentNaming
        InstrumentState _state;

        /// <summary>
        /// Time of the last successful alive probe; CheckIsAlive probes the device at most every 5
        /// seconds.
        /// </summary>
        DateTime _dateTimeIsAliveChecked;

        //ReSharper disable once InconsistentNaming
        IOnlineManager _onlineManager;

        /// <summary>
        /// logging facility
        /// </summary>

        //ReSharper disable once InconsistentNaming
        readonly ILog _logger;

        /// <summary>
        /// a list of online measurement types - used for display in a presentation technology conform type free lists
        /// in ok cancel dialog: ListTypeEditorWithButtons
        /// </summary>
        ObservableCollection<ComboBoxItem> _allMeasureTypes;

        /// <summary>
        /// a list of measurement type identifier used as a zero based index for a bound xaml proeprtie
        /// </summary>
        int _selectedMeasureType;

        string _measureType;

        string _pressureText;

        string _pressureDescriptionText;

        string _refrigerant;

        //ReSharper disable once InconsistentNaming
        int _pressureType;

        string _infoText;

        bool _connected;

        /// <summary>
        /// Cycle in seconds; the online manager receives it in milliseconds.
        /// </summary>
        double _measureCycle;

        //ReSharper disable once InconsistentNaming
        double _minMeasureCycle = 2.0;

        ICommand _startCmd;

        ICommand _stopCmd;

        /// <summary>
        /// Mirrors the online manager's started flag after Start and is cleared on Stop and
        /// Deactivate.
        /// </summary>
        bool isStarted;

        /// <summary>
        /// Index into OnlineTabList; every assignment is also forwarded to the protocol display.
        /// </summary>
        int _selectedIndex;

        string _adornerText;

        /// <summary>
        /// onlinePanel is placed into the border of a new OnlineBase page, and the page's
        /// DataContext is this view model. The timer is created here but only started by
        /// ActivateWPF, and only when a device is present.
        /// </summary>
        protected OnlineBaseViewModel(UserControl onlinePanel, IConnectionInformer connectionInformer, IProgramTypeProvider progProvider, IArchiveExplorer archiveExplorer, IProtocolManager protocolManager)
            : base(ResourceHandler.GetResourceManager())
        {
            // The logger is named after the concrete subclass, so each online page logs under its
            // own type.
            _logger = LogManager.GetLogger(GetType().FullName);

            IsStarted = false;
            Connected = false;
            ChartSelectionAllowed = true;
            _protocolManager = protocolManager;

            _protocolDisplay = new ProtocolDisplayController(progProvider);
            _programType = progProvider.ProgramType;
            _inTimer = false;
            _state = InstrumentState.Off;

            _dateTimeIsAliveChecked = DateTime.Now;
            OnlineTabList = new ObservableCollection<ObberaTabItem>();
            OnlineBase onlineBase = new OnlineBase {OnlineControlPanelBorder = {Child = onlinePanel}};
            Page = onlineBase;
            Page.DataContext = this;

            AllMeasureTypes = new ObservableCollection<ComboBoxItem>();
            _isActivated = false;
            _connectionInformer = connectionInformer;
            _archiveExplorer = archiveExplorer;
			// Starting interval only; every tick resets it to 5 s or 500 ms depending on the
			// state.
			_timer = new DispatcherTimer { Interval = new TimeSpan(0, 0, 1) };
			_timer.Tick += OnTimerTick;

            CreateCommandProperties();
        }

        #region IObberaPage Member

        public override bool IsChildModul()
        {
            return true;
        }

        public override string GetCategory()
        {
            return localize["Category.Device.Text"];
        }

        public override void ActivateWPF(Frame frame, IDatabase database, object parameter = null)
        {
            Demand.That(frame, "frame").IsNotNull();
            Demand.That(database, "database").IsNotNull();

            // The Connected assignments below rewrite this text: any change of Connected to false
            // sets it to the no-instruments text.
            AdornerText = localize["Info.Connecting.Text"];

            _protocolDisplay.Activate();
            _inTimer = false;
            _protocolManager.Protocol.Clear();
            // InvalidState makes the first tick call Connect and InitData.
            _state = InstrumentState.InvalidState;
            _database = database;
            Connected = true;
            _isActivated = false;
            InfoText = localize["Info.NoInstruments.Text"];
            _protocolDisplay.OnlineArchiveExplorer = _archiveExplorer;
            _protocolDisplay.Database = database;
            OnlineTabList.Clear();

            IDeviceDescription deviceDescription = _connectionInformer.CurrentDevice;
            if (deviceDescription != null)
            {
                _device = deviceDescription.Device;
                if (_device != null)
                {
                    // The device must implement IOnline; the cast throws otherwise.
                    _online = (IOnline)_device;
                    MinMeasureCycle = _online.GetMinOnlineCycle();
                    // Seconds to milliseconds with rounding, e.g. 2.5 s → (int)(2500 + 0.5) = 2500
                    // ms. SetDefaultMeasureCycle below replaces this value through the
                    // MeasureCycle setter.
                    _onlineManager = new OnlineManager(_online, _protocolManager) { MeasureCycle = (int)(1000 * MeasureCycle + 0.5) };
                    _onlineManager.InstrumentError += OnInstrumentError;
                    _onlineManager.DataLostStateChanged += OnDataLostChanged;

                    // The tabs are created against the manager's protocol manager, so the tabs
                    // show the data the manager records.
                    IEnumerable<ITabAssociated> enumOnlineTabPages = _protocolDisplay.SetupTabsForOnlineViewing(_onlineManager.ProtocolManager);

                    foreach (ITabAssociated tabPage in enumOnlineTabPages)
                    {
                        OnlineTabList.Add(tabPage.ObberaTabItem);
                    }
                    SelectedIndex = 0;
                    FillListWithMeasureTypes();
                    // Requires at least one measure type: FillListWithMeasureTypes must have
                    // filled the list, or this index throws.
                    MeasureType = (string)AllMeasureTypes[SelectedMeasureType].Content;
                    SetDefaultMeasureCycle();
                    _crashed = false;

                    _inTimer = false;
                    // Runs one tick right away, so the connection attempt does not wait for the
                    // first timer interval.
                    OnTimerTick(this, null);

                    _timer.Start();

                    // Removed again in Deactivate; IsActivated calls the handler once itself.
                    _connectionInformer.ConnectionChanged += OnConnectionChanged;
                }
            }
            // Navigation happens even without a device; the page then shows only the
            // no-instruments adorner.
            frame.Navigate(Page);
            // After this, the real connected state comes from OnConnectionChanged when IsActivated
            // runs.
            Connected = false;
        }

        /// <summary>
        /// Must follow ActivateWPF, which subscribes to connection changes and sets _device, so
        /// that the family check can evaluate the current device.
        /// </summary>
        public override void IsActivated()
        {
            _isActivated = true;
            OnConnectionChanged(this, EventArgs.Empty);
        }

        public override bool Deactivate()
        {
            // Timer and recording are halted before the save prompt, so nothing changes the
            // protocol while the dialog is open.
            _timer.Stop();
            if (_onlineManager != null)
            {
                _onlineManager.Stop();
            }

            if (_protocolManager != null && _protocolManager.IsDirty)
            {
                // Yes saves and then continues, No discards and continues, and any other answer
                // falls into the default branch.
                switch (ErrorBox.ShowYesNoCancel(localize.ResourceManager, 24004))
                {
                    case WPFMessageBoxResult.No:
                        break;
                    case WPFMessageBoxResult.Yes:
                        _protocolDisplay.SaveData();
                        break;
                    default:
                        // Cancel undoes the halt: the timer restarts, recording resumes if it was
                        // running, and returning false keeps this page active.
                        _timer.Start();
                        if (IsStarted)
                        {
                            _onlineManager.Start(false);
                        }
                        return false;
                }
            }

            Connected = false;
            _isActivated = false;
            _protocolDisplay.Deactivate();
            IsStarted = false;

            _connectionInformer.ConnectionChanged -= OnConnectionChanged;

            // Saves the selected type name and its cycle under the keys that
            // FillListWithMeasureTypes and SetDefaultMeasureCycle read on the next activation.
            Config _config = new Config(_database);
            int index = SelectedMeasureType;
            if (0 <= index && index < AllMeasureTypes.Count)
            {
                string type = (string)AllMeasureTypes[index].Content;
                _config.setValue("Online.DefaultMeasType", type);
                _config.setValue("Online." + (string)AllMeasureTypes[index].Content + ".Cycle", MeasureCycle.ToString());
            }

            if (_device != null)
            {
                _device = null;
            }

            if (_protocolManager != null)
            {
                _protocolManager.Protocol.Clear();
            }

            if (_onlineManager != null)
            {
                // Handlers are detached before Dispose, so a disposed manager cannot call back
                // into this page.
                _onlineManager.DataLostStateChanged -= OnDataLostChanged;
                _onlineManager.InstrumentError -= OnInstrumentError;
                _onlineManager.Dispose();
            }
            _onlineManager = null;
            return true;
        }

        /// <summary>
        /// Raised by the online manager; recording is stopped before the error message (id 24007)
        /// is shown.
        /// </summary>
        void OnInstrumentError(object sender, EventArgs e)
        {
            Stop(null);
            ErrorBox.ShowError(localize.ResourceManager, 24007);
        }

        /// <summary>
        /// Rebuilds the combo items from the translated measure type names. It selects the entry
        /// equal to the stored default, which falls back to the field under key "99". If no name
        /// matches, index 0 stays selected; with duplicate names the last match wins.
        /// </summary>
        void FillListWithMeasureTypes()
        {
            var Config = new Config(_database);
            AllMeasureTypes.Clear();
            FieldList measureType = MeasureTypes.TranslateNames(new Config(_database), _programType, false, _database);

            string lastOnlineType = Config.getValue("Online.DefaultMeasType", measureType.GetField("99"));
            int bindingIndex = 0;
            for (int idx = 0; idx < measureType.Count; idx++)
            {
                var item = new ComboBoxItem {Content = measureType.GetField(idx)};
                AllMeasureTypes.Add(item);
                if (measureType.GetField(idx) == lastOnlineType)
                {
                    bindingIndex = idx;
                }
            }

            // With an empty list the previous SelectedMeasureType stays unchanged.
            if (AllMeasureTypes.Count > bindingIndex)
            {
                SelectedMeasureType = bindingIndex;
            }
        }

        public ObservableCollection<ComboBoxItem> AllMeasureTypes
        {
            get
            {
                return _allMeasureTypes;
            }

            set
            {
                _allMeasureTypes = value;
                OnPropertyChanged("AllMeasureTypes");
            }
        }

        public int SelectedMeasureType
        {
            get
            {
                return _selectedMeasureType;
            }

            set
            {
                _selectedMeasureType = value;
                OnPropertyChanged("SelectedMeasureType");
            }
        }

        /// <summary>
        /// Reads the stored cycle for the selected type and uses 10 when the value is missing, not
        /// an integer, or below 1. For example, "abc" → 10, "0" → 10, "5" → 5. The MeasureCycle
        /// setter then raises values below MinMeasureCycle to that minimum.
        /// </summary>
        void SetDefaultMeasureCycle()
        {
            var config = new Config(_database);

            int value = 10;
            int index = SelectedMeasureType;
            if (0 <= index && index < AllMeasureTypes.Count)
            {                
                string delay = config.getValue("Online." + (string)AllMeasureTypes[index].Content + ".Cycle", "10");

                if (!int.TryParse(delay, out value) || value < 1)
                {
                    value = 10;
                }
            }

            MeasureCycle = System.Convert.ToDouble(value);
        }

        /// <summary>
        /// Sets Connected from the current device's family. The alneza family also takes its
        /// measure type label from the device's online type. The unknown family marks the page as
        /// crashed and resets the state so the next tick reconnects. Other unsupported families are
        /// marked crashed but keep their state.
        /// </summary>
        void OnConnectionChanged(object sender, EventArgs e)
        {
            _logger.Info("OnlineBaseViewModel::OnConnectionChanged");
            if (!_isActivated)
            {
                _logger.Info("OnlineBaseViewModel::OnConnectionChanged connected false");
                Connected = false;
                return;
            }
            IDeviceDescription deviceDescription = _connectionInformer.CurrentDevice;
            if (deviceDescription == null)
            {
                InfoText = localize["Info.NoInstruments.Text"];
                Connected = false;
                return;
            }
            _logger.Info("OnlineBaseViewModel::OnConnectionChanged " + deviceDescription.DeviceFamily + " " + deviceDescription.SerialNumber);
            switch (deviceDescription.DeviceFamily)
            {
                case DeviceFamily.alneza:
                    Connected = true;
                    int iType = _device.OnlineType;
                    MeasureType = localize["Online." + iType.ToString() + ".Text"];
                    break;
                case DeviceFamily.obbera556_560:
                case DeviceFamily.obsator:
                case DeviceFamily.vellevia:
                case DeviceFamily.soldalin:
                    Connected = true;
                    break;
                case DeviceFamily.unknown:
                    Connected = false;
                    _crashed = true;
                    InfoText = localize["Info.NoInstruments.Text"];
                    _state = InstrumentState.InvalidState;
                    break;
                default:
                    Connected = false;
                    _crashed = true;
                    InfoText = localize["Info.NoInstruments.Text"];
                    break;
            }
        }

        /// <summary>
        /// One step of the connection state machine, followed by the interval for the next step.
        /// Every DeviceException path ends in ClearData, which switches the instrument off and
        /// links to the connection manager module.
        /// </summary>
        void OnTimerTick(object sender, EventArgs eventArgs)
        {
            // Skips the tick while an earlier tick is still running.
            if (_inTimer)
            {
                return;
            }

            _inTimer = true;
            // Done first so the blocked chart tab is left and the banner timeout is checked on
            // every tick.
            updateTabPageInfoVisibility();

            Common.Logging.LogManager.GetCurrentClassLogger().InfoFormat("OnTimerTick: Instrument state {0}", _state);

            switch (_state)
            {
                case InstrumentState.Off:
                case InstrumentState.InvalidState:
                    try
                    {
                        Common.Logging.LogManager.GetCurrentClassLogger().Info("OnTimerTick: Instrument state off or Invalid, calling InitData");
                        // The state is set to Active before InitData; if InitData throws a
                        // DeviceException, the catch below replaces that state.
                        _device.Connect();
                        _state = InstrumentState.Active;
                        InitData();
                    }
                    catch (DeviceException ex)
                    {
                        _logger.Info("connection exception " + ex.Message);
                        // A lost connection goes to PowerDown and a foreign device stays
                        // InvalidState. Both end in ClearData.
                        if (ex.DeviceError == DeviceError.NoConnection)
                        {
                            _state = InstrumentState.PowerDown;
                            ClearData();
                        }
                        else if (ex.DeviceError == DeviceError.OtherObberaDevice)
                        {
                            _state = InstrumentState.InvalidState;
                            ClearData();
                        }
                        else
                        {
                            _state = InstrumentState.PowerDown;
                            ClearData();
                        }
                    }
                    break;
                case InstrumentState.PowerDown:
                    try
                    {
                        // A successful probe counts as a power-up and reinitialises the data.
                        // Other errors disconnect the device and fall back to Off, so the next
                        // tick reconnects.
                        _device.IsAlive();
                        _state = InstrumentState.Active;
                        Common.Logging.LogManager.GetCurrentClassLogger().Info("OnTimerTick: Instrument state powerdown , calling InitData");
                        InitData();
                    }
                    catch (DeviceException ex)
                    {
                        if (ex.DeviceError == DeviceError.NoConnection)
                        {
                            _state = InstrumentState.PowerDown;
                            ClearData();
                        }
                        else
                        {
                            _state = InstrumentState.Off;
                            _device.Disconnect();
                            ClearData();
                        }
                    }
                    break;
                case InstrumentState.Active:
                    try
                    {
                        // Throws DeviceException on failure; the handling matches the PowerDown
                        // branch.
                        CheckIsAlive();
                    }
                    catch (DeviceException ex)
                    {
                        if (ex.DeviceError == DeviceError.NoConnection)
                        {
                            _state = InstrumentState.PowerDown;
                            ClearData();
                        }
                        else
                        {
                            _state = InstrumentState.Off;
                            _device.Disconnect();
                            ClearData();
                        }
                    }
                    break;
            }

            // Slow polling at 5 s for every inactive state, and 500 ms while Active, so the alive
            // check and the tab updates stay responsive.
            switch (_state)
            {
                case InstrumentState.Off:
                    _timer.Interval = new TimeSpan(0, 0, 5);
                    break;
                case InstrumentState.InvalidState:
                    _timer.Interval = new TimeSpan(0, 0, 5);
                    break;
                case InstrumentState.PowerDown:
                    _timer.Interval = new TimeSpan(0, 0, 5);
                    break;
                case InstrumentState.Active:
                    _timer.Interval = new TimeSpan(0, 0, 0, 0, 500);
                    break;
            }

            _inTimer = false;
        }

        /// <summary>
        /// Probes the device only when more than 5 s have passed since the last success. For
        /// example, after a check at t = 0, a tick at 4.5 s skips and a tick at 5.5 s probes. A
        /// failed probe throws before the timestamp is updated.
        /// </summary>
        void CheckIsAlive()
        {
            if (_dateTimeIsAliveChecked.AddSeconds(5) < DateTime.Now)
            {
                _device.IsAlive();
                _dateTimeIsAliveChecked = DateTime.Now;
                _state = InstrumentState.Active;
            }
        }

        /// <summary>
        /// Both paths switch off the active instrument and link to the connection manager module.
        /// When no device description exists, the link is requested an extra time first.
        /// </summary>
        void ClearData()
        {
            _logger.Info(m => m("OnlineBaseViewModel::ClearData"));
            IDeviceDescription deviceDescription = _connectionInformer.CurrentDevice;
            if (deviceDescription == null)
            {
                _logger.Info(m => m("OnlineBaseViewModel::ClearData deviceDescription is null"));
				OnLinkModul(ModulIndex.ConnectionManager);
			}
            _logger.Info(m => m("OnlineBaseViewModel::ClearData deviceDescription is set to SwitchedOff"));
            _connectionInformer.SwitchOffActiveInstrument();
			OnLinkModul(ModulIndex.ConnectionManager);
        }

        void InitData()
        {
            // The online configuration is loaded before the protocol fields are copied from the
            // device.
            _onlineManager.GetOnlineConfiguration(true);
            _protocolManager.Protocol.SerialNumber = _device.SerialNumber;
            _protocolManager.Protocol.Instrument = _device.Name;
            try
            {
                // Any exception while reading the refrigerant leaves the Refrigerant text empty
                // instead of aborting the initialisation.
                _protocolManager.Protocol.OptionalInformations.Refrigerant = _device.ActualRefrigerant;
                Refrigerant = _protocolManager.Protocol.OptionalInformations.Refrigerant;
            }
            catch
            {
                Refrigerant = string.Empty;
            }

            InitPressure();
            int i = _device.OnlineType;
            // A positive online type means the device fixes the measure type: the list is replaced
            // by that one localized entry.
            if (i > 0)
            {
                // Set to 0 both before clearing and after adding, so the bound index never points
                // past the end of the shrunken list.
                SelectedMeasureType = 0;
                AllMeasureTypes.Clear();
                var item = new ComboBoxItem();
                MeasureType = localize["Online." + i.ToString() + ".Text"];
                item.Content = MeasureType;
                AllMeasureTypes.Add(item);
                OnPropertyChanged("AllMeasureTypes");
                SelectedMeasureType = 0;
            }
        }

        /// <summary>
        /// Fills the pressure labels. In vacuum online type the vacuum mode is shown, otherwise the
        /// pressure mode. Absolute and relative modes get labels and any other mode gets empty
        /// text. On any exception PressureType becomes -1, and the setter also writes -1 into the
        /// protocol and, if settable, to the device.
        /// </summary>
        void InitPressure()
        {
            try
            {
                // Goes through the setter, so the device's own mode is copied into the protocol
                // and written back to the device when it is settable.
                PressureType = _device.PressureMode;
                int pressureMode = 0;
                if (_device.OnlineType == (int)Mode.Vacuum)
                {
                    pressureMode = _device.VacuumMode;
                    PressureDescriptionText = localize["Label.VacuumMode.Text"];
                }
                else
                {
                    pressureMode = _device.PressureMode;
                    PressureDescriptionText = localize["Label.PressureMode.Text"];
                }

                if (pressureMode == (int)ElnoRex.Interfaces.PressureMode.Absolut)
                {
                    PressureText = localize["Label.PressureModePAbs.Text"];
                }
                else if (pressureMode == (int)ElnoRex.Interfaces.PressureMode.Relative)
                {
                    PressureText = localize["Label.PressureModePRel.Text"];
                }
                else
                {
                    PressureText = string.Empty;
                }
            }
            catch
            {
                PressureType = -1;
                PressureText = string.Empty;
                PressureDescriptionText = string.Empty;
            }
        }

        public string MeasureType
        {
            get
            {
                return _measureType;
            }

            set
            {
                _measureType = value;
                OnPropertyChanged("MeasureType");
            }
        }

        public string PressureText
        {
            get
            {
                return _pressureText;
            }

            set
            {
                _pressureText = value;
                OnPropertyChanged("PressureText");
            }
        }

        public string PressureDescriptionText
        {
            get
            {
                return _pressureDescriptionText;
            }

            set
            {
                _pressureDescriptionText = value;
                OnPropertyChanged("PressureDescriptionText");
            }
        }

        public string Refrigerant
        {
            get
            {
                return _refrigerant;
            }

            set
            {
                _refrigerant = value;
                OnPropertyChanged("Refrigerant");
            }
        }

        /// <summary>
        /// The setter mirrors the value into the protocol's optional information and pushes it to
        /// the device only when the device allows setting the pressure mode.
        /// </summary>
        public int PressureType
        {
            get
            {
                return _pressureType;
            }

            set
            {
                _pressureType = value;
                if (_protocolManager != null)
                {
                    _protocolManager.Protocol.OptionalInformations.PressureMode = _pressureType;
                    if (_device != null && _device.IsPressureModeSettable)
                    {
                        _device.PressureMode = _pressureType;
                    }
                }
                OnPropertyChanged("PressureType");
            }
        }

        public string InfoText
        {
            get
            {
                return _infoText;
            }

            set
            {
                _infoText = value;
                OnPropertyChanged("InfoText");
            }
        }

        /// <summary>
        /// Acts only on a real change. A change to false also resets the adorner text, and
        /// AdornerVisible is raised because it depends on Connected.
        /// </summary>
        public bool Connected
        {
            get
            {
                return _connected;
            }

            set
            {
                if (value != _connected)
                {
                    if (!value)
                    {
                        AdornerText = localize["Info.NoInstruments.Text"];
                    }
                    _connected = value;
                    OnPropertyChanged("Connected");
                    OnPropertyChanged("AdornerVisible");

                }
            }
        }

        /// <summary>
        /// When a table tab exists and is not already selected, chart selection is blocked and the
        /// view jumps to the table tab. Otherwise only the small-cycle adorner text is shown.
        /// </summary>
        void OnDataLostChanged(object sender, EventArgs e)
        {
            if (_protocolDisplay.IndexTable != null &&
                (SelectedIndex != _protocolDisplay.IndexTable ||
                _protocolDisplay.IndexTable == null))
            {
                ChartSelectionAllowed = false;
                SelectedIndex = (int)(_protocolDisplay.IndexTable);
            }
            else
            {
                AdornerText = localize["Info.SmallCycle.Text"];
                OnPropertyChanged("AdornerVisible");
                
            }
        }

        /// <summary>
        /// The value is compared with the old cycle before it is stored.
        /// </summary>
        public double MeasureCycle
        {
            get
            {
                return _measureCycle;
            }

            set
            {
                // A cycle more than twice the old one lifts the chart block, e.g. 2 s → 5 s (5 >
                // 4) unblocks, while 2 s → 3 s does not.
                if (!ChartSelectionAllowed && value > 2 * MeasureCycle)
                {
                    ChartSelectionAllowed = true;
                }
                // Values below the device minimum are raised to it, e.g. 1 s with a 2 s minimum →
                // 2 s.
                if (value < MinMeasureCycle)
                {
                    _measureCycle = MinMeasureCycle;
                }
                else
                {
                    _measureCycle = value;
                }

                // enter new value to curve generation right now
                if (_onlineManager != null)
                {
                    // Rounded to milliseconds the same way as in ActivateWPF.
                    _onlineManager.MeasureCycle = (int)(1000 * _measureCycle + 0.5);
                }

                OnPropertyChanged("MeasureCycle");
            }
        }

        public double MinMeasureCycle
        {
            get
            {
                return _minMeasureCycle;
            }

            set
            {
                _minMeasureCycle = value;
                OnPropertyChanged("MinMeasureCycle");
            }
        }

        public ICommand StartCmd
        {
            get
            {
                return _startCmd;
            }

            set
            {
                _startCmd = value;
                OnPropertyChanged("StartCmd");
            }
        }

        /// <summary>
        /// Does nothing when disconnected or when the subclass hook refuses. Existing measured rows
        /// must be confirmed away first (message 24002); No or Cancel aborts. The hook runs again
        /// after the prompt, so overrides must tolerate two calls.
        /// </summary>
        void Start(object parameter)
        {
            _logger.Info("OnlineBaseViewModel::Start " + Connected);
            if (!Connected)
            {
                return;
            }

            bool succ = Starting();
            if (succ)
            {
                bool showRecordTable = true;
                if (_protocolManager.Protocol.MeasureDataRows.Count > 0)
                {
                    switch (ErrorBox.ShowYesNo(localize.ResourceManager, 24002))
                    {
                        case WPFMessageBoxResult.No:
                        case WPFMessageBoxResult.Cancel:
                            return;
                        default:
                            break;
                    }
                }
                Starting();

                // wants Online Table to be displayed?
                _onlineManager.Start(showRecordTable);
                // The recorded protocol is named after the selected measure type entry.
                _protocolManager.Protocol.Name = (string)AllMeasureTypes[_selectedMeasureType].Content;
                IsStarted = _onlineManager.IsStarted;
                ChartSelectionAllowed = true;
            }
        }

        /// <summary>
        /// Hook for subclasses: returning false from the first call cancels Start.
        /// </summary>
        protected virtual bool Starting()
        {
            return true;
        }

        /// <summary>
        /// Start is allowed only with a manager that is not yet recording, an Active instrument and
        /// no crash flag.
        /// </summary>
        bool CanStart()
        {
            if (_onlineManager == null)
            {
                return false;
            }
            return !(_onlineManager.IsStarted) && _state == InstrumentState.Active && !_crashed;
        }

        public ICommand StopCmd
        {
            get
            {
                return _stopCmd;
            }

            set
            {
                _stopCmd = value;
                OnPropertyChanged("StopCmd");
            }
        }

        /// <summary>
        /// Expects a non-null manager; the command path checks this in CanStop, and
        /// OnInstrumentError is raised by the manager itself.
        /// </summary>
        void Stop(object parameter)
        {
            ChartSelectionAllowed = true;
            IsStarted = false;
            _onlineManager.Stop();
        }

        bool CanStop()
        {
            if (_onlineManager == null)
            {
                return false;
            }
            return _onlineManager.IsStarted;
        }

        /// <summary>
        /// Raises IsNotStarted together with IsStarted, because the bindings use both.
        /// </summary>
        public bool IsStarted
        {
            get
            {
                return isStarted;
            }

            private set
            {
                if (isStarted != value)
                {
                    isStarted = value;
                    OnPropertyChanged("IsStarted");
                    OnPropertyChanged("IsNotStarted");
                }
            }
        }

        public bool IsNotStarted
        {
            get
            {
                return !isStarted;
            }
        }

        /// <summary>
        /// The command parameter is ignored by the can-execute checks; the checks read the live
        /// manager and state.
        /// </summary>
        void CreateCommandProperties()
        {
            StartCmd = new RelayCommand(Start, b => CanStart());
            StopCmd = new RelayCommand(Stop, b => CanStop());
        }

        public ObservableCollection<ObberaTabItem> OnlineTabList { get; private set; }

        /// <summary>
        /// Choosing the online chart tab while it is blocked shows the info banner and restarts its
        /// one-minute timeout. The selection is still stored, and the next tick moves back to the
        /// table tab.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return _selectedIndex;
            }

            set
            {
                if (!ChartSelectionAllowed &&
                    _protocolDisplay.IndexOnlineChart != null &&
                    _protocolDisplay.IndexOnlineChart == value)
                {
                    TabPageInfoVisibility = Visibility.Visible;
                    _noChartStartMessage = DateTime.Now;
                }
                _selectedIndex = value;
                _protocolDisplay.SetSelectedTabIndex(value);

                OnPropertyChanged("SelectedIndex");
            }
        }

        public string AdornerText
        {
            get
            {
                return _adornerText;
            }

            set
            {
                _adornerText = value;
                OnPropertyChanged("AdornerText");
            }
        }

        /// <summary>
        /// The adorner covers the page when there is no manager, no connection, or when the manager
        /// reports lost data.
        /// </summary>
        public bool AdornerVisible
        {
            get
            {
                if (_onlineManager == null)
                {
                    return true;
                }
                return !Connected || _onlineManager.DataLostState;
            }
        }

        /// <summary>
        /// Also raises TabPageInfoVisibility, because its getter depends on this flag.
        /// </summary>
        public bool ChartSelectionAllowed
        {
            get
            {
                return _chartSelectionAllowed;
            }

            set
            {
                _chartSelectionAllowed = value;
                OnPropertyChanged("ChartSelectionAllowed");
                OnPropertyChanged("TabPageInfoVisibility");
            }
        }

        /// <summary>
        /// Always Collapsed while chart selection is allowed; otherwise the value last stored.
        /// </summary>
        public Visibility TabPageInfoVisibility
        {
            get
            {
                if (ChartSelectionAllowed)
                {
                    return Visibility.Collapsed;
                }
                return _noChartMessageVisibility;
            }

            set
            {
                _noChartMessageVisibility = value;
                OnPropertyChanged("TabPageInfoVisibility");
            }
        }

        /// <summary>
        /// Runs on every tick: while the chart is blocked, a chart selection is replaced by the
        /// table tab.
        /// </summary>
        void updateTabPageInfoVisibility()
        {
            if (!ChartSelectionAllowed &&
                _protocolDisplay.IndexOnlineChart != null &&
                _protocolDisplay.IndexTable != null &&
                SelectedIndex == _protocolDisplay.IndexOnlineChart)
                SelectedIndex = (int)_protocolDisplay.IndexTable;

            if (ChartSelectionAllowed && TabPageInfoVisibility != Visibility.Collapsed)
            {
                TabPageInfoVisibility = Visibility.Collapsed;
            }
            else if (!ChartSelectionAllowed && TabPageInfoVisibility != Visibility.Collapsed)
            {
                // The banner stays for one minute, e.g. shown at t it is hidden by the first tick
                // after t + 60 s.
                DateTime visible = _noChartStartMessage.AddMinutes(1);
                if (TabPageInfoVisibility == Visibility.Visible && visible < DateTime.Now)
                {
                    TabPageInfoVisibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Localized text for the chart-blocked banner.
        /// </summary>
        public string TabPageInfoText
        {
            get
            {
                return localize["Info.SmallCycleChart.Text"];
            }
        }



        #endregion
    }
}
