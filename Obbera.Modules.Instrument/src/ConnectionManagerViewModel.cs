/*
 * Shows the instruments that an IConnectionInformer reports and lets the user connect or
 * disconnect them by path. The constructor builds the ConnectionManager page, creates the two
 * relay commands and binds the page to this object. Activation fills ConnectedDevices once and
 * then subscribes to ConnectionChanged, so every later change rebuilds the list from scratch.
 * Deactivate removes that subscription, so activation and deactivation are meant to come in pairs.
 * Each device description becomes a DeviceInfoItem carrying localized state text, a connected flag
 * and the path that the commands send back to the informer.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Obbera.BusinessObjects.Instrument.Interfaces;
using Obbera.Base;
using Obbera.DataAccess.Interfaces;
using Obbera.Modules.Interfaces;

namespace Obbera.Modules.Instrument
{
    public class ConnectionManagerViewModel : ObberaPage
    {
        #region Members

        private IConnectionInformer _connectionInformer;
        private ICommand _connectCmd;
        private ICommand _disconnectCmd;
        private bool _isHelpExpanded;
        private String _infoText;
        private ImageSource _infoImage;
        private ImageSource _closeImage;

        #endregion

        #region Constructor

        /// <summary>
        /// The commands are created before Page.DataContext is assigned, so bindings find them when
        /// the page attaches even though no change notification is raised for them.
        /// </summary>
        public ConnectionManagerViewModel(IConnectionInformer connectionInformer)
            : base(ResourceHandler.GetResourceManager())
        {
            _connectionInformer = connectionInformer;

            Page = new ConnectionManager();

            CreateCommandProperties();

            Page.DataContext = this;

            InfoImage = new BitmapImage(new Uri(@"pack://application:,,,/Obbera.Modules;component/images/info32.png", UriKind.RelativeOrAbsolute));
            CloseImage = new BitmapImage(new Uri(@"pack://application:,,,/Obbera.Modules;component/images/close16.png", UriKind.RelativeOrAbsolute));

            ConnectedDevices = new ObservableCollection<DeviceInfoItem>();
        }

        #endregion

        #region ObberaPage-Members

        public override string GetCategory()
        {
            return localize["Category.Device.Text"];
        }

        public override string GetName()
        {
            return localize["Name.ConnectionManager.Text"];
        }

        public override ImageSource GetImageSource()
        {
            return GetImageSource("NavigationIconConnectionManager");
        }

        public override int GetIndex()
        {
            return 1000;
        }

        #region Preview Members

        public override string PreviewHeader(String applicationName)
        {
            return localize["Preview.ConnectionManager.Header"];
        }

        public override string PreviewText(String applicationName)
        {
            return localize["Preview.ConnectionManager.Help1"] + " " +
                    localize["Preview.ConnectionManager.Help2"];
        }

        /// <summary>
        /// Tries an image specific to the application first; for applicationName "X" the resource
        /// is ConnectionManagerPreviewX.png. If building that BitmapImage throws, the generic
        /// ConnectionManagerPreview.png is returned instead.
        /// </summary>
        public override ImageSource PreviewImage(String applicationName)
        {
            var uri = new Uri(@"pack://application:,,,/Obbera.Modules.Instrument;component/images/ConnectionManagerPreview" + applicationName + ".png", UriKind.RelativeOrAbsolute);
            try
            {
                return new BitmapImage(uri);
            }
            catch
            {
                return new BitmapImage(new Uri(@"pack://application:,,,/Obbera.Modules.Instrument;component/images/ConnectionManagerPreview.png", UriKind.RelativeOrAbsolute));
            }
        }
        #endregion

        /// <summary>
        /// Fills the list and subscribes before navigating, so the page already shows current
        /// devices when it appears.
        /// </summary>
        public override void ActivateWPF(Frame frame, IDatabase database, Object parameter = null)
        {
            InitializeConnectionInformer();
            frame.Navigate(Page);
        }

        /// <summary>
        /// Removes the handler added in InitializeConnectionInformer, so the informer no longer
        /// refreshes this page while it is inactive.
        /// </summary>
        public override bool Deactivate()
        {
            _connectionInformer.ConnectionChanged -= OnFillInstrumentList;
            return true;
        }
        #endregion

        #region Properties

        public ObservableCollection<DeviceInfoItem> ConnectedDevices { get; private set; }

        /// <summary>
        /// Rebuilds ConnectedDevices completely on each call rather than updating existing items,
        /// so item identity is not kept across refreshes.
        /// </summary>
        private void OnFillInstrumentList(object sender, EventArgs e)
        {
            ConnectedDevices.Clear();

            var deviceDescriptions = _connectionInformer.GetDeviceDescriptions();
            foreach (IDeviceDescription deviceDescription in deviceDescriptions)
            {
                var infoItem = new DeviceInfoItem
                {
                    Name = deviceDescription.DeviceName,
                    ImageSource = InstrumentUI.GetImage(deviceDescription.DeviceFamily, deviceDescription.DeviceType)
                };

                // Connected, SwitchedOff and PCConnectionNotAllowed all count as connected;
                // NotSupported and every other state count as not connected, with the Disconnected
                // label as the fallback text.
                switch (deviceDescription.ConnectionState)
                {
                    case ConnectionState.Connected:
                        infoItem.Connected = true;
                        infoItem.ConnectionState = localize["Label.Connected.Text"];
                        break;
                    case ConnectionState.SwitchedOff:
                        infoItem.Connected = true;
                        infoItem.ConnectionState = localize["Label.SwitchedOff.Text"];
                        break;
                    case ConnectionState.PCConnectionNotAllowed:
                        infoItem.Connected = true;
                        infoItem.ConnectionState = localize["Label.PCConnectionNotAllowed.Text"];
                        break;
                    case ConnectionState.NotSupported:
                        infoItem.Connected = false;
                        infoItem.ConnectionState = localize["Label.NotSupported.Text"];
                        break;
                    default:
                        infoItem.Connected = false;
                        infoItem.ConnectionState = localize["Label.Disconnected.Text"];
                        break;
                }

                // A serial number of "0" is shown as an empty string; any other value is copied as
                // is.
                if (deviceDescription.SerialNumber == "0")
                {
                    infoItem.SerialNumber = string.Empty;
                }
                else
                {
                    infoItem.SerialNumber = deviceDescription.SerialNumber;
                }
                infoItem.Path = deviceDescription.Path;
                ConnectedDevices.Add(infoItem);
            }

            // With no devices the help section is expanded; a non-empty list changes only the text
            // and leaves IsHelpExpanded as it was.
            if (deviceDescriptions.Count == 0)
            {
                InfoText = localize["Info.NoInstruments.Text"];
                IsHelpExpanded = true;
            }
            else
            {
                InfoText = localize["Info.ConnectedInstruments.Text"];
            }
        }

        public ICommand ConnectCmd
        {
            get { return _connectCmd; }
            set
            {
                _connectCmd = value;
                OnPropertyChanged("ConnectCmd");
            }
        }

        public ICommand DisconnectCmd
        {
            get { return _disconnectCmd; }
            set
            {
                _disconnectCmd = value;
                OnPropertyChanged("DisconnectCmd");
            }
        }
        #endregion

        #region Commands

        /// <summary>
        /// The command parameter is cast to string and passed to the informer as the device path; a
        /// non-string parameter makes the cast throw InvalidCastException.
        /// </summary>
        private void Connect(object parameter)
        {
            string path = (String) parameter;
            _connectionInformer.ConnectInstrument(path);
        }

        private void Disconnect(object parameter)
        {
            string path = (String)parameter;
            _connectionInformer.DisconnectInstrument(path);
        }

        #endregion

        #region CommandProperties

        /// <summary>
        /// Assigns the backing fields directly, so no PropertyChanged is raised here; this runs
        /// from the constructor before any binding exists.
        /// </summary>
        private void CreateCommandProperties()
        {
            _connectCmd = new RelayCommand(Connect);
            _disconnectCmd = new RelayCommand(Disconnect);
        }

        #endregion

        #region Info Items

        public bool IsHelpExpanded
        {
            get { return _isHelpExpanded; }
            set
            {
                _isHelpExpanded = value;
                OnPropertyChanged("IsHelpExpanded");
            }
        }

        public string InfoText
        {
            get { return _infoText; }
            set
            {
                _infoText = value;
                OnPropertyChanged("InfoText");
            }
        }

        public ImageSource InfoImage
        {
            get { return _infoImage; }
            set
            {
                _infoImage = value;
                OnPropertyChanged("InfoImage");
            }
        }

        public ImageSource CloseImage
        {
            get { return _closeImage; }
            set
            {
                _closeImage = value;
                OnPropertyChanged("CloseImage");
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Fills the list immediately and only then subscribes, so devices present before the first
        /// ConnectionChanged event are still shown.
        /// </summary>
        public void InitializeConnectionInformer()
        {
            OnFillInstrumentList(this,EventArgs.Empty);
            _connectionInformer.ConnectionChanged += OnFillInstrumentList;
        }
        #endregion
    }

}
