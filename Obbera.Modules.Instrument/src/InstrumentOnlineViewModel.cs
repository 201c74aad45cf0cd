/*
 * Acts as the online-measurement counterpart of the configuration page: it shows a placeholder
 * page and, once activated, forwards the user to the online module that matches the family of the
 * currently connected instrument. Its lifecycle is the same: ActivateWPF resets state and
 * subscribes, IsActivated opens the gate and runs the handler once, and Deactivate closes it and
 * unsubscribes. Preview text and image come from fixed resource keys and a fixed image file,
 * whatever application name is passed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using System;

using Common.Logging;

using NValidate.Framework;
using NValidate;

using Obbera.BusinessObjects.Instrument.Interfaces;
using Obbera.DataAccess.Interfaces;
using Obbera.Modules.Interfaces;
using ElnoRex.Interfaces;

namespace Obbera.Modules.Instrument
{
    public class InstrumentOnlineViewModel : ObberaPage
    {
        // logging
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Supplies CurrentDevice and ConnectionChanged. The handler is attached in ActivateWPF and
        /// detached in Deactivate.
        /// </summary>
        private readonly IConnectionInformer _connectionInformer;
        /// <summary>
        /// OnConnectionChanged acts only while this is true, which is from IsActivated until
        /// Deactivate or the next ActivateWPF.
        /// </summary>
        private bool _isActivated;
        private string _infoText;
        private ImageSource _warningImage;
        private bool _connected;

        public InstrumentOnlineViewModel(IConnectionInformer connectionInformer)
            : base(ResourceHandler.GetResourceManager())
        {
            Connected = false;
            // The view model is the DataContext, so InfoText, WarningImage and Connected drive the
            // page's bindings.
            Page = new InstrumentOnline { DataContext = this };
            _isActivated = false;
            _connectionInformer = connectionInformer;
        }

        public override string GetCategory()
        {
            return localize["Category.Device.Text"];
        }

        public override string GetName()
        {
            return localize["Name.InstrumentOnline.Text"];
        }

        public override ImageSource GetImageSource()
        {
            return GetImageSource("NavigationIconOnlineMessung");
        }

        public override int GetIndex()
        {
            return (int)ModulIndex.InstrumentOnline;
        }

        public override string PreviewHeader(string applicationName)
        {
            return localize["Preview.Online.Header"];
        }

        public override string PreviewText(string applicationName)
        {
            // Unlike the configuration page, this preview has no per-application lookup or
            // fallback, so the applicationName argument is ignored.
            return localize["Preview.Online.Help1"] + " " + localize["Preview.Online.Help2"];
        }

        public override ImageSource PreviewImage(string applicationName)
        {
            return new BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.Instrument;component/images/OnlinePreview.png", UriKind.RelativeOrAbsolute));
        }

        public override void ActivateWPF(Frame frame, IDatabase database, object parameter = null)
        {
            Demand.That(frame, "frame").IsNotNull();
            // The guards fail before any state changes if frame or database is null.
            Demand.That(database, "database").IsNotNull();

            WarningImage = new BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.Instrument;component/images/warning.png", UriKind.RelativeOrAbsolute));
            Connected = true;
            _isActivated = false;
            InfoText = localize["Info.NoInstruments.Text"];
            // A second ActivateWPF without Deactivate in between would attach this handler a
            // second time.
            _connectionInformer.ConnectionChanged += OnConnectionChanged;
            
            frame.Navigate(Page);
            // Connected is left false. Only a supported, connected device found by
            // OnConnectionChanged sets it true.
            Connected = false;
        }

        public override void IsActivated()
        {
            _isActivated = true;
            // Evaluates the current device immediately, so an instrument that is already connected
            // triggers the redirect without waiting for an event.
            OnConnectionChanged(this, EventArgs.Empty);
        }

        public override bool Deactivate()
        {
            // remove subscriptions
            Connected = false;
            _isActivated = false;
            _connectionInformer.ConnectionChanged -= OnConnectionChanged;
            return true;
        }

        /// <summary>
        /// Goes from the current device to a status text, the Connected flag and, for supported
        /// connected families, a call to OnLinkModul with the matching online module index.
        /// </summary>
        private void OnConnectionChanged(object sender, EventArgs e)
        {
            // Events that arrive before IsActivated or after Deactivate only clear Connected and
            // never navigate.
            if (!_isActivated)
            {
                Connected = false;
                return;
            }

            var device = _connectionInformer.CurrentDevice;

            if (device == null)
            {
                InfoText = localize["Info.NoInstruments.Text"];
                Connected = false;
                return;
            }

            Log.Info("InstrumentOnlineViewModel::OnConnectionChanged DeviceFamily " + device.DeviceFamily + " connection state " + device.ConnectionState);

            // Connection states other than Connected and SwitchedOff fall through and change
            // nothing. SwitchedOff updates only the text and leaves Connected as it was.
            switch (device.ConnectionState)
            {
                case ConnectionState.Connected:
                    // Family order here does not matter, since each case is a distinct enum value.
                    // Every unlisted family ends up in the default case.
                    switch (device.DeviceFamily)
                    {
                        case DeviceFamily.vellevia:
                            Connected = true;
                            InfoText = "Redirecting to vellevia online ...";
                            OnLinkModul(ModulIndex.InstrumentOnlineVellevia);
                            break;
                        case DeviceFamily.soldalin:
                            Connected = true;
                            InfoText = "Redirecting to soldalin online ...";
                            OnLinkModul(ModulIndex.InstrumentOnlineSoldalin);
                            break;
                        case DeviceFamily.obbera556_560:
                            Connected = true;
                            InfoText = "Redirecting to obbera 556/560 configuration ...";
                            OnLinkModul(ModulIndex.InstrumentOnlineIxmevik);
                            break;
                        case DeviceFamily.alneza:
                            Connected = true;
                            InfoText = "Redirecting to obbera 570 configuration ...";
                            OnLinkModul(ModulIndex.InstrumentOnlineAlneza);
                            break;
                        case DeviceFamily.obsator:
                            Connected = true;
                            InfoText = "Redirecting to obbera 999 configuration ...";
                            OnLinkModul(ModulIndex.InstrumentOnlineObsator);
                            break;
                        default:
                            Connected = false;
                            InfoText = localize["Info.InstrumentNotSupported.Text"];
                            break;
                    }
                    break;
                case ConnectionState.SwitchedOff:
                    InfoText = localize["Info.PowerOff.Text"];
                    break;
            }
        }
         
        /// <summary>
        /// Every assignment raises PropertyChanged, even when the value is unchanged, and so do the
        /// other two setters.
        /// </summary>
        public string InfoText
        {
            get { return _infoText; }
            set
            {
                _infoText = value;
                OnPropertyChanged("InfoText");
            }
        }
        public ImageSource WarningImage
        {
            get
            {
                return _warningImage;
            }
            set
            {
                _warningImage = value;
                OnPropertyChanged("WarningImage");
            }
        }
        public bool Connected
        {
            get { return _connected; }
            set
            {
                _connected = value;
                OnPropertyChanged("Connected");
            }
        }
    }
}
