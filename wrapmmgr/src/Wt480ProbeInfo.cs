/*
 * Immutable record of one probe entry: file name, sensor serial, device id, firmware version and
 * build number, fixed by the constructor and readable only afterwards. The Probe indexer of
 * Wt480dev reads these five values to construct a Wt480Probe.
 */
namespace wrapmmgr
{
    public class Wt480ProbeInfo
    {
        /// <summary>
        /// The fields are protected and have no setters, so only a subclass can change them after
        /// construction.
        /// </summary>
        protected string _fileName;
        protected uint _sensorSerial;
        protected ushort _pwDeviceID;
        protected ushort _pwFirmwareVersion;
        protected ushort _pwBuildNumber;
        
        public Wt480ProbeInfo(string fileName, uint serialNumber, ushort deviceID, ushort firmwareVersion, ushort buildNumber)
        {
            _fileName = fileName;
            _sensorSerial = serialNumber;
            _pwDeviceID = deviceID;
            _pwFirmwareVersion = firmwareVersion;
            _pwBuildNumber = buildNumber;
        }

        public string FileName
        {
            get
            {
                return _fileName;
            }
        }

        public uint SerialNumber
        {
            get
            {
                return _sensorSerial;
            }
        }

        public ushort DeviceID
        {
            get
            {
                return _pwDeviceID;
            }
        }

        public ushort FirmwareVersion
        {
            get
            {
                return _pwFirmwareVersion;
            }
        }

        public ushort BuildNumber
        {
            get
            {
                return _pwBuildNumber;
            }
        }

    }
}
