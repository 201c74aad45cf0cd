/*
 * The instruments attached over USB, and the demo instrument when the configuration offers it, as
 * found by ElnoRex's USBDetector. Each call scans again; an instrument still attached keeps its
 * description (and so its driver and connection state), a removed one is disposed. A device change
 * of the main window (WM_DEVICECHANGE, through its message pump) scans again and reports each new
 * instrument through ConnectionChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Logging;
using GalteDor;
using Obbera.BusinessObjects.Instrument.Interfaces;
using Obbera.DB;
using ElnoRex;
using ElnoRex.Interfaces;

namespace Obbera.BusinessObjects.Instrument
{
    public class UsbConnectionSource : IConnectionSource, IMessageConsumer
    {
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        private const int WM_DEVICECHANGE = 0x0219;

        private readonly Func<IEnumerable<Analyzer>> _scan;
        private readonly IDeviceProvider _deviceProvider;
        private readonly Dictionary<string, IDeviceDescription> _descriptions = new Dictionary<string, IDeviceDescription>();

        public event EventHandler<ConnectionChangedEventArgs> ConnectionChanged;

        public UsbConnectionSource(Config config, IDeviceProvider deviceProvider)
            : this(new USBDetector(config).USBAnalyzers, deviceProvider)
        {
        }

        /// <summary>
        /// Takes the attached instruments from the given scan (USBDetector.USBAnalyzers in the program).
        /// </summary>
        internal UsbConnectionSource(Func<IEnumerable<Analyzer>> scan, IDeviceProvider deviceProvider)
        {
            _scan = scan;
            _deviceProvider = deviceProvider;
        }

        public List<IDeviceDescription> GetDeviceDescriptions()
        {
            var found = new Dictionary<string, IDeviceDescription>();
            foreach (Analyzer analyzer in _scan())
            {
                string key = analyzer.ProductID + "/" + analyzer.SerialNumber;
                IDeviceDescription description;
                if (!_descriptions.TryGetValue(key, out description))
                {
                    Log.Info(m => m("UsbConnectionSource new instrument " + key));
                    description = new DeviceDescription(_deviceProvider, analyzer.ProductID, analyzer.Path, ToDeviceFamily(analyzer.ProductID),
                                                        DeviceType.unknown, ConnectionState.NotConnected, analyzer.SerialNumber);
                }
                found[key] = description;
            }
            foreach (var removed in _descriptions.Where(d => !found.ContainsKey(d.Key)))
            {
                removed.Value.Dispose();
            }
            _descriptions.Clear();
            foreach (var d in found)
            {
                _descriptions.Add(d.Key, d.Value);
            }
            return found.Values.ToList();
        }

        public void WndProc(int messageId, IntPtr messageParam)
        {
            if (messageId != WM_DEVICECHANGE)
            {
                return;
            }

            var known = _descriptions.Values.ToList();
            foreach (var description in GetDeviceDescriptions().Where(d => !known.Contains(d)))
            {
                if (ConnectionChanged != null)
                {
                    ConnectionChanged(this, new ConnectionChangedEventArgs(description));
                }
            }
        }

        private static DeviceFamily ToDeviceFamily(ProductID productID)
        {
            switch (productID)
            {
                case ProductID.obbera556_560: return DeviceFamily.obbera556_560;
                case ProductID.vellevia:
                case ProductID.vellevia_SD: return DeviceFamily.vellevia;
                case ProductID.alneza: return DeviceFamily.alneza;
                case ProductID.soldalin:
                case ProductID.soldalin_Simulation: return DeviceFamily.soldalin;
                case ProductID.obsator: return DeviceFamily.obsator;
                default: return DeviceFamily.unknown;
            }
        }
    }
}
