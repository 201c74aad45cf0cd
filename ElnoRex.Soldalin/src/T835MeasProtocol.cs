/*
 * Wraps one logged measurement record of a location, a marshalled structure read from the device
 * by location and protocol number and written back only where the driver allows it. Its properties
 * convert the record's raw fields: a start date and time kept as separate parts, an emissivity in
 * hundredths, and readings kept as signed tenths. Each reading field is shared with an error code:
 * an Error property reads the same raw value back as a T835MeasValueError or writes an error code
 * into it, so setting one overwrites the other.
 */
using System;
using System.Runtime.InteropServices;
using T835UsbSer;

namespace ElnoRex.Soldalin
{
    public class T835MeasProtocol
    {
        private T835ProtocolStruct _settings;
        internal T835ProtocolStruct Settings
        {
            get { return this._settings; }
            set { this._settings = value; }
        }

        internal T835MeasProtocol(T835ProtocolStruct internalstruct)
        {
            this._settings = internalstruct;
            this.HasChanged = false;
        }

        public T835MeasProtocol()
        {
            this._settings = new T835ProtocolStruct();
            this.HasChanged = false;
        }

        public Boolean ReadFromDevice(Int32 locationNr, Int32 protocolNr, T835Driver device)
        {
            // Sized from the marshalled record; on a failed read Settings keeps its previous
            // contents.
            Byte[] _buffer = new Byte[Marshal.SizeOf(this._settings)];
            Int32 _dllresult = device.T835ReadLogData(locationNr, protocolNr, _buffer);

            if (T835CommunicationError.SUCCEEDED(_dllresult))
            {
                object o = this.Settings;
                ByteArrayToStructConverter.ByteArrayToStructure(_buffer, ref o);
                this.Settings = (T835ProtocolStruct)o;
                return true;
            }
            return false;
        }

