/*
 * Holds one set of online measurement values read from the device. ReadFromDevice zeroes the
 * interop struct, fetches a byte buffer sized to the struct's marshalled size and copies it into
 * the struct, so each read replaces all values. Each reading then comes out through a pair of
 * properties: a float scaled down by ten from the raw value, and an error enum that GetError
 * derives from the same raw value. Writing back is not supported.
 */
using System;
using System.Linq;
using T835UsbSer;
using System.Runtime.InteropServices;

namespace ElnoRex.Soldalin
{
    /// <summary>
    /// This class represents an online measurement, out of the measurement data of the Soldalin device.
    /// </summary>
    public class T835OnlineMeasurement : DeviceBaseStructure
    {
        #region Class members
        /// <summary>
        /// Raw device values; the public properties divide each by ten or look it up as an error
        /// code.
        /// </summary>
        private T835OnlineStruct _settings;

        internal T835OnlineStruct Settings
        {
            get { return _settings; }
            set { _settings = value; }
        }

        /// <summary>
        /// Initialize class with given struct
        /// </summary>
        /// <param name="internalstruct"></param>
        internal T835OnlineMeasurement(T835OnlineStruct internalstruct)
        {
            _settings = internalstruct;
        }

        /// <summary>
        /// Initialize class with empty struct
        /// </summary>
        public T835OnlineMeasurement()
        {

        }

        /// <summary>
        /// Called at the start of every read, so values from an earlier read never survive a new
        /// one.
        /// </summary>
        private void InitializeStruct()
        {
            _settings = new T835OnlineStruct();
            _settings._ambientTemp = 0;
            _settings._dewPoint = 0;
            _settings._dewPointDistance = 0;
            _settings._humidity = 0;
            _settings._irTemp = 0;
            _settings._surfaceMoist = 0;
            _settings._tcTemp = 0;
        }

        #endregion

        #region Inherited methods
        /// <summary>
        /// read online measure data from device
        /// </summary>
        public override bool ReadFromDevice(T835Driver device)
        {
            InitializeStruct();

            // The buffer length must equal the marshalled struct size so that ByteArrayToStructure
            // can fill every field.
            byte[] byteArray = new byte[Marshal.SizeOf(Settings)];

            int ret = 1;
            string exceptionString = string.Empty;
            try
            {
                // A COMException from the driver is turned into its error code and message, so
                // both failure paths reach the same check below.
                ret = device.GetOnlineValues(byteArray);
            }
            catch (COMException ex)
            {
                ret = ex.ErrorCode;
                exceptionString = ex.Message;
            }

            if (T835CommunicationError.SUCCEEDED(ret))
            {
                // Settings is passed as object so the converter can fill it by reference; the
                // result is cast back and stored.
                object obj = Settings;
                ByteArrayToStructConverter.ByteArrayToStructure(byteArray, ref obj);
                Settings = (T835OnlineStruct)obj;
            }
            else
            {
                // On failure the struct stays zeroed from InitializeStruct, and the error code and
                // any COM message go into the exception, so the method returns true only after a
                // successful read.
                throw new DeviceException(DeviceError.InvalidResponse, string.Format("Error in reading online values from T835: {0}, {1}", ret, exceptionString));
            }

            return true;
        }

        /// <summary>
        /// writing not possible
        /// </summary>
        public override bool WriteToDevice(T835Driver device)
        {
            throw new NotSupportedException();
        }
        #endregion

        #region Public properties
        public float AmbientTemp
        {
            // Example: a raw value of 235 gives 23.5. A raw error code is scaled the same way, so
            // only the matching Error property tells a reading from an error code.
            get { return (float)this._settings._ambientTemp / 10.0f; }
        }

        public T835MeasValueError AmbientTempError
        {
            get { return GetError(this._settings._ambientTemp); }
        }

        public float DewPoint
        {
            get { return (float)this._settings._dewPoint / 10.0f; }
        }

        public T835MeasValueError DewPointError
        {
            get { return GetError(this._settings._dewPoint); }
        }

        public float DewPointDistance
        {
            get { return (float)this._settings._dewPointDistance / 10.0f; }
        }

        public T835MeasValueError DewPointDistanceError
        {
            get { return GetError(this._settings._dewPointDistance); }
        }

        public float Humidity
        {
            get { return (float)this._settings._humidity / 10.0f; }
        }

        public T835MeasValueError HumidityError
        {
            get { return GetError(this._settings._humidity); }
        }

        public float IrTemp
        {
            get { return (float)this._settings._irTemp / 10.0f; }
        }

        public T835MeasValueError IrTempError
        {
            get { return GetError(this._settings._irTemp); }
        }

        public float SurfaceMoisture
        {
            get { return (float)this._settings._surfaceMoist / 10.0f; }
        }

        public T835MeasValueError SurfaceMoistureError
        {
            get { return GetError(this._settings._surfaceMoist); }
        }

        public float TcTemp
        {
            get { return (float)this._settings._tcTemp / 10.0f; }
        }

        public T835MeasValueError TcTempError
        {
            get { return GetError(this._settings._tcTemp); }
        }

        /// <summary>
        /// convert device data in an enum
        /// </summary>
        /// <param name="measValue"></param>
        public T835MeasValueError GetError(Int16 measValue)
        {
            // Compares the raw value with the Int16 value of each enum member and returns the
            // first that matches. A value equal to no member gives NO_ERROR, which is how ordinary
            // readings are reported.
            T835MeasValueError retValue = T835MeasValueError.NO_ERROR;

            foreach (T835MeasValueError curr in Enum.GetValues(typeof(T835MeasValueError)))
            {
                if (measValue == (Int16)curr)
                {
                    retValue = curr;
                    break;
                }
            }

            return retValue;
        }

        #endregion
    }
}
