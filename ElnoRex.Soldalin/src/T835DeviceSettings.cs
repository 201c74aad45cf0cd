/*
 * Wraps the T835 configuration record: ReadFromDevice loads it from the driver into a marshalled
 * structure, the properties edit it, and WriteToDevice sends it back. Most properties are views
 * over one packed 16-bit word, _bByteArray, whose bits 0–7 hold on/off flags, bits 8–11 the
 * language, bits 12–14 the backlight level and bit 15 a reserved flag. The alarm limits sit in
 * separate 16-bit fields as whole tenths. Edits change only the in-memory copy, so they reach the
 * device only through WriteToDevice, and a later ReadFromDevice replaces them with the device's
 * values.
 */
using System;
using System.Runtime.InteropServices;
using T835UsbSer;

namespace ElnoRex.Soldalin
{
    public class T835DeviceSettings : DeviceBaseStructure
    {
        #region Private Fields

        /// <summary>
        /// The single copy of the device record; every property reads and writes this field
        /// directly, and ReadFromDevice replaces it.
        /// </summary>
        private T835DeviceSettingsStruct _settings;

        #endregion

        #region Internal Properties

        internal T835DeviceSettingsStruct Settings
        {
            get { return this._settings; }
            set { this._settings = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Internal constructor. Use this constructor only within this assembly
        /// </summary>
        /// <param name="settings">T835 device settings</param>
        internal T835DeviceSettings(T835DeviceSettingsStruct settings)
        {
            this.Settings = settings;
        }

        /// <summary>
        /// Create a new instance of T835DeviceSettings
        /// </summary>
        public T835DeviceSettings()
        {
            this.Settings = new T835DeviceSettingsStruct();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Implementation of the read operation
        /// </summary>
        /// <param name="device">Reference to the busdriver</param>
        /// <returns>True, if the configuration will be read with success</returns>
        public override Boolean ReadFromDevice(T835Driver device)
        {
            // The buffer is sized from the marshalled size of the current record, so the driver
            // must return exactly that layout.
            Byte[] _buffer = new Byte[Marshal.SizeOf(this.Settings)];
            int _dllresult = device.T835ReadConfig(_buffer);

            if (T835CommunicationError.SUCCEEDED(_dllresult))
            {
                // The converter fills a boxed copy by reference, so the result is unboxed and
                // stored back; on a failed read Settings keeps its old contents.
                object o = this.Settings;
                ByteArrayToStructConverter.ByteArrayToStructure(_buffer, ref o);
                this.Settings = (T835DeviceSettingsStruct)o;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Implementation of the write operation
        /// </summary>
        /// <param name="device">Reference to the busdriver</param>
        /// <returns>True, if the configuration will be written with success</returns>
        public override Boolean WriteToDevice(T835Driver device)
        {
            // Sends the whole record, including any fields not exposed as properties.
            Byte[] _buffer = ByteArrayToStructConverter.StructureToByteArray(this.Settings);
            int _dllresult = device.T835WriteConfig(_buffer);

            if (T835CommunicationError.SUCCEEDED(_dllresult))
            {
                return true;
            }
            return false;
        }
        #endregion

        #region Public Properties

        public Boolean IsContinuousMode
        {
            get
            {
                // Bit 0 (mask 0x0001); the setter sets or clears only this bit and leaves the rest
                // of the word as it was, as do all the flag setters below.
                return (this._settings._bByteArray & 0x0001) != 0 ? true : false;
            }
            set
            {
                if (value)
                {
                    this._settings._bByteArray = (Int16)(this._settings._bByteArray | 0x0001);
                }
                else
                {
                    this._settings._bByteArray = (Int16)(this._settings._bByteArray & ~0x0001);
                }
            }
        }

        public Boolean IsTemperatureUnitISO
        {
            get
            {
                // Bit 1 also decides the units chosen when live channels are built: set means
                // Celsius (and relative humidity on H1), cleared means Fahrenheit.
                return (this._settings._bByteArray & 0x0002) != 0 ? true : false;
            }
            set
            {
                if (value)
                {
                    this._settings._bByteArray = (Int16)(this._settings._bByteArray | 0x0002);
                }
                else
                {
                    this._settings._bByteArray = (Int16)(this._settings._bByteArray & ~0x0002);
                }
            }
        }

        public Boolean IsLaserOn
        {
            get
            {
                return (this._settings._bByteArray & 0x0004) != 0 ? true : false;
            }
            set
            {
                if (value)
                {
                    this._settings._bByteArray = (Int16)(this._settings._bByteArray | 0x0004);
                }
                else
                {
                    this._settings._bByteArray = (Int16)(this._settings._bByteArray & ~0x0004);
                }
            }
        }

        public Boolean IsAlarmBeeperOn
        {
            get
            {
                return (this._settings._bByteArray & 0x0008) != 0 ? true : false;
            }
            set
            {
                if (value)
                {
                    this._settings._bByteArray = (Int16)(this._settings._bByteArray | 0x0008);
                }
                else
                {
                    this._settings._bByteArray = (Int16)(this._settings._bByteArray & ~0x0008);
                }
            }
        }

        public Boolean IsIrAlarmOn
        {
            get
            {
                return (this._settings._bByteArray & 0x0010) != 0 ? true : false;
            }
            set
            {
                if (value)
                {
                    this._settings._bByteArray = (Int16)(this._settings._bByteArray | 0x0010);
                }
                else
                {
                    this._settings._bByteArray = (Int16)(this._settings._bByteArray & ~0x0010);
                }
            }
        }

        public Boolean IsTcAlarmOn
        {
            get
            {
                return (this._settings._bByteArray & 0x0020) != 0 ? true : false;
            }
            set
            {
                if (value)
                {
                    this._settings._bByteArray = (Int16)(this._settings._bByteArray | 0x0020);
                }
                else
                {
                    this._settings._bByteArray = (Int16)(this._settings._bByteArray & ~0x0020);
                }
            }
        }

        public Boolean IsDDAlarmOn
        {
            get
            {
                return (this._settings._bByteArray & 0x0040) != 0 ? true : false;
            }
            set
            {
                if (value)
                {
                    this._settings._bByteArray = (Int16)(this._settings._bByteArray | 0x0040);
                }
                else
                {
                    this._settings._bByteArray = (Int16)(this._settings._bByteArray & ~0x0040);
                }
            }
        }

        public Boolean IsSMAlarmOn
        {
            get
            {
                return (this._settings._bByteArray & 0x0080) != 0 ? true : false;
            }
            set
            {
                if (value)
                {
                    this._settings._bByteArray = (Int16)(this._settings._bByteArray | 0x0080);
                }
                else
                {
                    this._settings._bByteArray = (Int16)(this._settings._bByteArray & ~0x0080);
                }
            }
        }

        public T835DeviceLanguage Language
        {
            get
            {
                // Bits 8–11 shifted down; for example a word of 0x0302 gives language 3 with the
                // ISO bit set.
                Int32 _saveIndex = (this._settings._bByteArray & 0x0F00) >> 8;
                return (T835DeviceLanguage)_saveIndex;
            }
            set
            {
                // The enum value is shifted into bits 8–11, so it must lie between 0 and 15 to
                // stay inside its field; the old language bits are cleared before the new ones are
                // OR-ed in.
                Int32 _addLang = (Int16)value << 8;
                //clear and set
                this._settings._bByteArray = (Int16)(this._settings._bByteArray & ~0x0F00);
                this._settings._bByteArray = (Int16)(this._settings._bByteArray | _addLang);
            }
        }

        public Single Backlight
        {
            get
            {
                // The raw level in bits 12–14 (0 to 7) is divided by 5, so raw 5 reads as 1.0 and
                // raw 3 as 0.6.
                Int32 _saveIndex = (this._settings._bByteArray & 0x7000) >> 12;
                return Convert.ToSingle(_saveIndex) / 5.0F;
            }
            set
            {
                // Reverse of the getter: 0.6 × 5 = 3, rounded to nearest by Convert.ToInt16, then
                // shifted to 0x3000; the level must stay within 0–7 to fit the three bits.
                Int32 _addBacklight = Convert.ToInt16(value * 5) << 12;
                this._settings._bByteArray = (Int16)(this._settings._bByteArray & ~0x7000);
                this._settings._bByteArray = (Int16)(this._settings._bByteArray | _addBacklight);
            }
        }

        public Single IrAlarmLow
        {
            // Limits are kept in tenths: a raw 255 reads as 25.5, and the other five limits below
            // use the same scale.
            get { return (Single)(this._settings._wAlarmIR_L / 10.0); }
            // 25.5 × 10 = 255; Convert.ToInt16 rounds to the nearest integer and throws
            // OverflowException when the result leaves the Int16 range, that is beyond about
            // ±3276.7.
            set { this._settings._wAlarmIR_L = Convert.ToInt16(value * 10.0F); }
        }

        public Single IrAlarmHigh
        {
            get { return (Single)(this._settings._wAlarmIR_H / 10.0); }
            set { this._settings._wAlarmIR_H = Convert.ToInt16(value * 10.0); }
        }

        public Single TcAlarmLow
        {
            get { return (Single)(this._settings._wAlarmTC_L / 10.0); }
            set { this._settings._wAlarmTC_L = Convert.ToInt16(value * 10.0F); }
        }

        public Single TcAlarmHigh
        {
            get { return (Single)(this._settings._wAlarmTC_H / 10.0); }
            set { this._settings._wAlarmTC_H = Convert.ToInt16(value * 10.0F); }
        }

        public Single DdHumAlarm
        {
            get { return (Single)(this._settings._wAlarmHum_DD / 10.0); }
            set { this._settings._wAlarmHum_DD = Convert.ToInt16(value * 10.0); }
        }

        public Single SmHumAlarm
        {
            get { return (Single)(this._settings.wAlarmHum_SM / 10.0); }
            set { this._settings.wAlarmHum_SM = Convert.ToInt16(value * 10.0); }
        }

        // this is a reserved flag only
        // it does exist for compatibility
        // even if it makes no sense to set this flag
        public Boolean ReservedFlag
        {
            get
            {
                // Bit 15 is the sign bit of the Int16 word, so the word is negative whenever this
                // flag is set; since the setter ignores its value, the bit changes only through
                // ReadFromDevice or Settings.
                return (this._settings._bByteArray & 0x8000) != 0 ? true : false;
            }
            set { }
        }

        #endregion
    }
}
