/*
 * Models one measuring location stored on the T835: a marshalled record holding a fixed-size
 * encoded name, a language byte and a small bitmap, plus the list of protocols logged at that
 * location. ReadFromDevice loads the record, decodes the name and then reads each protocol by its
 * position. WriteToDevice encodes the name back into the record, rendering a bitmap for Japanese,
 * Korean and Chinese names, and either creates a new location or overwrites the one at the given
 * index. HasChanged, raised by the Name and Language setters, lets WriteToDevice skip the device
 * when nothing was edited.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using T835UsbSer;
using ElnoRex.Soldalin;

namespace ElnoRex.Soldalin
{
    public class T835MeasPointDefinitions
    {
        /// <summary>
        /// Byte sizes of the name and bitmap fields in the location record, and the pixel size of
        /// the rendered name graphic.
        /// </summary>
        public const int LocationCodeLength = 40;
        public const int LocationMatrixLength = 220;
        public const int LocationGraphicWidth = 100;
        public const int LocationGraphicHeight = 12;
    }

    public class T835MeasPoint
    {
        private T835MeasPointStruct _settings;
        internal T835MeasPointStruct Settings
        {
            get { return _settings; }
            set { _settings = value; }
        }

        private string _name;
        /// <summary>
        /// Raised by the Name and Language setters and cleared by the constructors and by a
        /// complete read; edits made through Settings don't raise it.
        /// </summary>
        public bool HasChanged { get; private set; }

        /// <summary>
        /// Leaves Name and Protocols unassigned; FindProtocol expects Protocols to be set before it
        /// is called.
        /// </summary>
        internal T835MeasPoint(T835MeasPointStruct internalstruct)
        {
            _settings = internalstruct;
            this.HasChanged = false;
        }

        public T835MeasPoint()
        {
            this.Protocols = new List<T835MeasProtocol>();
            InitializeStruct();
            this.HasChanged = false;
        }

        /// <summary>
        /// Gives a new location an empty name and a blank bitmap: the first 39 name bytes are
        /// zeroed, the bitmap starts with the header bytes 120, 12 and 0, and bytes 3 to 218 are
        /// set to 0xFF.
        /// </summary>
        private void InitializeStruct()
        {
            this._settings = new T835MeasPointStruct();
            // Name
            unsafe
            {
                fixed (byte* p = this._settings.byLocationCode)
                {
                    for (int i = 0; i < (T835MeasPointDefinitions.LocationCodeLength - 1); i++)
                    {
                        byte* pLocationName = p + i;
                        *pLocationName = 0x00;
                    }
                }
                // Matrix
                fixed (byte* p = this._settings.byLocationMatrix)
                {
                    byte* pLocationMatrix = p;
                    *(pLocationMatrix++) = 120;
                    *(pLocationMatrix++) = T835MeasPointDefinitions.LocationGraphicHeight; // LocationGraphicHeight
                    *pLocationMatrix = 0x00; // 3rd Parameter
                    for (int i = 3; i < (T835MeasPointDefinitions.LocationMatrixLength - 1); ++i)
                    {
                        pLocationMatrix = p + i;
                        *pLocationMatrix = 0xFF; // set all pixels to white/background
                    }
                }

            }
        }

        public T835DeviceLanguage Language
        {
            get
            {
                T835DeviceLanguage _deviceLanguage = (T835DeviceLanguage)_settings.byLanguage;
                return _deviceLanguage;
            }
            set
            {
                // Only a real change marks the point as edited; the name isn't re-encoded for the
                // new language until WriteToDevice.
                if (_settings.byLanguage != (Byte)value)
                {
                    _settings.byLanguage = (Byte)value;
                    this.HasChanged = true;
                }
            }
        }

        public Boolean ReadFromDevice(Int32 index, T835Driver device)
        {
            Byte[] _buffer = new Byte[Marshal.SizeOf(this.Settings)];
            int _dllresult = device.T835ReadLocation(index, _buffer);

            if (T835CommunicationError.SUCCEEDED(_dllresult))
            {
                object o = this.Settings;
                ByteArrayToStructConverter.ByteArrayToStructure(_buffer, ref o);
                this.Settings = (T835MeasPointStruct)o;
                // Decoding goes through the Name setter, which raises HasChanged and throws if the
                // decoded text is longer than 20 characters.
                ReadName();
                Protocols = new List<T835MeasProtocol>();
                Int32 _iCount = 0;
                // A protocol number of -1 asks for the count of protocols logged at this location;
                // if that call fails the point keeps an empty protocol list.
                _dllresult = device.T835GetLogInfo(index, -1, ref _iCount);
                if (!T835CommunicationError.SUCCEEDED(_dllresult))
                {
                    return false;
                }
                for (Int32 _iLoop = 0; _iLoop < _iCount; _iLoop++)
                {
                    T835MeasProtocol _protocol = new T835MeasProtocol();
                    // Stops at the first protocol that can't be read, leaving Protocols holding
                    // those read so far and HasChanged still raised by ReadName.
                    if (!_protocol.ReadFromDevice(index, _iLoop, device))
                    {
                        return false;
                    }
                    Protocols.Add(_protocol);
                }
                // Cleared last because ReadName raised it, so a freshly read point counts as
                // unchanged.
                this.HasChanged = false;
                return true;
            }
            return false;
        }

        public Boolean WriteToDevice(int index, T835Driver device, bool isNew)
        {
            // Unedited points report success without contacting the device, so a new point is only
            // created once its name or language has been set.
            if (this.HasChanged == false)
            {
                return true; // nothing to do
            }

            // Re-encodes Name and Language into the record so the buffer below carries the current
            // text.
            this.WriteName();

            Byte[] _buffer = ByteArrayToStructConverter.StructureToByteArray(this.Settings);
            Int32 _writeresult = 0;
            if (isNew)
            {
                _writeresult = device.T835CreateLocation(_buffer);
            }
            else
            {
                // Convert.ToByte throws OverflowException for an index below 0 or above 255.
                _writeresult = device.T835ChangeLocation(Convert.ToByte(index), _buffer);
            }
            return T835CommunicationError.SUCCEEDED(_writeresult);
        }

        public Boolean Delete(T835Driver device, Int32 index)
        {
            Int32 _deleteresult = device.T835DeleteLocation(index);
            return T835CommunicationError.SUCCEEDED(_deleteresult);
        }

        private void ReadName()
        {
            // Copies the stored name up to the first position where this byte and the next are
            // both zero and zeroes everything after it; a single zero inside the name is kept, so
            // A,0,B,0,0,C becomes A,0,B,0,0,0.
            Byte[] _byteName = new Byte[T835MeasPointDefinitions.LocationCodeLength];
            Boolean _isTerminated = false;
            unsafe
            {
                fixed (byte* p = this._settings.byLocationCode)
                {
                    for (int i = 0; i < T835MeasPointDefinitions.LocationCodeLength; ++i)
                    {
                        byte* pName = p + i;
                        byte* pName2 = p + i;
                        // At the last index the pair check compares the byte with itself, so a
                        // single zero there also ends the name.
                        if (i < T835MeasPointDefinitions.LocationCodeLength - 1)
                        {
                            pName2 = (p + i + 1);
                        }

                        if (*pName == 0x00 && *pName2 == 0x00)
                        {
                            _isTerminated = true;
                        }
                        if (_isTerminated)
                        {
                            _byteName[i] = 0x00;
                        }
                        else
                        {
                            _byteName[i] = *pName;
                        }
                    }
                }
            }
            this.Name = T835TextConverter.ConvertByteToString(_byteName, (T835DeviceLanguage)this._settings.byLanguage);
        }

        private void WriteName()
        {
            // Text is encoded for the point's current language; only the first 39 encoded bytes
            // are stored, and shorter names are padded with zeros.
            Byte[] _byteName = T835TextConverter.ConvertStringToByte(this.Name, this.Language);
            Byte[] _byteGraphic = null;
            // For these three languages a 100 × 12 graphic of the name is also rendered into the
            // bitmap field; for any other language the existing bitmap stays as it was.
            if (T835DeviceLanguage.JAPAN == this.Language ||
                T835DeviceLanguage.KOREAN == this.Language ||
                T835DeviceLanguage.CHINESE == this.Language)
            {
                // we create a graphic
                _byteGraphic = T835TextConverter.ConvertStringToDeviceGraphic(this.Name,
                            this.Language,
                            T835MeasPointDefinitions.LocationGraphicWidth,
                            T835MeasPointDefinitions.LocationGraphicHeight);
            }

            unsafe
            {
                fixed (byte* p = this._settings.byLocationCode)
                {
                    for (int i = 0; i < (T835MeasPointDefinitions.LocationCodeLength - 1); ++i)
                    {
                        byte* pName = p + i;
                        if (i < _byteName.Length)
                        {
                            *pName = _byteName[i];
                        }
                        else
                        {
                            *pName = 0x00;
                        }
                    }
                }

                if (_byteGraphic != null)
                {
                    //copy the bitmap in a 220 byte LocationMatrix
                    fixed (byte* p = this._settings.byLocationMatrix)
                    {
                        // Copies up to 219 bytes of the graphic and fills the rest with 0xFF, the
                        // same background value InitializeStruct uses.
                        for (int i = 0; i < (T835MeasPointDefinitions.LocationMatrixLength - 1); i++)
                        {
                            byte* pBitmap = p + i;

                            if (i < _byteGraphic.Length)
                            {
                                *pBitmap = _byteGraphic[i];
                            }
                            else
                            {
                                *pBitmap = 0xFF;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The measuring point name to be used. This is the name of the standard name and the first point mp.  
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // A null value throws NullReferenceException here, and the 20 limit counts
                // characters, not encoded bytes.
                if (value.Length > 20)
                {
                    throw new ArgumentOutOfRangeException("T835MeasPoint.Name", "Max length is 20!");
                }

                if (this._name != value)
                {
                    this._name = value;
                    this.HasChanged = true;
                }
            }
        }

        public string Guid { set; get; }

        /// <summary>
        /// List of protocol classes
        /// All other meas info into the protocol class.
        /// </summary>
        public List<T835MeasProtocol> Protocols { set; get; }

        /// <summary>
        /// Finds a protocol and gives back the protocol class
        /// </summary>
        /// <param name="id">ID of the protocol</param>
        /// <returns>T835MeasProtocol</returns>
        public T835MeasProtocol FindProtocol(String id)
        {
            T835MeasProtocol _subItem = null;
            // Linear search by ID that returns the first match, or null if none matches.
            foreach (T835MeasProtocol protocol in this.Protocols)
            {
				if (protocol.ID == id)
                {
                    _subItem = protocol;
                    break;  // The protocol has been found
                }
            }
            return _subItem;
        }
    }
}