        public Boolean WriteToDevice(int locationNr, int protocolNr, T835Driver device)
        {
            // Drivers that can't store protocols raise NotImplementedException instead of
            // returning false.
            if (!device.WriteProtocolsSupported)
            {
                throw new NotImplementedException("Error in T835MeasProtocol.WriteToDevice: saving protocols into device isn't supported");
            }

            object o = this.Settings;
            Byte[] _buffer = ByteArrayToStructConverter.StructureToByteArray(o);

            // A null buffer from the converter counts as a failed write, and the driver isn't
            // called.
            if (_buffer != null && T835CommunicationError.SUCCEEDED(device.T835WriteLogData(locationNr, protocolNr, _buffer)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Not filled by ReadFromDevice; only code in this assembly can assign it.
        /// </summary>
        public string ID { internal set; get; }
        /// <summary>
        /// Nothing in this class raises it after construction.
        /// </summary>
        public bool HasChanged { get; private set; }

        /// <summary>
        /// Measurement date / time
        /// </summary>
        public DateTime MeasurementStart
        {
            get
            {
                // Throws ArgumentOutOfRangeException if the stored parts don't form a valid date,
                // such as a month of 0.
                return new DateTime(_settings._year, _settings._month, _settings._day, _settings._hour, _settings._minute, _settings._second);
            }
            internal set
            {
                // Fractions of a second are dropped; the year is narrowed to Int16 and the other
                // parts to bytes.
                _settings._year = (Int16)value.Year;
                _settings._month = (Byte)value.Month;
                _settings._day = (Byte)value.Day;
                _settings._hour = (Byte)value.Hour;
                _settings._minute = (Byte)value.Minute;
                _settings._second = (Byte)value.Second;
            }
        }

        /// <summary>
        /// Temperature unit; true if ISO
        /// </summary>
        public bool TemperatureUnitIsIso
        {
            get
            {
                // Any non-zero byte counts as ISO; the setter stores only 1 or 0.
                return _settings._byTemperatureUnit != 0 ? true : false;
            }
            set
            {
                this._settings._byTemperatureUnit = (Byte)(value ? 1 : 0);
            }
        }

        /// <summary>
        /// Emission coefficient - constant
        /// </summary>
        public float PyroEmissivity
        {
            get
            {
                // Stored in hundredths: a raw 95 reads as 0.95.
                return this._settings._byEmiss / 100.0F;
            }
            set
            {
                // 2.55 is the largest value whose hundredths fit a byte (255); Convert.ToByte
                // rounds to nearest and throws OverflowException for negative input.
                if (value > 2.55)
                {
                    throw new ArgumentException("Error setting PyroEmissivity, value is greater than 2.55!");
                }
                this._settings._byEmiss = Convert.ToByte(value * 100.0);
            }
        }

        /// <summary>
        /// maximal measured remote surface temp
        /// </summary>
        public float PyroIrMax
        {
            get
            {
                return this._settings._wIR_Max / 10.0F;
            }
            set
            {
                // The tenths must fit an Int16 (at most 32767), so 3276 is the highest accepted
                // value; the cast truncates, so 21.37 becomes 213 and reads back as 21.3. Every
                // reading setter below uses the same cap and conversion.
                Int16 maxValue = 3276;
                if (value > maxValue)
                {
                    throw new ArgumentException(string.Format("Error setting PyroIrMax, value is greater than {0}!", maxValue));
                }
                this._settings._wIR_Max = (Int16)(value * 10.0F);
            }
        }

        /// <summary>
        /// Minimal measured remote surface temp
        /// </summary>
        public float PyroIrMin
        {
            get
            {
                return this._settings._wIR_Min / 10.0F;
            }
            set
            {
                Int16 maxValue = 3276;
                if (value > maxValue)
                {
                    throw new ArgumentException(string.Format("Error setting PyroIrMin, value is greater than {0}!", maxValue));
                }
                this._settings._wIR_Min = (Int16)(value * 10.0F);
            }
        }

        /// <summary>
        /// Error code of the actual remote surface temp
        /// </summary>
        public T835MeasValueError PyroIrError
        {
            get
            {
                // Returns the code whose value equals the raw reading, otherwise NO_ERROR, so a
                // real reading that happens to equal a code's value reads as that error.
                return GetError(this._settings._wIR);
            }
            set
            {
                // Writes the code into the same field PyroIr reads, replacing any reading stored
                // there.
                this._settings._wIR = (Int16)value;
            }
        }

        /// <summary>
        /// remote surface temp
        /// </summary>
        public float PyroIr
        {
            get
            {
                // Raw tenths, so 253 reads as 25.3; when the field holds an error code, this
                // returns that code divided by 10.
                return this._settings._wIR / 10.0F;
            }
            set
            {
                Int16 maxValue = 3276;
                if (value > maxValue)
                {
                    throw new ArgumentException(string.Format("Error setting PyroIr, value is greater than {0}!", maxValue));
                }
                this._settings._wIR = (Int16)(value * 10.0F);
            }
        }

        /// <summary>
        /// Error code of the actual surface probe temp
        /// </summary>
        public T835MeasValueError PyroTcError
        {
            get
            {
                return GetError(this._settings._wTC);
            }
            set
            {
                // Shares _wTC with PyroTc in the same way, as the later Error setters share their
                // fields with the readings below them.
                this._settings._wTC = (Int16)value;
            }
        }

        /// <summary>
        /// surface probe temp
        /// </summary>
        public float PyroTc
        {
            get
            {
                return this._settings._wTC / 10.0F;
            }
            set
            {
                Int16 maxValue = 3276;
                if (value > maxValue)
                {
                    throw new ArgumentException(string.Format("Error setting PyroTc, value is greater than {0}!", maxValue));
                }
                this._settings._wTC = (Int16)(value * 10.0F);
            }
        }

        /// <summary>
        /// Error code of the actual surface humidity
        /// </summary>
        public T835MeasValueError PyroRhError
        {
            get
            {
                return GetError(this._settings._wrH);
            }
            set
            {
                this._settings._wrH = (Int16)value;
            }
        }

        /// <summary>
        /// surface humidity
        /// </summary>
        public float PyroRh
        {
            get
            {
                return this._settings._wrH / 10.0F;
            }
            set
            {
                Int16 maxValue = 3276;
                if (value > maxValue)
                {
                    throw new ArgumentException(string.Format("Error setting PyroRh, value is greater than {0}!", maxValue));
                }
                this._settings._wrH = (Int16)(value * 10.0F);
            }
        }

        /// <summary>
        /// Error code of the actual dewpoint temperature
        /// </summary>
        public T835MeasValueError PyroTdError
        {
            get
            {
                return GetError(this._settings._wTd);
            }
            set
            {
                this._settings._wTd = (Int16)value;
            }
        }

        /// <summary>
        /// dewpoint temperature
        /// </summary>
        public float PyroTd
        {
            get
            {
                return this._settings._wTd / 10.0F;
            }
            set
            {
                Int16 maxValue = 3276;
                if (value > maxValue)
                {
                    throw new ArgumentException(string.Format("Error setting PyroTd, value is greater than {0}!", maxValue));
                }
                this._settings._wTd = (Int16)(value * 10.0F);
            }
        }

        /// <summary>
        /// Walks the enum values in declaration order and returns the first whose Int16 value
        /// equals the raw reading; no match yields NO_ERROR.
        /// </summary>
        public T835MeasValueError GetError(Int16 measValue)
        {
            T835MeasValueError _readError = T835MeasValueError.NO_ERROR;
            foreach (T835MeasValueError item in Enum.GetValues(typeof(T835MeasValueError)))
            {
                if (measValue == (Int16)item)
                {
                    _readError = item;
                    break;
                }
            }

            return _readError;
        }

        /// <summary>
        /// Error code of the actual ambient temp
        /// </summary>
        public T835MeasValueError PyroAtError
        {
            get
            {
                return GetError(this._settings._wAT);
            }
            set
            {
                this._settings._wAT = (Int16)value;
            }
        }

        /// <summary>
        /// ambient temp
        /// </summary>
        public float PyroAt
        {
            get
            {
                return this._settings._wAT / 10.0F;
            }
            set
            {
                Int16 maxValue = 3276;
                if (value > maxValue)
                {
                    throw new ArgumentException(string.Format("Error setting ambient temp, value is greater than {0}!", maxValue));
                }
                this._settings._wAT = (Int16)(value * 10.0F);
            }
        }

        /// <summary>
        /// Error code of the actual dew point distance
        /// </summary>
        public T835MeasValueError PyroDeltaTdError
        {
            get
            {
                return GetError(this._settings._wdeltaTd);
            }
            set
            {
                this._settings._wdeltaTd = (Int16)value;
            }
        }

        /// <summary>
        /// dew point distance
        /// </summary>
        public float PyroDeltaTd
        {
            get
            {
                return this._settings._wdeltaTd / 10.0F;
            }
            set
            {
                Int16 maxValue = 3276;
                if (value > maxValue)
                {
                    throw new ArgumentException(string.Format("Error setting dew point distance, value is greater than {0}!", maxValue));
                }
                this._settings._wdeltaTd = (Int16)(value * 10.0F);
            }
        }

        /// <summary>
        /// maximal measured dew point distance
        /// </summary>
        public float PyroDeltaTdMax
        {
            get
            {
                return this._settings._wdeltaTd_Max / 10.0F;
            }
            set
            {
                Int16 maxValue = 3276;
                if (value > maxValue)
                {
                    throw new ArgumentException(string.Format("Error setting dew point distance max, value is greater than {0}!", maxValue));
                }
                this._settings._wdeltaTd_Max = (Int16)(value * 10.0F);
            }
        }

        /// <summary>
        /// Minimal measured dew point distance
        /// </summary>
        public float PyroDeltaTdMin
        {
            get
            {
                return this._settings._wdeltaTd_Min / 10.0F;
            }
            set
            {
                Int16 maxValue = 3276;
                if (value > maxValue)
                {
                    throw new ArgumentException(string.Format("Error setting dew point distance min, value is greater than {0}!", maxValue));
                }
                this._settings._wdeltaTd_Min = (Int16)(value * 10.0F);
            }
        }

        /// <summary>
        /// Error code of the actual surface humidity
        /// </summary>
        public T835MeasValueError PyroRhsiError
        {
            get
            {
                // Shares _wrHSI with PyroRhsi, not with PyroRh.
                return GetError(this._settings._wrHSI);
            }
            set
            {
                this._settings._wrHSI = (Int16)value;
            }
        }

        /// <summary>
        /// surface humidity
        /// </summary>
        public float PyroRhsi
        {
            get
            {
                return this._settings._wrHSI / 10.0F;
            }
            set
            {
                Int16 maxValue = 3276;
                if (value > maxValue)
                {
                    throw new ArgumentException(string.Format("Error setting surface humidity, value is greater than {0}!", maxValue));
                }
                this._settings._wrHSI = (Int16)(value * 10.0F);
            }
        }

        /// <summary>
        /// maximal measured surface humidity
        /// </summary>
        public float PyroRhMax
        {
            get
            {
                // PyroRhMax and PyroRhMin hold the extremes of the _wrHSI reading exposed by
                // PyroRhsi, not of the _wrH field read by PyroRh.
                return this._settings._wrHSI_Max / 10.0F;
            }
            set
            {
                Int16 maxValue = 3276;
                if (value > maxValue)
                {
                    throw new ArgumentException(string.Format("Error setting surface humidity max, value is greater than {0}!", maxValue));
                }
                this._settings._wrHSI_Max = (Int16)(value * 10.0F);
            }
        }

        /// <summary>
        /// Minimal measured surface humidity
        /// </summary>
        public float PyroRhMin
        {
            get
            {
                return this._settings._wrHSI_Min / 10.0F;
            }
            set
            {
                Int16 maxValue = 3276;
                if (value > maxValue)
                {
                    throw new ArgumentException(string.Format("Error setting surface humidity min, value is greater than {0}!", maxValue));
                }
                this._settings._wrHSI_Min = (Int16)(value * 10.0F);
            }
        }
    }
}
