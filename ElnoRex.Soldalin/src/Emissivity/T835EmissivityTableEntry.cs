/*
 * Holds one emissivity table entry as a marshaled T835EmissivityStruct plus a managed name string.
 * Setting Name truncates it and picks the device language from its characters, and Emissivity is
 * kept in the struct as a byte of hundredths. ReadFromDevice fills the struct from the driver and
 * then decodes the name bytes. WriteToDevice first encodes Name, and for Japanese, Korean or
 * Chinese a rendered graphic, into the struct and then sends it, so a changed Name only reaches
 * the device on write.
 */
using System;
using System.Runtime.InteropServices;
using T835UsbSer;

namespace ElnoRex.Soldalin.Emissivity
{
    public class T835EmissivityTableEntry : ISoldalinEmissivity
    {
        private T835EmissivityStruct _settings;
        private string _name;

        internal T835EmissivityStruct Settings
        {
            get { return _settings; }
            set { _settings = value; }
        }

        internal T835EmissivityTableEntry(T835EmissivityStruct emiss)
        {
            Settings = emiss;
        }

        public T835EmissivityTableEntry()
        {
            InitializeStruct();
        }

        /// <summary>
        /// Sets the defaults for a new entry: the first 39 of the 40 name bytes become zero, the
        /// matrix gets three fixed leading bytes, and bytes 3 to 218 become 0xFF. The last byte of
        /// each buffer keeps the zero the new struct starts with.
        /// </summary>
        private unsafe void InitializeStruct()
        {
            _settings = new T835EmissivityStruct();

            fixed (byte* p = _settings.byLocationCode)
            {
                for (int i = 0; i < T835EmissivityDefinitions.CodeLength - 1; ++i)
                    *(p + i) = 0x00;
            }

            fixed (byte* p = _settings.byLocationMatrix)
            {
                byte* ptr = p;

                *ptr++ = 0x78;
                *ptr++ = 0x0c;
                *ptr++ = 0x00;

                for (int i = 3; i < T835EmissivityDefinitions.MatrixLength - 1; ++i)
                    *(p + i) = 0xFF;
            }
        }

        public T835DeviceLanguage Language
        {
            get
            {
                return (T835DeviceLanguage)_settings.byLanguage;
            }
            set
            {
                if (_settings.byLanguage == (byte)value)
                    return;

                _settings.byLanguage = (byte)value;
            }
        }

        /// <summary>
        /// Decodes byLocationCode into Name using the stored language. Copying stops at the first
        /// pair of consecutive zero bytes, and every byte from there on is zeroed, while a single
        /// zero is kept. For example, 'A',0,'B',0,0 keeps 'A',0,'B' and clears the rest. At the
        /// last index next points at current, so one zero there ends the string.
        /// </summary>
        private unsafe void ReadName()
        {
            byte[] arr = new byte[T835EmissivityDefinitions.CodeLength];
            bool bFoundEndOfString = false;

            fixed (byte* p = _settings.byLocationCode)
            {
                for (int i = 0; i < T835EmissivityDefinitions.CodeLength; ++i)
                {
                    byte* current = (p + i);
                    byte* next = (p + i);
                    if (i < (T835EmissivityDefinitions.CodeLength - 1))
                        next = (p + i + 1);

                    if ((*current == 0) && (*next == 0))
                        bFoundEndOfString = true;

                    if (bFoundEndOfString)
                        arr[i] = 0;
                    else
                        arr[i] = *current;
                }
            }

            Name = T835TextConverter.ConvertByteToString(arr, (T835DeviceLanguage)_settings.byLanguage);
        }

