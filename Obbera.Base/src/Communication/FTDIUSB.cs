using System;
using System.Collections.Generic;
using System.Threading;
using Common.Logging;
using FTD2XX_NET;

namespace Obbera.Base.Communication
{
    /// <summary>
    /// Communication with an instrument over FTDI's USB driver (D2XX).
    /// </summary>
    public class FTDIUSB : ITransactor, IDisposable
    {
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// An FTDI device found on the USB.
        /// </summary>
        public class Device
        {
            public int ProductID;
            public string SerialNumber;
        }

        private readonly FTDI _ftdi = new FTDI();
        private readonly bool _logTraffic;
        private uint _baudrate;

        public FTDIUSB() : this(true)
        {
        }

        public FTDIUSB(bool logTraffic)
        {
            _logTraffic = logTraffic;
            InitialTimeout = 1000;
            ReceiveTimeout = 100;
        }

        /// <summary>
        /// Time in ms to wait for the first byte of a reply.
        /// </summary>
        public int InitialTimeout { get; set; }

        /// <summary>
        /// Time in ms without a further byte that ends a reply.
        /// </summary>
        public int ReceiveTimeout { get; set; }

        public List<Device> GetDevices()
        {
            var result = new List<Device>();
            foreach (var node in GetDeviceList())
            {
                result.Add(new Device { ProductID = (int)(node.ID & 0xFFFF), SerialNumber = node.SerialNumber });
            }
            return result;
        }

        /// <summary>
        /// Serial numbers of the connected devices, at most the given length long; null when there
        /// is none. The baud rate is used when one of them is opened.
        /// </summary>
        public string[] GetSerialNumbers(int serialNumberLength, int baudrate)
        {
            _baudrate = (uint)baudrate;
            var result = new List<string>();
            foreach (var node in GetDeviceList())
            {
                if (node.SerialNumber != null && node.SerialNumber.Length <= serialNumberLength) result.Add(node.SerialNumber);
            }
            return result.Count == 0 ? null : result.ToArray();
        }

        /// <summary>
        /// Opens the device; 0 when it is open, else the driver's status.
        /// </summary>
        public int OpenBySerialNumber(string serialNumber)
        {
            var status = _ftdi.OpenBySerialNumber(serialNumber);
            if (status == FTDI.FT_STATUS.FT_OK && _baudrate != 0) status = _ftdi.SetBaudRate(_baudrate);
            if (status != FTDI.FT_STATUS.FT_OK) Log.Info(m => m("FTDI open {0}: {1}", serialNumber, status));
            return (int)status;
        }

        public bool IsAlive()
        {
            uint available = 0;
            return _ftdi.IsOpen && _ftdi.GetRxBytesAvailable(ref available) == FTDI.FT_STATUS.FT_OK;
        }

        public byte[] Transact(byte[] bytesToSend)
        {
            uint count = 0;
            _ftdi.Purge(3);
            if (_ftdi.Write(bytesToSend, bytesToSend.Length, ref count) != FTDI.FT_STATUS.FT_OK || count != bytesToSend.Length)
            {
                throw new Exception("FTDIUSB write failed");
            }
            var reply = new List<byte>();
            int timeout = InitialTimeout;
            DateTime last = DateTime.Now;
            while ((DateTime.Now - last).TotalMilliseconds < timeout)
            {
                uint available = 0;
                if (_ftdi.GetRxBytesAvailable(ref available) != FTDI.FT_STATUS.FT_OK) break;
                if (available == 0)
                {
                    Thread.Sleep(1);
                    continue;
                }
                var buffer = new byte[available];
                _ftdi.Read(buffer, available, ref count);
                reply.AddRange(buffer);
                last = DateTime.Now;
                timeout = ReceiveTimeout;
            }
            if (_logTraffic) Log.Debug(m => m("FTDI sent {0} bytes, received {1}", bytesToSend.Length, reply.Count));
            if (reply.Count == 0) throw new Exception("FTDIUSB no data received");
            return reply.ToArray();
        }

        public void Dispose()
        {
            _ftdi.Close();
        }

        private FTDI.FT_DEVICE_INFO_NODE[] GetDeviceList()
        {
            uint count = 0;
            if (_ftdi.GetNumberOfDevices(ref count) != FTDI.FT_STATUS.FT_OK || count == 0) return new FTDI.FT_DEVICE_INFO_NODE[0];
            var nodes = new FTDI.FT_DEVICE_INFO_NODE[count];
            _ftdi.GetDeviceList(nodes);
            return nodes;
        }
    }
}
