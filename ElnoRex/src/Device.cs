/*
 * Base of the instrument drivers (Alneza, Ixmevik, Soldalin, Obsator). It keeps the serial number
 * and path to connect to, and gives each IDevice member a default that a driver overrides where
 * the instrument supports it: operations the instrument lacks throw DeviceError.NotImplemented.
 * Drivers report errors through ThrowError, log through Log and DumpBuffer, and pass transfer
 * progress on through OnProgress.
 */
using System;
using System.Text;
using Common.Logging;
using ElnoRex.Interfaces;

namespace ElnoRex
{
    /// <summary>
    /// Connect, Disconnect and IsAlive have no default; every other member has one that a driver
    /// may override.
    /// </summary>
    public abstract class Device : IDevice
    {
        /// <summary>
        /// One logger, named after Device, shared by every driver. ThrowError adds the concrete
        /// driver's type name to each entry.
        /// </summary>
        protected static readonly ILog Log = LogManager.GetLogger(typeof(Device));

        /// <summary>
        /// Empty until SerialNumberToConnect sets it. The base SerialNumber returns it, so a driver
        /// that doesn't override reports this value.
        /// </summary>
        private string m_strSerialNumberToConnect = string.Empty;
        /// <summary>
        /// Stored only in these fields; setting PressureMode or VacuumMode sends nothing to an
        /// instrument unless a driver overrides them.
        /// </summary>
        private int m_iPressureMode;
        private int m_iVacuumMode;

        public event ProgressEventHandler Progress;

        #region connection
        public abstract void Connect();

        public abstract void Disconnect();

        public abstract void IsAlive();

        public virtual void SerialNumberToConnect(string serialNumber)
        {
            m_strSerialNumberToConnect = serialNumber;
        }

        /// <summary>
        /// Defaults to true, and IsOnlineReady returns it, so a driver without its own override
        /// always counts as ready.
        /// </summary>
        public virtual bool IsConnected
        {
            get { return true; }
        }

        public virtual string DevicePath { get; set; }

        public ProductID ProductID { get; set; }
        #endregion

        #region identity and state
        public virtual DeviceType DeviceType
        {
            get { return DeviceType.unknown; }
        }

        public virtual string Name
        {
            get { return string.Empty; }
        }

        public virtual string SerialNumber
        {
            get { return m_strSerialNumberToConnect; }
        }

        public virtual string FirmwareVersion
        {
            get { return string.Empty; }
        }

        public virtual DateTime FirmwareDate
        {
            get { return DateTime.MinValue; }
        }

        /// <summary>
        /// Both accessors throw unless overridden; the return after ThrowError is never reached.
        /// </summary>
        public virtual DateTime DateTime
        {
            get { ThrowError(DeviceError.NotImplemented, "DateTime"); return DateTime.MinValue; }
            set { ThrowError(DeviceError.NotImplemented, "DateTime"); }
        }

        public virtual InstrumentErrorState InstrumentErrorState
        {
            get { return InstrumentErrorState.OK; }
        }

        public virtual int OnlineType
        {
            get { return 0; }
        }

        public virtual bool IsReadOnlyMode
        {
            get { return false; }
        }

        public virtual string ActualRefrigerant
        {
            get { return string.Empty; }
        }

        public virtual string ActualLocation
        {
            get { return string.Empty; }
        }

        public virtual int PressureMode
        {
            get { return m_iPressureMode; }
            set { m_iPressureMode = value; }
        }

        public virtual int VacuumMode
        {
            get { return m_iVacuumMode; }
            set { m_iVacuumMode = value; }
        }

        public virtual bool IsPressureModeSettable
        {
            get { return false; }
        }

        public virtual void SynchronizeRAM()
        {
        }

        public virtual void SynchronizeTime()
        {
            // Goes through the DateTime setter, so on a driver that doesn't override it this
            // throws NotImplemented.
            DateTime = DateTime.Now;
        }
        #endregion

        #region online
        public virtual int GetMinOnlineCycle()
        {
            return 1;
        }

        public virtual void StartOnline()
        {
            ThrowError(DeviceError.NotImplemented, "StartOnline");
        }

        public virtual void StopOnline()
        {
            ThrowError(DeviceError.NotImplemented, "StopOnline");
        }

        public virtual bool IsOnlineReady()
        {
            return IsConnected;
        }
        #endregion

        #region printer texts
        /// <summary>
        /// Zero lines by default. GetPrintText gives an empty string for any line, while
        /// SetPrintText throws.
        /// </summary>
        public virtual int GetPrintTextNumber()
        {
            return 0;
        }

        public virtual string GetPrintText(int iLine)
        {
            return string.Empty;
        }

        public virtual void SetPrintText(int iLine, string strText)
        {
            ThrowError(DeviceError.NotImplemented, "SetPrintText");
        }
        #endregion

        #region locations and protocols
        public virtual LocationDescr[] GetAllLocations()
        {
            ThrowError(DeviceError.NotImplemented, "GetAllLocations");
            return null;
        }

        public virtual void LoadLocations(LocationDescr[] locations)
        {
            ThrowError(DeviceError.NotImplemented, "LoadLocations");
        }

        public virtual void ChangeLocation(LocationDescr location)
        {
            ThrowError(DeviceError.NotImplemented, "ChangeLocation");
        }

        public virtual void RemoveLocations(string[] strLocations)
        {
            ThrowError(DeviceError.NotImplemented, "RemoveLocations");
        }

        public virtual void DeleteProtocol(Protocol protocol)
        {
            ThrowError(DeviceError.NotImplemented, "DeleteProtocol");
        }
        #endregion

        #region helpers
        /// <summary>
        /// The enum name serves as the message text.
        /// </summary>
        protected void ThrowError(DeviceError deviceError)
        {
            ThrowError(deviceError, deviceError.ToString());
        }

        /// <summary>
        /// Logs with the runtime type name, for example "Vellevia error NoConnection: ...". It then
        /// always throws a DeviceException carrying the error and text, so statements after a call
        /// never run.
        /// </summary>
        protected void ThrowError(DeviceError deviceError, string strText)
        {
            Log.Info(m => m(GetType().Name + " error " + deviceError + ": " + strText));
            throw new DeviceException(deviceError, strText);
        }

        /// <summary>
        /// Logs each byte as two hex digits plus a space, so {0x0A, 0xFF} gives "0A FF ". A null
        /// buffer logs "null".
        /// </summary>
        protected void DumpBuffer(byte[] buffer)
        {
            if (buffer == null)
            {
                Log.Info("null");
                return;
            }
            var sb = new StringBuilder();
            foreach (byte b in buffer)
            {
                sb.Append(b.ToString("X02")).Append(' ');
            }
            Log.Info(sb.ToString());
        }

        protected void OnProgress(object sender, ProgressEventArgs e)
        {
            // The handler is copied first, so one removed between the null check and the call
            // cannot cause a NullReferenceException.
            ProgressEventHandler handler = Progress;
            if (handler != null)
            {
                handler(sender, e);
            }
        }
        #endregion

        #region IDisposable
        /// <summary>
        /// Runs the Dispose(bool) hook, which Vellevia overrides to disconnect, then suppresses
        /// finalization.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Empty in the base. Vellevia's override disconnects and then calls it.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
        #endregion
    }
}