        /// <summary>
        /// Encodes Name into byLocationCode, padding with zeros up to 39 bytes and dropping any
        /// bytes beyond that. A graphic of width 100 and height 12 is rendered into the matrix and
        /// padded with 0xFF only for JAPAN, KOREAN or CHINESE; for other languages the matrix stays
        /// unchanged.
        /// </summary>
        private unsafe void WriteName()
        {
            byte[] arr = T835TextConverter.ConvertStringToByte(Name, Language);
            byte[] graphic = null;
            if (Language == T835DeviceLanguage.JAPAN
                || Language == T835DeviceLanguage.KOREAN
                || Language == T835DeviceLanguage.CHINESE)
            {
                graphic = T835TextConverter.ConvertStringToDeviceGraphic(Name,
                    Language, T835EmissivityDefinitions.GraphicWidth,
                    T835EmissivityDefinitions.GraphicHeight);
            }

            fixed (byte* p = _settings.byLocationCode)
            {
                for (int i = 0; i < T835EmissivityDefinitions.CodeLength - 1; ++i)
                {
                    byte* current = (p + i);
                    if (i < arr.Length)
                        *current = arr[i];
                    else
                        *current = 0;
                }
            }

            if (graphic != null)
            {
                fixed (byte* p = _settings.byLocationMatrix)
                {
                    for (int i = 0; i < T835EmissivityDefinitions.MatrixLength - 1; ++i)
                    {
                        byte* current = (p + i);
                        if (i < graphic.Length)
                            *current = graphic[i];
                        else
                            *current = 0xFF;
                    }
                }
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            // Truncates to GetEmissivityMaxLength, which is 19, or 9 with East Asian characters.
            // Only when the result differs from the current name is Language reset to ENGLISH and
            // the scripts checked. A null value throws at value.Length.
            set
            {
                int nMaxLength = TextHandler.GetEmissivityMaxLength(value);

                if (value.Length > nMaxLength)
                    value = value.Substring(0, nMaxLength);

                if (_name != value)
                {
                    string obberaSupportedText = TextHandler.ConvertUTF32ToWin1252(value);
                    Language = T835DeviceLanguage.ENGLISH;
                    // The Win-1252 round trip differs only if some character has no mapping there,
                    // and scripts are then tested in this order. A name with kana and ideographs
                    // gets JAPAN, one with only ideographs gets CHINESE, and unmatched characters
                    // keep ENGLISH.
                    if (value != obberaSupportedText)
                    {
                        if (TextHandler.HasRussianChars(value) == true)
                            Language = T835DeviceLanguage.RUSSIAN;
                        else if (TextHandler.HasJapaneseChars(value) == true)
                            Language = T835DeviceLanguage.JAPAN;
                        else if (TextHandler.HasKoreanChars(value) == true)
                            Language = T835DeviceLanguage.KOREAN;
                        else if (TextHandler.HasChineseChars(value) == true)
                            Language = T835DeviceLanguage.CHINESE;
                        else if (TextHandler.HasTurkishChars(value) == true)
                            Language = T835DeviceLanguage.TURKISH;
                    }

                    _name = value;
                }
            }
        }

        public float Emissivity
        {
            get
            {
                return (_settings.byEmissValue / 100.0f);
            }
            // Stored as hundredths in one byte, so 0.95 becomes 95 and reads back as 0.95f.
            // Convert.ToByte rounds to the nearest integer and throws OverflowException outside 0
            // to 255, for example for 2.6 or -0.1.
            set
            {
                byte val = Convert.ToByte(100.0 * value);
                if (val != _settings.byEmissValue)
                    _settings.byEmissValue = val;
            }
        }

        /// <summary>
        /// Fills a buffer sized to the marshaled struct from the driver. Only on success is the
        /// struct replaced and Name decoded; the replacement goes through a boxed copy because the
        /// converter takes ref object. On failure both keep their old values.
        /// </summary>
        public bool ReadFromDevice(int index, int totalCount, T835Driver device)
        {
            byte[] arr = new byte[Marshal.SizeOf(Settings)];
            int result = device.T835ReadEmissTable(index, totalCount, arr);
            if (T835CommunicationError.SUCCEEDED(result))
            {
                object o = Settings;
                ByteArrayToStructConverter.ByteArrayToStructure(arr, ref o);
                Settings = (T835EmissivityStruct)o;

                ReadName();
            }
            return T835CommunicationError.SUCCEEDED(result);
        }

        public bool WriteToDevice(int index, int totalCount, T835Driver device)
        {
            // WriteName must run first so that the bytes sent hold the current Name and Language.
            WriteName();

            byte[] arr = ByteArrayToStructConverter.StructureToByteArray(Settings);
            int result = device.T835WriteEmissTable(index, totalCount, arr);

            return HRESULT.SUCCEEDED(result);
        }
    }
}
