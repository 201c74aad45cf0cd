/*
 * Holds the device's production information as an interop struct that is read from and written to
 * the device as one byte block. ReadFromDevice fills a buffer of the struct's marshalled size and
 * copies it into the struct only when the driver reports success, and WriteToDevice serializes the
 * current struct and sends it back. The public properties translate struct fields: the production
 * date comes from separate year, month and day fields, and the customer emissivity is kept in
 * hundredths.
 */
using System;
using System.Linq;
using T835UsbSer;
using System.Runtime.InteropServices;

namespace ElnoRex.Soldalin
{
    /// <summary>
    /// This class present production information out of the binary data read from the device.
    /// Class and contained StructArray must not be public, to avoid expose interpop structures
    /// </summary>
    public class T835ProductionData : DeviceBaseStructure
    {
        #region Class members
        private T835ProductionDataStruct _settings;

        protected T835ProductionDataStruct Settings
        {
            get { return _settings; }
            set { _settings = value; }
        }

        protected T835ProductionData(T835ProductionDataStruct internalstruct)
        {
            _settings = internalstruct;
        }

        public T835ProductionData()
        {
            _settings = new T835ProductionDataStruct();
        }
        #endregion

        #region Inherited methods
        /// <summary>
        /// read from device and copy bytearray in internal structarray
        /// </summary>
        /// <param name="device"></param>
        public override bool ReadFromDevice(T835Driver device)
        {
            byte[] byteArray = new byte[Marshal.SizeOf(Settings)];

            int ret = device.T835ReadProdInfo(0, byteArray);

            // On failure the method returns false and the previous struct contents stay in place.
            if (T835CommunicationError.SUCCEEDED(ret))
            {
                object obj = Settings;
                ByteArrayToStructConverter.ByteArrayToStructure(byteArray, ref obj);
                Settings = (T835ProductionDataStruct)obj;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Write device with the actual values in the structarray
        /// </summary>
        /// <param name="device"></param>
        public override bool WriteToDevice(T835Driver device)
        {
            byte[] byteArray = ByteArrayToStructConverter.StructureToByteArray(Settings);

            int ret = device.T835WriteProdInfo(0, byteArray);

            if (T835CommunicationError.SUCCEEDED(ret))
            {
                return true;
            }

            return false;
        }
        #endregion


        #region Public properties
        public DateTime ProductionDate
        {
            get {
                try
                {
                    // An impossible combination, e.g. month 0 or day 30 in February, makes the
                    // DateTime constructor throw, and the getter reports DateTime.MinValue
                    // instead.
                    return new DateTime(_settings._uwPD_YY, _settings._byPD_MM, _settings._byPD_DD);
                }
                catch (ArgumentOutOfRangeException)
                {
                    return DateTime.MinValue;
                }
            }
            // The year fits in Int16 because DateTime years run from 1 to 9999, and day and month
            // fit in a byte.
            private set {
                _settings._byPD_DD = (byte)value.Day;
                _settings._byPD_MM = (byte)value.Month;
                _settings._uwPD_YY = (Int16) value.Year;
            }
        }

        public short InternalEmissivityTableCount
        {
            get { return _settings._wEmissCnt; }
            internal set { _settings._wEmissCnt = value; }
        }

        public float EmissivityCustomerSetting
        {
            get { 
              // Stored in hundredths: a raw 95 reads as 0.95.
              return (float) _settings._byEmissCS/100.0f;
            }
            set {
                // Convert.ToByte rounds to the nearest whole number and throws OverflowException
                // outside 0 to 255, so values from 0 to 2.55 can be set, e.g. 0.95 stores 95.
                _settings._byEmissCS = Convert.ToByte(value * 100.0f);
            }
        }
        #endregion


        #region helpers
        /// <summary>
        /// Overwrites the production date and both serial number fields with fixed values.
        /// </summary>
        private void RepairProductionData()
        {
            ProductionDate = new DateTime(2010, 9, 22);
            _settings._ulProductSN = 123;
            _settings._ulPartNoSN = 234;
        }
        #endregion
    }
}
