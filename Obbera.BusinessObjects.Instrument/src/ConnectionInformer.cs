/*
 * Merges the device descriptions of several connection sources into one view and keeps one of
 * them, or an empty description, as the current device. At construction it subscribes to every
 * source and then silently picks a device using the configured family priority. Connect,
 * disconnect and switch-off requests work through the current description. A change reported by a
 * source either triggers a silent connect or replaces the current device. Connection changes are
 * re-raised, and error-state events are forwarded only from the active device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Logging;
using Obbera.Application.Interfaces;
using Obbera.BusinessObjects.Instrument.Interfaces;
using ElnoRex;
using ElnoRex.Interfaces;

namespace Obbera.BusinessObjects.Instrument
{
    /// <summary>
    /// Implements IConnectionSource itself, so it can stand in wherever a single source is expected
    /// while drawing on all the sources it aggregates.
    /// </summary>
    public class ConnectionInformer : IConnectionInformer, IConnectionSource
    {
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        private IDeviceDescription _actualDeviceDescription;
        private readonly List<IConnectionSource> _sources;
        /// <summary>
        /// Ordered by priority: the first family with a silently connectable device wins during
        /// startup selection.
        /// </summary>
        private DeviceFamily[] _preferredDeviceFamilies;

        public event EventHandler<ConnectionChangedEventArgs> ConnectionChanged;
        public event InstrumentErrorStateChangedEventHandler InstrumentErrorStateChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionInformer"/> class.
        /// Remark: Only connection source that have been initialized <i>before</i> will be considered!
        /// </summary>
        public ConnectionInformer(IEnumerable<IConnectionSource> sources, IApplicationConfig applicationConfig)
        {
            _preferredDeviceFamilies = applicationConfig.PreferredDeviceFamilies;

            _sources = sources.ToList();
            foreach (var cs in _sources)
            {
                cs.ConnectionChanged += OnConnectionSourceChange;
            }

            _actualDeviceDescription = DeviceDescription.Empty();
            ConnectAvailableDevice();
            // This subscribes to whichever description is current once startup selection has run,
            // which is either the chosen device or the empty placeholder.
            _actualDeviceDescription.ConnectionStateChanged -= OnConnectionStateChanged;
            _actualDeviceDescription.ConnectionStateChanged += OnConnectionStateChanged;
        }



        private void OnConnectionStateChanged(object sender, EventArgs e)
        {
            OnConnectionChanged(_actualDeviceDescription);
        }

        public List<IDeviceDescription> GetDeviceDescriptions()
        {
            // Returns a fresh list, so callers can change it without affecting the sources.
            return DeviceDescriptions.ToList();
        }

        public IDeviceDescription CurrentDevice
        {
            get { return _actualDeviceDescription; }
        }

        private IEnumerable<IDeviceDescription> DeviceDescriptions
        {
            get
            {
                // Evaluated lazily, so each access queries the sources again and sees their
                // current devices.
                return _sources.SelectMany(cs => cs.GetDeviceDescriptions());
            }
        }

        public void ConnectInstrument(string serialNumber)
        {
            Log.Info("ConnectionInformer::ConnectInstrument S/N " + serialNumber);

            if (serialNumber == null)
            {
                throw new ArgumentNullException("serialNumber");
            }

            // A matching serial that is not connected falls through and is connected again.
            if (_actualDeviceDescription.HasThisSerialAndIsConnected(serialNumber))
            {
                return;
            }

            if (_actualDeviceDescription.DoesNotHaveThisSerial(serialNumber))
            {
                // Disconnecting first resets the current device to the empty description and
                // raises both events before the new device is tried.
                DisconnectInstrument(_actualDeviceDescription.SerialNumber);
            }

            // Passing silent: false ignores IsSilentConnectAllowed. If no source offers this
            // serial, nothing is connected and the current device stays as it was.
            ConnectAndSetActiveAnalyzer(serialNumber, silent: false);
        }

        public void DisconnectInstrument(string serialNumber)
        {
            if (serialNumber == null)
            {
                throw new ArgumentNullException("serialNumber");
            }

            // Only the first source offering this serial is switched to disconnected.
            var deviceDescription = DeviceDescriptions.FirstOrDefault(dev => dev.SerialNumber == serialNumber);

            if (deviceDescription == null)
            {
                return;
            }

            deviceDescription.SwitchToDisconnected();

            if (deviceDescription.DeviceType == DeviceType.unknown)
            {
                deviceDescription.Device.DevicePath = "";
            }

            // The current device becomes empty even when the disconnected serial was not the
            // current one.
            _actualDeviceDescription.InstrumentErrorStateChanged -= OnInstrumentErrorStateChanged;
            _actualDeviceDescription.ConnectionStateChanged -= OnConnectionStateChanged;
            _actualDeviceDescription = DeviceDescription.Empty();

            OnConnectionChanged(_actualDeviceDescription);

            // Reports NoError through the same filter as device errors, so subscribers receive it
            // only if the current description passes that check.
            OnInstrumentErrorStateChanged(this, new InstrumentErrorStateChangedEventArgs(InstrumentErrorState.OK));
        }

        public void DisconnectAllInstruments()
        {
            Log.Info("ConnectionInformer::DisconnectAllInstruments");
            if (_actualDeviceDescription != null)
            {
                _actualDeviceDescription.SwitchToDisconnected();
            }
        }

        public void SwitchOffActiveInstrument()
        {
            Log.Info("ConnectionInformer::SwitchOffActiveInstrument");
            if (_actualDeviceDescription == null)
            {
                return;
            }

            try
            {
                // Several sources may describe the same instrument, so every description with the
                // current serial is switched off.
                foreach (var dev in DeviceDescriptions.Where(d => d.SerialNumber == _actualDeviceDescription.SerialNumber))
                {
                    dev.SwitchToSwitchedOff();
                }

                _actualDeviceDescription.SwitchToSwitchedOff();
            }
            catch
            {
                Log.Info("ConnectionInformer::SwitchOffActiveInstrument Eception occurred");
            }
        }

        private void ConnectAvailableDevice()
        {
            Log.Info("ConenctionInformer::ConnectAvailableDevice");

            var allDevices = GetDeviceDescriptions();

            // A lone device is connected only if silent connect is allowed; with no devices
            // nothing happens.
            if (allDevices.Count == 1 && allDevices[0].IsSilentConnectAllowed)
            {
                ConnectInstrument(allDevices[0].SerialNumber);
            }
            else if (allDevices.Count > 1)
            {
                // Example: preferences [A, B] and devices [B1, A1 (not silent), A2]. For family A,
                // A1 is skipped and A2 is connected, so B1 is never considered.
                for (int i = 0; i < _preferredDeviceFamilies.Length; i++)
                {
                    for (int j = 0; j < allDevices.Count; j++)
                    {
                       if (allDevices[j].DeviceFamily == _preferredDeviceFamilies[i] && allDevices[j].IsSilentConnectAllowed)
                        {
                            ConnectInstrument(allDevices[j].SerialNumber);
                            return; 
                        }
                    }
                }

                // If no preferred family matches, this takes the first silently connectable device
                // that is not Universal; if there is none, nothing is connected.
                var generalAnalyzerFallback = allDevices.FirstOrDefault(d => d.DeviceFamily != DeviceFamily.Universal && d.IsSilentConnectAllowed);
                if (generalAnalyzerFallback != null)
                {
                    ConnectInstrument(generalAnalyzerFallback.SerialNumber);
                }
            }
        }


        private void ConnectAndSetActiveAnalyzer(string serialNumber, bool silent = true)
        {
            Log.Info("ConenctionInformer::ConnectAndSetActiveAnalyzer");

            // At most one description is connected, thanks to the break. When silent, descriptions
            // that do not allow silent connect are skipped in favour of a later one with the same
            // serial.
            foreach (var dev in DeviceDescriptions.Where(t => t.SerialNumber == serialNumber))
            {
                if (silent && !dev.IsSilentConnectAllowed)
                {
                    continue;
                }

                dev.SwitchToConnected();
                SetActiveAnalyzer(dev);
                break;
            }
        }

        private void SetActiveAnalyzer(IDeviceDescription deviceDescription)
        {
            Log.Info("ConnectionInformer::SetActiveAnalyzer");

            if (_actualDeviceDescription != null)
            {
                // Unsubscribing before the swap ensures that only the active device's errors are
                // forwarded.
                _actualDeviceDescription.InstrumentErrorStateChanged -= OnInstrumentErrorStateChanged;
                _actualDeviceDescription.ConnectionStateChanged -= OnConnectionStateChanged;
            }

            if (deviceDescription == null)
            {
                throw new ArgumentNullException("deviceDescription");
            }
            _actualDeviceDescription = deviceDescription;

            _actualDeviceDescription.InstrumentErrorStateChanged += OnInstrumentErrorStateChanged;
            _actualDeviceDescription.ConnectionStateChanged += OnConnectionStateChanged;

            OnConnectionChanged(_actualDeviceDescription);
        }

        private void OnConnectionChanged(IDeviceDescription deviceDescription)
        {
            if (ConnectionChanged != null)
            {
                ConnectionChanged(this, new ConnectionChangedEventArgs(deviceDescription));
            }
        }

        private void OnConnectionSourceChange(object sender, ConnectionChangedEventArgs e)
        {
            Log.Info("ConnectionInformer::OnConnectionSourceChanged");

            // With no family-specific device active, the reported serial is connected silently.
            // Otherwise the reported description is adopted as active without being switched to
            // connected.
            if (_actualDeviceDescription.DeviceFamily == DeviceFamily.unknown)
            {
                ConnectAndSetActiveAnalyzer(e.DeviceDescription.SerialNumber);
            }
            else
            {
                SetActiveAnalyzer(e.DeviceDescription);
            }
        }

        private void OnInstrumentErrorStateChanged(object sender, InstrumentErrorStateChangedEventArgs e)
        {
            Log.Info("ConnectionInformer::OnInstrumentErrorStateChanged");

            // Suppresses errors while no device, or only an unspecified-family device, is active.
            if (_actualDeviceDescription == null 
                || (_actualDeviceDescription.DeviceFamily == DeviceFamily.unknown))
            {
                return;
            }

            if (InstrumentErrorStateChanged != null)
            {
                // Passes on the original sender, not this informer.
                InstrumentErrorStateChanged(sender, e);
            }
        }
    }
}
