namespace ElnoRex.Vellevia
{
    using System.IO;
    using ElnoRex.Interfaces;
    using Obbera.Base;
    using wrapmmgr;

    /// <summary>
    /// Driver of the 480: the instrument is a file tree at DevicePath (its device image under
    /// system\device, the protocols in .ARG folders), read and written through wrapmmgr.
    /// </summary>
    public class Vellevia : Device
    {
        #region Fields

        private Wt480dev m_device;

        #endregion

        #region Device Members

        public override void Connect()
        {
            Log.Info(m => m("Vellevia::Connect " + DevicePath));
            Disconnect();
            if (string.IsNullOrEmpty(DevicePath) || !Directory.Exists(DevicePath))
            {
                ThrowError(DeviceError.NoConnection, "no instrument at '" + DevicePath + "'");
            }

            m_device = new Wt480(DevicePath).device;
            if (string.IsNullOrEmpty(m_device.Sysname))
            {
                Disconnect();
                ThrowError(DeviceError.NoConnection, "no device image at '" + DevicePath + "'");
            }
        }

        public override void Disconnect()
        {
            if (m_device != null)
            {
                m_device.Dispose();
                m_device = null;
            }
        }

        public override void IsAlive()
        {
            if (m_device == null || !Directory.Exists(DevicePath))
            {
                ThrowError(DeviceError.NoConnection, "Vellevia not connected");
            }
        }

        public override bool IsConnected
        {
            get { return m_device != null; }
        }

        public override DeviceType DeviceType
        {
            get { return DeviceType.vellevia; }
        }

        protected override void Dispose(bool disposing)
        {
            Disconnect();
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Root of the instrument's protocol folders (.ARG).
        /// </summary>
        public string DataPath
        {
            get { return DevicePath; }
        }

        public static string GetPhysValName(int physVal)
        {
            return Localize.GetText(ResourceHandler.GetResourceManager(), "IDS_PV_" + ((T480Physval)physVal).ToString());
        }
    }
}
