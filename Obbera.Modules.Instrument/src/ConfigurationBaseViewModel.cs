/*
 * Hosts a device's configuration tabs. On activation it composes the tab view models exported
 * through MEF and keeps those whose ID the subclass demands and whose required interfaces the
 * current device implements, then binds them to the device and database. A DispatcherTimer drives
 * a connect/IsAlive state machine every 5 s. Reaching DeviceActive tells each tab it is connected;
 * a failure disconnects the tabs, switches off the active instrument and leads to the connection
 * manager. Tabs report edits through ValuesChanged, which sets IsDirty; saving runs every tab's
 * Apply and then SynchronizeRAM, and Deactivate asks about unsaved changes before it unhooks
 * everything.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Common.Logging;
using NValidate.Framework;
using Obbera.BusinessObjects.Instrument.Interfaces;
using ElnoRex;
using ElnoRex.Interfaces;
using Obbera.Base;
using Obbera.DataAccess.Interfaces;
using Obbera.Modules.Instrument.Interfaces;
using Obbera.Modules.Instrument.TabPagesConfiguration;
using Obbera.Modules.Interfaces;
using GalteDor;

namespace Obbera.Modules.Instrument
{
    /// <summary>
    /// Die ConfigurationBaseViewModel-Klasse ist der Kern für die spezifischen Einstellseiten der Geräte.
    /// Sie protokolliert den aktuellen Verbindungszustand und zeigt die passende Einstellseite an. 
    /// Sie hält auch die jeweiligen TabPages logisch vor, falls sie unterstützt werden
    /// </summary>
    public abstract class ConfigurationBaseViewModel : ObberaPage
    {
        /// <summary>
        /// Connection states of the page's 5 s connect/IsAlive cycle (the device's own ElnoRex.Interfaces.InstrumentState
        /// has other values).
        /// </summary>
        private enum InstrumentState { DeviceDisconnected, DeviceConnected, DeviceConnectionDisturbed, DeviceActive }

        // used for logging...
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Source of the current device description. ActivateWPF reads the device from it,
        /// ClearData switches it off, and its ConnectionChanged event is hooked only while a device
        /// page is active.
        /// </summary>
        private readonly IConnectionInformer _connectionInformer;
        /// <summary>
        /// Description taken at activation; OnConnectionChanged compares its serial number with the
        /// current device's to spot that a different instrument is now connected.
        /// </summary>
        private IDeviceDescription _actualDeviceDescription;
        /// <summary>
        /// Tab pages kept for the current device, in the order GetDemandedTabPages returns their
        /// IDs. The position in this list becomes each tab's TabIndex and the page index that
        /// SaveDataToDevice selects on failure.
        /// </summary>
        private readonly List<IConfigurationViewModel> _tabPages;

        private IDevice _device;
        private String _adornerText;
        private bool _isDirty;
        /// <summary>
        /// Set for the duration of OnTimerTick, so a call that arrives while a tick is still in
        /// progress returns at once instead of running the state machine twice.
        /// </summary>
        private bool _inTimer;
        /// <summary>
        /// Bound flag. It starts true, becomes false in InitData only for a writable device, is set
        /// true again while SaveDataToDevice writes, and false when that save ends.
        /// </summary>
        private bool _savingData;
        private int _selectedIndex;
        /// <summary>
        /// Connection state advanced by OnTimerTick; ActivateWPF sets DeviceConnected so the first
        /// tick calls Connect.
        /// </summary>
        private InstrumentState _state;
        /// <summary>
        /// Runs OnTimerTick on the UI dispatcher. The 1 s interval set in the constructor is
        /// replaced by 5 s at the end of every tick, and ActivateWPF runs the first tick itself
        /// before Start, so started ticks come every 5 s.
        /// </summary>
        private readonly DispatcherTimer _timer;
        private ICommand _saveCmd;


        #region abstract

        /// <summary>
        /// IDs of the tab pages a device type wants, in display order. Each ID is matched against
        /// the ID metadata of the exported IConfigurationViewModel parts; an ID without a matching
        /// export adds no tab.
        /// </summary>
        public abstract List<string> GetDemandedTabPages();

        #endregion

        #region Constructor

        /// <summary>
        /// Builds the page and empty tab collections only; nothing is composed and no device is
        /// contacted until ActivateWPF.
        /// </summary>
        protected ConfigurationBaseViewModel(IConnectionInformer connectionInformer)
            : base(ResourceHandler.GetResourceManager())
        {
            CreateCommandProperties();

            ConfigurationTabList = new ObservableCollection<ObberaTabItem>();
            _tabPages = new List<IConfigurationViewModel>();
            Page = new ConfigurationBase { DataContext = this };

            _inTimer = false;
            _state = InstrumentState.DeviceDisconnected;
            _timer = new DispatcherTimer {Interval = new TimeSpan(0, 0, 1)};
            _timer.Tick += OnTimerTick;

            _connectionInformer = connectionInformer;
            // Starts in the saving state, which stays until a successful connection to a writable
            // device runs InitData.
            SavingData = true;
        }

        #endregion

        #region Public methods

        public override bool IsChildModul()
        {
            return true;
        }

        public override string GetCategory()
        {
            return localize["Category.Device.Text"];
        }

        public override int GetIndex()
        {
            return 1100;
        }

        /// <summary>
        /// Resets the page, composes the exported tab view models and, if the connection informer
        /// has a current device with a Device object, keeps the matching tabs, wires them, selects
        /// tab 0, runs the first timer tick and starts the timer. Without a current device nothing
        /// is wired and the timer is not started. The frame is navigated to the page in either
        /// case.
        /// </summary>
        public override void ActivateWPF(Frame frame, IDatabase database, object parameter = null)
        {
            Demand.That(frame, "frame").IsNotNull();
            Demand.That(database, "database").IsNotNull();

            // Grundzustand...
            AdornerText = localize["Info.Connecting.Text"];
            SavingData = true;
            _inTimer = false;
            // DeviceConnected makes the first tick call Connect rather than IsAlive, whatever
            // state the previous activation ended in.
            _state = InstrumentState.DeviceConnected;
            _tabPages.Clear();
            ConfigurationTabList.Clear();

            // MEFs für die TabPages laden...
            DirectoryCatalog catalog = new DirectoryCatalog(AppDomain.CurrentDomain.BaseDirectory, "Obbera.Modules.Instrument.*");
            // A new container on each call composes this object, filling ConfigurationViewModels
            // through [ImportMany] from the assemblies in the base directory whose names match the
            // pattern. The view models themselves are created lazily, only when a tab is kept.
            CompositionContainer container = new CompositionContainer(catalog);
            container.ComposeParts(this);

            LogInformationAboutTabPages();

            // aktuell angeschlossenes Gerät suchen...
            _actualDeviceDescription = _connectionInformer.CurrentDevice;
            if (_actualDeviceDescription != null)
            {
                _device = _actualDeviceDescription.Device;
                if (_device != null)
                {
                    _tabPages.Clear();

                    // selbst für neue Geräte verwenden, da das Device ja angeschlossen ist.
                    List<string> demandedTabPages = GetDemandedTabPages();

                    // die einzelnen Abschnitte...
                    AddTabPageIfInterfaceIsImplemented(demandedTabPages);

                    // steht bereit, nun können wir die notwendigen Setups fahren...
                    WireupConfigurationViewModels(database);

                    // Selecting tab 0 before the first tick reaches every page while none is
                    // connected yet, so pages that read only when connected, such as
                    // ProbeTypeViewModel, do nothing here. The read follows when InitData sets
                    // Connected on the selected tab; IsDirty is then reset because loading may
                    // have raised it.
                    SelectedIndex = 0;
                    IsDirty = false;

                    // jetzt erst, die Ansichten sind alle verknüpft...
                    _inTimer = false;
                    // The first tick runs synchronously, so the connect attempt and InitData
                    // happen before the page is shown. A failure here already switches off the
                    // instrument and links to the connection manager through ClearData.
                    OnTimerTick(this, null);

                    // Started only after the first tick, whose end has already set the 5 s
                    // interval used from now on.
                    _timer.Start();

                    // nun Eventhandler einhängen...
                    _connectionInformer.ConnectionChanged += OnConnectionChanged;
                }
            }

            frame.Navigate(Page);
        }

        private void LogInformationAboutTabPages()
        {
            Log.Info("TabPages found:");
            // Logs every discovered export with its ID and required interfaces, before any
            // filtering by device.
            foreach (Lazy<IConfigurationViewModel, IConfigurationViewModelCapabilities> lazy in ConfigurationViewModels)
            {
                Type[] requiredTypes = lazy.Metadata.RequiredInterfaces;
                string requiredStr = "null";
                if (requiredTypes != null)
                {
                    // Joins the type names, each followed by a space; an export requiring only
                    // IProbeType logs its full type name plus a trailing space, and an export
                    // without the metadata logs "null".
                    requiredStr = requiredTypes.Aggregate(string.Empty, (current, t) => current + (t + " "));
                }
                Log.Info(lazy.Metadata.ID + " required interface:" + requiredStr);
            }
        }

        /// <summary>
        /// For each demanded ID in order, every export with that ID is checked and added when the
        /// device qualifies, so two exports sharing an ID would both become tabs. Reading
        /// content.Value creates the view model; rejected exports are not instantiated here.
        /// </summary>
        private void AddTabPageIfInterfaceIsImplemented(List<string> demandedTabPages)
        {
            foreach (string page in demandedTabPages)
            {
                Log.Info("Demanded TabPage " + page);
                foreach (Lazy<IConfigurationViewModel, IConfigurationViewModelCapabilities> content in ConfigurationViewModels)
                {
                    string metaDataId = content.Metadata.ID;
                    Type[] requiredInterfaces = content.Metadata.RequiredInterfaces;
                    if (metaDataId != page)
                        continue;

                    if (DeviceSatisfiesRequiredInterfacesConstraint(requiredInterfaces))
                    {
                        Log.Info("Required interface of TabPage are implemented by instrument driver, TabPage is loaded");
                        _tabPages.Add(content.Value);
                    }
                    else
                        Log.Info("Required interfaces of TabPage are not implemented by instrument driver, TabPage is not loaded");
                }
            }
        }

        private void WireupConfigurationViewModels(IDatabase database)
        {
            int tabIndex = 0;
            foreach (IConfigurationViewModel tabItem in _tabPages)
            {
                ConfigurationTabList.Add(tabItem.ObberaTabItem);
                // TabIndex is the position in _tabPages; a page's SelectedIndex setter compares
                // the broadcast index with it to learn that it became the visible tab.
                tabItem.ObberaTabItem.TabIndex = tabIndex;
                tabItem.Database = database;
                // A page's Device setter may cast to its required interface, which
                // AddTabPageIfInterfaceIsImplemented has already checked against the device type.
                tabItem.Device = _device;
                tabItem.ValuesChanged += OnValuesChanged;
                tabItem.ValuesInvalid += OnValuesInvalid;
                tabIndex++;
            }
        }

        /// <summary>
        /// Exports without RequiredInterfaces metadata are accepted for any device; otherwise the
        /// device's runtime type is tested with ImplementsAllInterfaces. _device must be set, which
        /// ActivateWPF ensures before calling this.
        /// </summary>
        private bool DeviceSatisfiesRequiredInterfacesConstraint(Type[] requiredInterfaces)
        {
            return requiredInterfaces == null || _device.GetType().ImplementsAllInterfaces(requiredInterfaces);
        }

        public override void IsActivated()
        {
            // Entering the page again with no device leads to the connection manager; with one, a
            // tick runs at once, so the connection state is rechecked immediately instead of up to
            // 5 s later.
            if (_device == null)
            {
                OnLinkModul(ModulIndex.ConnectionManager);
                return;
            }

            OnTimerTick(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns false to keep the page open. With unsaved changes, message 24006 asks
        /// Yes/No/Cancel: Yes saves and stays after message 24011 if any tab fails, No discards the
        /// changes, and any other answer stays. Leaving stops the timer, marks every tab
        /// disconnected without switching off the instrument, and unhooks all events.
        /// </summary>
        public override bool Deactivate()
        {
            if (IsDirty == true)
            {
                switch (ErrorBox.ShowYesNoCancel(localize.ResourceManager, 24006))
                {
                    case WPFMessageBoxResult.Yes:
                        {
                            if (SaveDataToDevice() == false)
                            {
                                ErrorBox.ShowInformation(localize.ResourceManager, 24011);
                                return false;
                            }
                            break;
                        }
                    case WPFMessageBoxResult.No:
                        break;

                    default:
                        return false; // nix
                }
            }

            _timer.Stop();
            // clearOnly true resets only the tabs; unlike the ClearData(false) calls of the timer,
            // the device stays switched on and no navigation happens.
            ClearData(true);

            foreach (IConfigurationViewModel tabItem in _tabPages)
            {
                tabItem.ValuesChanged -= OnValuesChanged;
                tabItem.ValuesInvalid -= OnValuesInvalid;
            }

            ConfigurationTabList.Clear();
            _connectionInformer.ConnectionChanged -= OnConnectionChanged;
            _tabPages.Clear();
            return true;
        }

        #endregion

        #region TimerMethoden

        /// <summary>
        /// DeviceDisconnected and DeviceConnected try Connect; DeviceConnectionDisturbed and
        /// DeviceActive probe with IsAlive. Success leads to DeviceActive, and from any other state
        /// also runs InitData. NoConnection leads to DeviceConnectionDisturbed; PortInUse during
        /// Connect to DeviceConnected; any other error during Connect to DeviceConnectionDisturbed,
        /// and during IsAlive to DeviceDisconnected after Disconnect. Every failure calls
        /// ClearData(false). Only DeviceException is caught.
        /// </summary>
        private void OnTimerTick(object sender, EventArgs eventArgs)
        {
            if (_inTimer)
                return;

            _inTimer = true;

            switch (_state)
            {
                case InstrumentState.DeviceDisconnected:
                case InstrumentState.DeviceConnected:
                    {
                        try
                        {
                            Log.Info("trying to connect");
                            _device.Connect(); // erstmal gucken, ob es geht...
                            Log.Info("... connected");
                            _state = InstrumentState.DeviceActive;
                            InitData();
                        }
                        catch (DeviceException de)
                        {
                            Log.Info("connection exception " + de.Message);
                            // Kommunikationsfehler vorhanden, verbindung deshalb gestört...
                            if (de.DeviceError == DeviceError.NoConnection)
                            {
                                _state = InstrumentState.DeviceConnectionDisturbed;
                                ClearData(false);
                            }
                            else if (de.DeviceError == DeviceError.PortInUse) // context von einem anderen prog gesperrt?
                            {
                                // PortInUse keeps the state that retries Connect on the next tick;
                                // the tabs are still cleared.
                                _state = InstrumentState.DeviceConnected;
                                ClearData(false);
                            }
                            else
                            {
                                _state = InstrumentState.DeviceConnectionDisturbed;
                                ClearData(false);
                            }
                        }
                        break;
                    }

                // Recovery from a disturbed connection relies on IsAlive alone; Connect is not
                // called again from this state.
                case InstrumentState.DeviceConnectionDisturbed:
                    {
                        try
                        {
                            _device.IsAlive();
                            _state = InstrumentState.DeviceActive;
                            InitData();
                        }
                        catch (DeviceException de)
                        {
                            //gibt's nicht mehr
                            if (de.DeviceError == DeviceError.NoConnection)
                            {
                                _state = InstrumentState.DeviceConnectionDisturbed;
                                ClearData(false);
                            }
                            else
                            {
                                _state = InstrumentState.DeviceDisconnected;
                                // Disconnect prepares the fresh Connect that the
                                // DeviceDisconnected state makes on the next tick.
                                _device.Disconnect(); // fürs nächste Mal vorbereiten...
                                ClearData(false);
                            }
                        }
                        break;
                    }
                case InstrumentState.DeviceActive:
                    {
                        try
                        {
                            _device.IsAlive();

                            // Staying active does not rerun InitData, so the tabs read their
                            // values only on the transition into DeviceActive.
                            _state = InstrumentState.DeviceActive;
                        }
                        catch (DeviceException de)
                        {
                            //gibt's nicht mehr
                            if (de.DeviceError == DeviceError.NoConnection)
                            {
                                _state = InstrumentState.DeviceConnectionDisturbed;
                                ClearData(false);
                            }
                            else
                            {
                                _state = InstrumentState.DeviceDisconnected;
                                _device.Disconnect(); // fürs nächste Mal vorbereiten...
                                ClearData(false);
                            }
                        }
                        break;
                    }
            }

            // All four states set 5 s; changing the wait for one state needs only its own case.
            switch (_state)
            {
                case InstrumentState.DeviceDisconnected:
                    {
                        _timer.Interval = new TimeSpan(0, 0, 5);
                        break;
                    }
                case InstrumentState.DeviceConnected:
                    {
                        _timer.Interval = new TimeSpan(0, 0, 5);
                        break;
                    }
                case InstrumentState.DeviceConnectionDisturbed:
                    {
                        _timer.Interval = new TimeSpan(0, 0, 5);
                        break;
                    }
                case InstrumentState.DeviceActive:
                    {
                        _timer.Interval = new TimeSpan(0, 0, 5);
                        break;
                    }
            }

            _inTimer = false;
        }

        #endregion

        #region Instrumentzeug

        /// <summary>
        /// Runs on each transition into DeviceActive. A read-only device only gets the adorner text
        /// "&lt;mode&gt;: &lt;read-only text&gt;". Its tabs are not told they are connected, so
        /// they load nothing, and SavingData keeps its value. A writable device gets Connected true
        /// on every tab, which makes the selected tab read its values, and the page then leaves the
        /// saving state.
        /// </summary>
        private void InitData()
        {
            Log.Info(m=>m("ConfigurationBaseViewModel::InitData"));
            if (_device.IsReadOnlyMode == true)
            {
                // ReadOnly
                AdornerText = GetMode() + ": " + localize["Info.ReadOnly.Text"];
                return;
            }

            foreach (IConfigurationViewModel configurationItem in _tabPages)
            {
                configurationItem.Connected = true; // reicht...
            }

            SavingData = false;
            AdornerText = string.Empty;
        }
        
        /// <summary>
        /// Looks up the resource "Online.&lt;OnlineType&gt;.Text", so an OnlineType of 3 gives the
        /// key "Online.3.Text". Any exception, from the device or from the lookup, yields an empty
        /// mode.
        /// </summary>
        private string GetMode()
        {
            string mode = string.Empty;
            try
            {
                int onlineType = _device.OnlineType;
                mode = localize["Online." + onlineType + ".Text"];
            }
            catch (Exception)
            {
                mode = string.Empty;
            }

            return mode;
        }

        /// <summary>
        /// Any tab's edit marks the whole page dirty, which Deactivate checks before leaving.
        /// </summary>
        private void OnValuesChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        /// <summary>
        /// An invalid value reported by any tab clears IsDirty, so Deactivate then leaves without
        /// offering to save.
        /// </summary>
        private void OnValuesInvalid(object sender, EventArgs e)
        {
            IsDirty = false;
        }

        /// <summary>
        /// Marks every tab disconnected. With clearOnly false it then switches off the active
        /// instrument and links to the connection manager, leaving this page; every connection
        /// failure in OnTimerTick takes this path.
        /// </summary>
        private void ClearData(bool clearOnly)
        {
            Log.Info(m=>m("ConfigurationBaseViewModel::ClearData"));
            foreach (IConfigurationViewModel configurationItem in _tabPages)
            {
                configurationItem.Connected = false;
            }

            // ok, damit wäre alles reinitialisiert, was möglich war...
            if (clearOnly == true)
                return;

            // nun setzen wir noch das zugrundeliegende device aus...
            IDeviceDescription deviceDescription = _connectionInformer.CurrentDevice;
            // A missing description is only logged and linked here; the switch-off and the link
            // below run in both cases.
            if (deviceDescription == null)
            {
                Log.Info(m => m("ConfigurationBaseViewModel::ClearData deviceDescription is null"));
                OnLinkModul(ModulIndex.ConnectionManager);
            }
            Log.Info(m => m("ConfigurationBaseViewModel::ClearData deviceDescription is set to SwitchedOff"));
            _connectionInformer.SwitchOffActiveInstrument();
            OnLinkModul(ModulIndex.ConnectionManager);
        }

        /// <summary>
        /// Leads to the connection manager when the informer loses its device or reports one whose
        /// serial number differs from the device this page was activated for; the same instrument
        /// reconnecting changes nothing here.
        /// </summary>
        private void OnConnectionChanged(object sender, EventArgs e)
        {
            IDeviceDescription deviceDescription = _connectionInformer.CurrentDevice;
            // kein device mehr?
            if (deviceDescription == null)
            {
                OnLinkModul(ModulIndex.ConnectionManager);
                return;
            }
            if (deviceDescription.SerialNumber != _actualDeviceDescription.SerialNumber)
            {
                // anderes device als zuvor?
                OnLinkModul(ModulIndex.ConnectionManager);
            }
        }

        #endregion

        #region Properties

        public string AdornerText
        {
            get { return _adornerText; }
            set
            {
                _adornerText = value;
                OnPropertyChanged("AdornerText");
            }
        }

        /// <summary>
        /// Raised by any tab's ValuesChanged and cleared by ValuesInvalid, by ActivateWPF and after
        /// a save in which every tab succeeded.
        /// </summary>
        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                _isDirty = value;
                OnPropertyChanged("IsDirty");
            }
        }

        public bool SavingData
        {
            get { return _savingData; }
            set
            {
                _savingData = value;
                OnPropertyChanged("SavingData");
            }
        }

        /// <summary>
        /// Filled by MEF composition in ActivateWPF; each entry carries ID and RequiredInterfaces
        /// metadata and creates its view model only when Value is read.
        /// </summary>
        [ImportMany]
        public Lazy<IConfigurationViewModel, IConfigurationViewModelCapabilities>[] ConfigurationViewModels { get; private set; }

        /// <summary>
        /// Broadcasts the index to every tab, so the tab whose TabIndex matches can load its data.
        /// The field is stored first. A DeviceException from a page's load ends the loop, so later
        /// tabs miss the index and no change notification is raised. Only OutOfService shows a
        /// message; other device errors show nothing.
        /// </summary>
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                try
                {
                    _selectedIndex = value;

                    // alle TabPages synchronisieren...
                    foreach (IConfigurationViewModel tabView in _tabPages)
                    {
                        tabView.SelectedIndex = value;
                    }

                    OnPropertyChanged("SelectedIndex");
                }
                catch (DeviceException e)
                {
                    if (e.DeviceError == DeviceError.OutOfService)
                    {
                        System.Windows.Forms.MessageBox.Show(e.Message + "\nPlease contact local Obbera service!",
                                                             "Device error!",
                                                             System.Windows.Forms.MessageBoxButtons.OK,
                                                             System.Windows.Forms.MessageBoxIcon.Error);
                    }
                }
            }
        }

        public ObservableCollection<ObberaTabItem> ConfigurationTabList { get; private set; }

        public ICommand SaveCmd
        {
            get { return _saveCmd; }
            set
            {
                _saveCmd = value;
                OnPropertyChanged("SaveCmd");
            }
        }

        #region Commands

        /// <summary>
        /// Command handler; the success result matters only to Deactivate and is not used here.
        /// </summary>
        private void Save(object parameter)
        {
            SaveDataToDevice();
        }

        /// <summary>
        /// Shows the saving text and refreshes the page before the writes, then applies every tab
        /// in order. A tab whose Apply returns false is selected; if tabs 0 and 2 fail, tab 2 ends
        /// up selected. SynchronizeRAM runs even after a failure. Only when all tabs succeed are
        /// message 24005 shown and IsDirty cleared.
        /// </summary>
        private bool SaveDataToDevice()
        {
            if (_device == null)
                return false;

            bool allSaved = true;
            int pageIndex = 0;
            AdornerText = localize["Info.SavingData.Text"];
            SavingData = true;
            Page.Refresh();
            foreach (IConfigurationViewModel tabView in _tabPages)
            {
                if (tabView.Apply() == false)
                {
                    SelectedIndex = pageIndex;
                    allSaved = false;
                }
                pageIndex++;
            }
            _device.SynchronizeRAM();

            SavingData = false;
            AdornerText = string.Empty;

            if (allSaved == true)
            {
                ErrorBox.ShowInformation(localize.ResourceManager, 24005);
                IsDirty = false;
            }

            return allSaved;
        }

        #endregion

        #region CommandProperties

        private void CreateCommandProperties()
        {
            _saveCmd = new RelayCommand(Save);
        }

        #endregion

        #endregion
    }
}
