/*
 * Talks to a measuring instrument over a USB serial link and exposes its settings, stored
 * measurements and live readings through the capability interfaces listed on the class. Connect
 * finds the device by serial number, opens it, checks its identity reply and switches it into
 * slave mode. Every later request goes through RPC, which frames a procedure ID and its parameters
 * and exchanges them through _obberaProtokoll. Settings kept in the instrument's EEPROM are read
 * and written through ReadEepID and WriteEepID, usually by reading a whole block, patching a few
 * bytes and writing the block back. Stored protocols live in a directory tree under "meas/" that
 * GetAllMeasurments walks and ReadProtocol downloads in blocks. Live-value methods depend on the
 * UI mode cached at connect time in _actualUIMode, and most public members check _isConnected and
 * serialize on the static lockObj.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Resources;

using Common.Logging;

using Obbera.Base;
using Obbera.Base.Communication;
using ElnoRex;
using ElnoRex.Interfaces;
using Obbera.BusinessObjects.Instrument.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.Library.Measurement;
using PressureMode = ElnoRex.Interfaces.PressureMode;

namespace ElnoRex.Alneza
{
    /// <summary>
    /// Each capability property or method becomes one or more device round trips; nothing read from
    /// the instrument is cached except the UI mode, the pressure status byte and the online
    /// reference pressure.
    /// </summary>
    public class Alneza : Device, IEfficiencyCalc, IBasicInfos, IRefrigerants, IPressureMode,
        ILanguage, IMeasureMode, IPrinterTexts, IProbeType, IOnline, IUnits
    {
        /// <summary>
        /// Byte size of one channel record in the GET_VIEWCHANVALS reply. The reply starts with a
        /// one-byte record count, so record i begins at 1 + 26 * i; inside it the connector is at
        /// +0, the channel ID at +1 (4 bytes), the value at +5 (4 bytes), the unit at +9 (2 bytes),
        /// the precision at +11 and the string ID at +24 and +25.
        /// </summary>
        private const int SizeViewVal = 26;
        /// <summary>
        /// Number of print text lines. GetPrintText and SetPrintText reject any index outside 0 to
        /// 3, and the EEPROM block they use holds exactly four 62-byte slots.
        /// </summary>
        private const int MaxPrintTextNumber = 4;
        /// <summary>
        /// Set by StartOnline and cleared by StopOnline and Connect; IsOnlineReady only reports it
        /// and never asks the device.
        /// </summary>
        private bool _isOnlineReady = false;
        /// <summary>
        /// Reference pressure for DensityCheck online mode. StartOnline sets it to NaN, and
        /// GetOnlineValues latches the first PressureDifference reading into it and reports it in
        /// list slot 0 from then on.
        /// </summary>
        private float _p0;
        /// <summary>
        /// Static, so every Alneza instance in the process shares this one lock. Monitor locks are
        /// re-entrant, which is why a property holding it can call ReadEepID, WriteEepID or
        /// SerialNumber, which lock it again.
        /// </summary>
        protected static object lockObj = new object();
        #region private members

        /// <summary>
        /// Stops Dispose from running its body twice.
        /// </summary>
        private bool _disposed = false;

        /// <summary>
        /// Created in Connect and disposed in Disconnect; while open it is also the Transactor of
        /// _obberaProtokoll.
        /// </summary>
        private FTDIUSB _ftdiUsb = null;               // obbera 570 FTDI Instanz, alle Kommunikationsfunktionalität wird dahin delegiert
        /// <summary>
        /// Set to true only at the very end of Connect, after the identity check and SetSlaveMode
        /// have both succeeded, and cleared by Disconnect.
        /// </summary>
        protected bool _isConnected = false;           // wurde ein passendes Gerät gefunden
        /// <summary>
        /// Passed to the device enumeration in Connect; it is not read anywhere else here.
        /// </summary>
        private uint _baudrate = 57600;                // Baudrate    
        /// <summary>
        /// Stamped with the current time by RPC after each exchange.
        /// </summary>
        private DateTime _timeLastCommand;
        /// <summary>
        /// Built once in the constructor without a transport; Connect attaches the transport. RPC
        /// returns null when this field is null.
        /// </summary>
        protected ObberaProtokoll _obberaProtokoll = null;

        /// <summary>
        /// Busy flag for RPC: 0 means free, 1 means an exchange is running. It is switched only
        /// with Interlocked calls.
        /// </summary>
        private int _iInCommand = 0;

        // obbera 570 Serial Nummer
        private string _serialNumber;

        /// <summary>
        /// Read from the device in SetSlaveMode(true) and reset to PressureTemperature at the start
        /// of Connect. It decides channel mapping in the online methods, OnlineType, IsReadOnlyMode
        /// and the density-check handling in StartOnline and StopOnline.
        /// </summary>
        private UIMode _actualUIMode;
        /// <summary>
        /// Last pressure status byte seen by InstrumentErrorState; a reading that differs from it
        /// makes InstrumentErrorState re-run SetSlaveMode(true).
        /// </summary>
        private byte _lastPressMode;

        /// <summary>
        /// EEPROM IDs of the refrigerant slots in table order, so index i is slot i + 1. The
        /// Refrigerants getter turns the stored NoOfRefrigerants ID back into a count by finding
        /// its index here. The setter writes the ID of the last used slot, so the count must not
        /// exceed the 51 entries; both sides cap it at 42.
        /// </summary>
        protected EEPID570[] _refrigerantsIDs570 = new EEPID570[]
        {
           EEPID570.Refrigerant1,
           EEPID570.Refrigerant2,
           EEPID570.Refrigerant3,
           EEPID570.Refrigerant4,
           EEPID570.Refrigerant5,
           EEPID570.Refrigerant6,
           EEPID570.Refrigerant7,
           EEPID570.Refrigerant8,
           EEPID570.Refrigerant9,
           EEPID570.Refrigerant10,
           EEPID570.Refrigerant11,
           EEPID570.Refrigerant12,
           EEPID570.Refrigerant13,
           EEPID570.Refrigerant14,
           EEPID570.Refrigerant15,
           EEPID570.Refrigerant16,
           EEPID570.Refrigerant17,
           EEPID570.Refrigerant18,
           EEPID570.Refrigerant19,
           EEPID570.Refrigerant20,
           EEPID570.Refrigerant21,
           EEPID570.Refrigerant22,
           EEPID570.Refrigerant23,
           EEPID570.Refrigerant24,
           EEPID570.Refrigerant25,
           EEPID570.Refrigerant26,
           EEPID570.Refrigerant27,
           EEPID570.Refrigerant28,
           EEPID570.Refrigerant29,
           EEPID570.Refrigerant30,
           EEPID570.Refrigerant31,
           EEPID570.Refrigerant32,
           EEPID570.Refrigerant33,
           EEPID570.Refrigerant34,
           EEPID570.Refrigerant35,
           EEPID570.Refrigerant36,
           EEPID570.Refrigerant37,
           EEPID570.Refrigerant38,
           EEPID570.Refrigerant39,
           EEPID570.Refrigerant40,
           EEPID570.Refrigerant41,
           EEPID570.Refrigerant42,
           EEPID570.Refrigerant43,
           EEPID570.Refrigerant44,
           EEPID570.Refrigerant45,
           EEPID570.Refrigerant46,
           EEPID570.Refrigerant47,
           EEPID570.Refrigerant48,
           EEPID570.Refrigerant49,
           EEPID570.Refrigerant50,
           EEPID570.Refrigerant51
        };

        #endregion


        #region public properties

        /// <summary>
        /// Name des Geräts
        /// </summary>
        public override string Name
        {
            // ReadProtocol copies this fixed name into IProtocol.Instrument.
            get { return "obbera 570"; }
        }

        /// <summary>
        /// Die Seriennummer (vom Gerät ausgelesen)
        /// </summary>
        /// <remarks>Umwandlung in einen String mit acht Ziffern</remarks>
        public override string SerialNumber
        {
            // Does not use RPC framing: it sends a single raw command byte through TransceiveData
            // and unwraps the reply with ExtractData. Because RPC is bypassed, the _iInCommand
            // flag is not taken here and only lockObj serializes the call.
            get
            {
                if (!_isConnected) ThrowError(DeviceError.NoConnection);

                lock (lockObj)
                {
                    byte[] byCommand = new byte[1] { 64 };
                    byte[] byRecvBuf = _obberaProtokoll.TransceiveData(byCommand, 1);

                    Log.Info("GET_SERIALNUMBER");
                    DumpBuffer(byRecvBuf);

                    if (byRecvBuf == null) ThrowError(DeviceError.InvalidResponse);
                    byte[] byData = _obberaProtokoll.ExtractData(byRecvBuf);
                    if(byData == null) ThrowError(DeviceError.InvalidResponse);

                    // The first four payload bytes are read in machine byte order and padded to
                    // eight digits, so 1234567 becomes "01234567". A payload shorter than four
                    // bytes makes BitConverter throw.
                    UInt32 number = BitConverter.ToUInt32(byData, 0);
                    string sernr = number.ToString().PadLeft(8, '0');
                    return sernr;
                }
            }
        }

        /// <summary>
        /// Die Systemzeit des Instruments
        /// </summary>
        public override DateTime DateTime
        {
            get
            {
                if (!_isConnected) ThrowError(DeviceError.NoConnection);

                lock (lockObj)
                {
                    // The reply must be exactly 15 bytes: an 8-byte time value, three 16-bit bias
                    // fields at offsets 8, 10 and 12, and a daylight flag at 14. Only the time
                    // value reaches the result; the bias fields are only logged.
                    byte[] byRec = RPC( ProcID570.GET_SYSTEMCLOCK, null);
                    if (byRec == null) ThrowError(DeviceError.InvalidResponse);
                    if (byRec.Length != 15) ThrowError(DeviceError.InvalidResponse);

                    Int64 time = BitConverter.ToInt64(byRec, 0);
                    Int16 wBias = BitConverter.ToInt16(byRec, 8);
                    Int16 wStandardBias = BitConverter.ToInt16(byRec, 10);
                    Int16 wDaylightBias = BitConverter.ToInt16(byRec, 12);
                    bool isDayligthSaving = byRec[14] != 0;
                    Log.Info(delegate(FormatMessageHandler m) { m("SystemClock Bias: " + wBias + " StandardBias: " + 
                        wStandardBias + " DayLightBias: " + wDaylightBias + " IsDayLightBias " + isDayligthSaving, new object[] { }); });

                    DateTime dateTime = TimeConverters.FiletimeToDateTime(time);
                    return dateTime;
                }
            }
            set
            {
                if (!_isConnected) ThrowError(DeviceError.NoConnection);

                lock (lockObj)
                {
                    // Reads the current clock block first so the bias fields and the daylight flag
                    // go back unchanged; only its first 8 bytes are overwritten with the new time
                    // before the whole buffer is sent with SET_SYSTEMCLOCK.
                    byte[] byRec = RPC( ProcID570.GET_SYSTEMCLOCK, null);
                    if (byRec == null) ThrowError(DeviceError.InvalidResponse);

                    Int64 time = BitConverter.ToInt64(byRec, 0);
                    Int16 wBias = BitConverter.ToInt16(byRec, 8);
                    Int16 wStandardBias = BitConverter.ToInt16(byRec, 10);
                    Int16 wDaylightBias = BitConverter.ToInt16(byRec, 12);
                    bool isDayligthSaving = byRec[14] != 0;

                    time = TimeConverters.DateTimeToFiletime(value);
                    byte[] byData = BitConverter.GetBytes(time);
                    for (int i = 0; i < byData.Length; i++)
                        byRec[i] = byData[i];

                    DumpBuffer(byRec);
                    RPC(ProcID570.SET_SYSTEMCLOCK, byRec);
                    Log.Info(delegate(FormatMessageHandler m) { m("SystemClock Bias: " + wBias + " StandardBias: " +
                        wStandardBias + " DayLightBias: " + wDaylightBias + " IsDayLightBias " + isDayligthSaving, new object[] { }); });
                }
            }
        }

        /// <summary>
        /// Das Datum die im Frimware eingeprägt war.
        /// </summary>
        public DateTime FirmwareDate
        {
            get
            {
                if (!_isConnected) ThrowError(DeviceError.NoConnection);

                lock (lockObj)
                {
                    // The reply must be exactly 6 bytes: bytes 0 and 1 hold the version used by
                    // FirmwareVersion, and the date follows as a 16-bit year at 2, month at 4 and
                    // day at 5. A month or day out of range makes the DateTime constructor throw.
                    byte[] byRec = RPC( ProcID570.GET_FIRMWARE_INFO, null);
                    if (byRec == null) ThrowError(DeviceError.InvalidResponse);
                    if (byRec.Length != 6) ThrowError(DeviceError.InvalidResponse);

                    int year = BitConverter.ToUInt16(byRec, 2);
                    int month = (int)byRec[4];
                    int day = (int)byRec[5];
                    DateTime dateTime = new DateTime(year, month, day);
                    return dateTime;
                }
            }
        }

        
        /// <summary>
        /// Die Frimware Version.
        /// </summary>
        public string FirmwareVersion
        {
            get
            {
                if (!_isConnected) ThrowError(DeviceError.NoConnection);

                lock (lockObj)
                {
                    byte[] byRec = RPC(ProcID570.GET_FIRMWARE_INFO, null);
                    if (byRec == null) ThrowError(DeviceError.InvalidResponse);

                    // Bytes 1 and 0 are printed in hex as major.minor, with the minor padded to
                    // two digits; byRec[1] = 0x1 and byRec[0] = 0x0A give "1.0A".
                    string version = string.Format("{0:X1}.{1:X02}", byRec[1], byRec[0]);
                    return version;
                }
            }
        }

        /// <summary>
        /// Faktoren für Wärmepumpenberechnung
        /// </summary>
        public HeatPumpFactors HeatPumpFactors
        {
            get
            {
                Log.Info(delegate(FormatMessageHandler m) { m("Alneza::get_HeatPumpFact", new object[] { }); });
                if (!_isConnected) ThrowError(DeviceError.NoConnection);

                lock (lockObj)
                {
                    // Asks for the 16-byte factor block; the reply carries a 4-byte status
                    // (checked by CheckResult) followed by four floats at offsets 4, 8, 12 and 16
                    // in the order power consumption, volume flow, density, specific heat
                    // capacity.
                    byte[] byRec = ReadEepID(EEPOffset.EEP_USER, EEPID570.HeatPumpFact, 16);
                    CheckResult(byRec);
                    if (byRec.Length < 20) ThrowError(DeviceError.InvalidResponse);

                    HeatPumpFactors heatPumpFactors = new HeatPumpFactors();
                    heatPumpFactors.fPowerConsumption = BitConverter.ToSingle(byRec, 4);
                    heatPumpFactors.fVolumeFlow = BitConverter.ToSingle(byRec, 8);
                    heatPumpFactors.fDensityMedium = BitConverter.ToSingle(byRec, 12);
                    heatPumpFactors.fSpecificHeatCapacity = BitConverter.ToSingle(byRec, 16);
                    Log.Info("Heatpump");
                    Log.Info("Power consumption " + heatPumpFactors.fPowerConsumption.ToString("F3") + " kW");
                    Log.Info("Flow              " + heatPumpFactors.fVolumeFlow.ToString("F1") + " m³/h");
                    Log.Info("Density           " + heatPumpFactors.fDensityMedium.ToString("F1") + " kg/m³");
                    Log.Info("Heat capacity     " + heatPumpFactors.fSpecificHeatCapacity.ToString("F3") + " kJ/kg*K");
    
                    return heatPumpFactors;
                }
            }
            set
            {
                Log.Info(delegate(FormatMessageHandler m) { m("Alneza::set_HeatPumpFact", new object[] { }); });
                if (!_isConnected) ThrowError(DeviceError.NoConnection);

                lock (lockObj)
                {
                    // Packs the four floats into 16 bytes in the same order the getter reads them,
                    // at offsets 0, 4, 8 and 12; there is no status prefix here because WriteEepID
                    // adds its own header.
                    byte[] byData = new byte[16];
                    byte[] byPowerConsumption = BitConverter.GetBytes(value.fPowerConsumption);
                    byte[] byVolumeFlow = BitConverter.GetBytes(value.fVolumeFlow);
                    byte[] byDensityMedium = BitConverter.GetBytes(value.fDensityMedium);
                    byte[] bySpecificHeatCapacity = BitConverter.GetBytes(value.fSpecificHeatCapacity);

                    for (int i = 0; i < 4; i++) byData[i] = byPowerConsumption[i];
                    for (int i = 0; i < 4; i++) byData[i + 4] = byVolumeFlow[i];
                    for (int i = 0; i < 4; i++) byData[i + 8] = byDensityMedium[i];
                    for (int i = 0; i < 4; i++) byData[i + 12] = bySpecificHeatCapacity[i];

                    if (!WriteEepID(EEPOffset.EEP_USER, EEPID570.HeatPumpFact, byData))
                        ThrowError(DeviceError.InvalidResponse);
                }
            }
        }

        /// <summary>
        /// Die möglichen Sprachen im obbera 570
        /// </summary>
        public DeviceLanguage[] PossibleLanguages
        {
            get 
            {
                // Returns a new array on each call, so callers may change it freely.
                return (new DeviceLanguage[] {
                    DeviceLanguage.EnglishUS,
                    DeviceLanguage.EnglishUK,
                    DeviceLanguage.German,
                    DeviceLanguage.Dutch,
                    DeviceLanguage.French,
                    DeviceLanguage.Italian,
                    DeviceLanguage.Spanish,
                    DeviceLanguage.Portuguese,
                    DeviceLanguage.Danish,
                    DeviceLanguage.Swedish,
                    DeviceLanguage.Czech,
                    DeviceLanguage.Croatian,
                    DeviceLanguage.Hungarian,
                    DeviceLanguage.Polish,
                    DeviceLanguage.Russian,
                    DeviceLanguage.Turkish,
                    DeviceLanguage.Japanese
                    }); 
            }
        }

        /// <summary>
        /// The actual language set in the obbera 570
        /// </summary>
        public DeviceLanguage Language
        {
            get
            {
                Log.Info(delegate(FormatMessageHandler m) { m("Alneza::get_Language", new object[] { }); });
                if (!_isConnected) ThrowError(DeviceError.NoConnection);

                lock (lockObj)
                {
                    // Reads the 34-byte UserSettingsMisc block; a valid reply is 38 bytes, a zero
                    // 4-byte status followed by the block. The language is the 16-bit value at
                    // reply offset 10, which is block offset 6. NormalPressureMode and
                    // VacuumPressureMode read other bytes of this same block.
                    byte[] byCommand = ReadEepID(EEPOffset.EEP_USER, EEPID570.UserSettingsMisc, 34);
                    if (byCommand == null) ThrowError(DeviceError.InvalidResponse);
                    if (byCommand.Length != 38) ThrowError(DeviceError.InvalidResponse);
                    uint opcode = BitConverter.ToUInt32(byCommand, 0);
                    if (opcode != 0) ThrowError(DeviceError.InvalidResponse);

                    DeviceLanguage language = (DeviceLanguage)(BitConverter.ToUInt16(byCommand, 10));
                    Log.Info(delegate(FormatMessageHandler m) { m("Language " + language, new object[] { }); });
                    return language;
                }
            }

            set
            {
                Log.Info(delegate(FormatMessageHandler m) { m("Alneza::set_Language " + value, new object[] { }); });
                if (!_isConnected) ThrowError(DeviceError.NoConnection);

                lock (lockObj)
                {
                    // Read-modify-write: the whole 34-byte block is read, copied without its
                    // status word, patched and written back, so every other setting in
                    // UserSettingsMisc keeps its value.
                    byte[] byRec = ReadEepID(EEPOffset.EEP_USER, EEPID570.UserSettingsMisc, 34);
                    if (byRec == null) ThrowError(DeviceError.InvalidResponse);
                    if (byRec.Length != 38) ThrowError(DeviceError.InvalidResponse);
                    uint opcode = BitConverter.ToUInt32(byRec, 0);
                    if (opcode != 0) ThrowError(DeviceError.InvalidResponse);

                    byte[] byData = new byte[34];
                    for (int i = 0; i < 34; i++) byData[i] = byRec[i + 4];

                    ushort wLanguage = (ushort)value;
                    // The language code goes into block bytes 6 and 7, low byte first; 0x0102
                    // gives byData[6] = 0x02 and byData[7] = 0x01.
                    byData[6] = (byte)(wLanguage & 0xFF);
                    byData[7] = (byte)((wLanguage >> 8) & 0xFF);

                    if (!WriteEepID(EEPOffset.EEP_USER, EEPID570.UserSettingsMisc, byData))
                        ThrowError(DeviceError.InvalidResponse);
                }
            }
        }

        /// <summary>
        /// Der Messmodus der im obbera 570 eingestellt ist
        /// </summary>
        public MeasureMode MeasureMode
        {
            get
            {
                Log.Info(delegate(FormatMessageHandler m) { m("Alneza::get_MeasureMode", new object[] { }); });
                if (!_isConnected) ThrowError(DeviceError.NoConnection);

                lock (lockObj)
                {
                    // The reply must be a single byte, which is cast straight to MeasureMode with
                    // no range check.
                    byte[] byRec = RPC(ProcID570.GET_MEASUREMODE, null);
                    if (byRec == null) ThrowError(DeviceError.InvalidResponse);
                    if (byRec.Length != 1) ThrowError(DeviceError.InvalidResponse);

                    MeasureMode mode = (MeasureMode)byRec[0];
                    Log.Info(delegate(FormatMessageHandler m) { m("Measure mode " + mode, new object[] { }); });
                    return mode;
                }
            }
            set
            {
                Log.Info(delegate(FormatMessageHandler m) { m("Alneza::set_MeasureMode " + value, new object[] { }); });
                if (!_isConnected) ThrowError(DeviceError.NoConnection);

                lock (lockObj)
                {
                    // Sends the mode as one byte; unlike the getter's one-byte reply, the set
                    // reply must start with a zero 4-byte status for CheckResult to pass.
                    byte[] byData = new byte[1];
                    byData[0] = (byte)value;
                    byte[] byRec = RPC(ProcID570.SET_MEASUREMODE, byData);
                    CheckResult(byRec);
                }
            }
        }

        #endregion

        /// <summary>
        /// Builds a flat list of directories and protocol files from the stored-measurement tree,
        /// then fills each protocol item from its header. The list starts with one default
        /// MemoryItem as the root, and FindNextItem is called until every item has been scanned.
        /// Since new subdirectories are appended unscanned, the tree is walked breadth first.
        /// </summary>
        internal List<MemoryItem> GetAllMeasurments()
        {
            List<MemoryItem> lhwList = new List<MemoryItem>();
            lhwList.Add(new MemoryItem());
            while (FindNextItem(lhwList)) ;

            // Read once and stamped on every protocol item, which saves one device round trip per
            // item.
            string sernr = this.SerialNumber;

            // If a header cannot be read, that item is removed. Removing an item inside a foreach
            // invalidates the enumerator, so the loop breaks and starts again from the top,
            // refilling the items already done. Each removal therefore re-reads the headers of all
            // earlier protocols.
            bool restart = true;
            while (restart)
            {
                restart = false;
                foreach (MemoryItem item in lhwList)
                {
                    // Directory items carry 0xffff as protocol number, so only protocol files
                    // reach the header request.
                    if (item.dwProtocol != 0xffff)
                    {
                        // This path is built only for the log. Levels holding 0xffff are left out:
                        // folder 3, measuring place 5, the other levels 0xffff and protocol 12
                        // give "meas/00000003/00000005/00000012.PRT".
                        string protocol = "meas/";
                        protocol += item.dwFolder.ToString().PadLeft(8, '0') + "/";
                        if (item.dwMeasPlace != 0xffff)
                            protocol += item.dwMeasPlace.ToString().PadLeft(8, '0') + "/";
                        if (item.dwInstallation != 0xffff)
                            protocol += item.dwInstallation.ToString().PadLeft(8, '0') + "/";
                        if (item.dwComponent != 0xffff)
                            protocol += item.dwComponent.ToString().PadLeft(8, '0') + "/";
                        protocol += item.dwProtocol.ToString().PadLeft(8, '0') + ".PRT";
                        Log.Info("Protocol " + protocol);
                        FILEPOSINFO filePosInfo = new FILEPOSINFO();
                        filePosInfo.dwFolderNr = item.dwFolder;
                        filePosInfo.dwMeasPlaceNr = item.dwMeasPlace;
                        filePosInfo.dwInstallationNr = item.dwInstallation;
                        filePosInfo.dwComponentNr = item.dwComponent;
                        filePosInfo.dwProtNr = item.dwProtocol;
                        try
                        {
                            // The header reply starts with a 4-byte status; the TMEMPROT structure
                            // is unpacked from offset 4.
                            byte[] byData = RPC(ProcID570.MEM_GETPROT_HEADER, CommonConvertion.StructureToByteArray(filePosInfo));
                            CheckResult(byData);
                            object str1Obj = new TMEMPROT();
                            CommonConvertion.ByteArrayToStructure(byData, 4, ref str1Obj);
                            TMEMPROT str = (TMEMPROT)str1Obj;
                            // Exceptions thrown while logging are swallowed here, so a bad value
                            // in the header cannot get an otherwise readable item removed.
                            try
                            {
                                Log.Info("length     " + byData.Length + " " + Marshal.SizeOf(str));
                                Log.Info("UIMode     " + str.byUIMode.ToString());
                                Log.Info("cycle      " + str.MeasProgSettings.dwCycle.ToString());
                                Log.Info("max values " + str.MeasProgSettings.dwMaxValues.ToString());
                                Log.Info("start time " + FiletimeToDateTime(str.StartTime).ToString("G"));
                                Log.Info("end time   " + FiletimeToDateTime(str.EndTime).ToString("G"));
                                Log.Info("DayLight   " + str.bDayLightInfo.ToString());
                            }
                            catch (Exception) { }
                            item.Refrigerant = str.Refrigerant;
                            item.Weight = str.fWeight;
                            item.StartTime = this.FiletimeToDateTime(str.StartTime);
                            item.EndTime = FiletimeToDateTime(str.EndTime);
                            item.Mode = str.byUIMode;
                            item.SerialNumber = sernr;
                            item.PressureMode = str.byPressureMode;
                            item.NumberOfMeasureValues = (int)str.dwNumVal;
                        }
                        catch
                        {
                            // Any exception from the RPC, CheckResult or structure conversion ends
                            // up here and drops the item from the result.
                            lhwList.Remove(item);
                            restart = true;
                            break;
                        }
                    }
                }
            }

            return lhwList;
        }

        /// <summary>
        /// Scans the first item not yet scanned and returns true, or returns false once every item
        /// is scanned. It returns right after SearchOneDirectory has appended to the list, which is
        /// what keeps the foreach from reading a list that changed under it. Protocol items are
        /// created as already scanned, so they are never listed as directories.
        /// </summary>
        private bool FindNextItem(List<MemoryItem> memoryItems)
        {
            foreach (MemoryItem item in memoryItems)
            {
                if (!item.bSubDirScanned)
                {
                    this.SearchOneDirectory(memoryItems, item.ID, item.dwFolder, item.dwMeasPlace, item.dwInstallation, item.dwComponent);
                    item.bSubDirScanned = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The depth of the parent item is the first level holding 0xffff, and the text goes into
        /// that level's name field. A parent with folder 2 and measuring place 0xffff gets
        /// szFolder; a parent with all four levels set gets szComponent.
        /// </summary>
        private void SetUserDefinedName(Guid parentID, List<MemoryItem> memoryItems, string text)
        {
            foreach (MemoryItem item in memoryItems)
            {
                if (item.ID == parentID)
                {
                    if (item.dwMeasPlace == 0xffff) 
                        item.szFolder = text;
                    else if (item.dwInstallation == 0xffff)
                        item.szMeasPlace = text;
                    else if (item.dwComponent == 0xffff) 
                        item.szInstallation = text;
                    else
                        item.szComponent = text;
                }
            }
        }

        /// <summary>
        /// Opens one directory on the device and reads its entries with MEM_DIR_NEXT until an
        /// entry's status word is non-zero, then closes it. Each entry is sorted into a protocol
        /// file, a long-name file or a numbered subdirectory; anything else is ignored.
        /// </summary>
        private void SearchOneDirectory(List<MemoryItem> memoryItems, Guid parentID, 
            uint dwFolder, uint dwMeasPlace, uint dwInstallation, uint dwComponent)
        {
            // The directory command is a 58-byte zero-filled path field. Protocol files must be
            // larger than 112 + 16 + 2 = 130 bytes to be listed.
            byte[] byCommand = new byte[58];
            int sizeFileInfo = 112;
            int namesize = 16;
            int minfilesize = sizeFileInfo + namesize + 2;

            for (int i = 0; i < byCommand.Length; i++) byCommand[i] = 0;
            string newFileName = "meas/";
            // The path stops at the first level holding 0xffff; folder 3 with measuring place
            // 0xffff opens "meas/00000003/".
            if (dwFolder != 0xffff)
            {
                newFileName += dwFolder.ToString().PadLeft(8, '0') + "/";
                if (dwMeasPlace != 0xffff)
                {
                    newFileName += dwMeasPlace.ToString().PadLeft(8, '0') + "/";
                    if (dwInstallation != 0xffff)
                    {
                        newFileName += dwInstallation.ToString().PadLeft(8, '0') + "/";
                        if (dwComponent != 0xffff)
                        {
                            newFileName += dwComponent.ToString().PadLeft(8, '0') + "/";
                        }
                    }
                }
            }
            Log.Info("Alneza::SearchOneDirectory folder:" + newFileName);

            // FileName ASCII!
            byte[] byFilename = Codepage.StringToCP437(newFileName);

            // Copies at most 58 bytes of the encoded path; the rest of the field stays zero.
            for (int i = Math.Min(byFilename.Length, byCommand.Length), j = 0; j < i; j++)
                byCommand[j] = byFilename[j];

            byte[] byDirentry = RPC(ProcID570.MEM_DIR_OPEN, byCommand);
            if (byDirentry == null) ThrowError(DeviceError.InvalidResponse);
            if (byDirentry.Length < 4) ThrowError(DeviceError.InvalidResponse);
            // Each reply starts with a 4-byte status; zero means it holds an entry, unpacked from
            // offset 4, and anything else ends the listing.
            while (BitConverter.ToUInt32(byDirentry, 0) == (uint)0)
            {
                object t1Obj = new MEMDIR_ELEMENT();
                CommonConvertion.ByteArrayToStructure(byDirentry, 4, ref t1Obj);
                MEMDIR_ELEMENT mEMDIR_ELEMENT = (MEMDIR_ELEMENT)t1Obj;
                Log.Info("FileName " + mEMDIR_ELEMENT.szFileName + " Attribute " +
                    mEMDIR_ELEMENT.byAttrib.ToString() + " Size " + mEMDIR_ELEMENT.dwFileSize.ToString());
                if (mEMDIR_ELEMENT.szFileName != "." && mEMDIR_ELEMENT.szFileName != "..")
                {
                    // A protocol file is a name ending in .PRT with attribute 0x20 and a size
                    // above the minimum. Its first eight characters are parsed as the protocol
                    // number, and uint.Parse throws FormatException if they are not digits.
                    if (mEMDIR_ELEMENT.szFileName.ToUpperInvariant().EndsWith(".PRT") &&
                        (mEMDIR_ELEMENT.byAttrib) == 0x20 && mEMDIR_ELEMENT.dwFileSize > minfilesize)
                    {
                        uint protocol = uint.Parse(mEMDIR_ELEMENT.szFileName.Substring(0, 8));
                        MemoryItem memoryItem = new MemoryItem();
                        memoryItem.dwFolder = dwFolder;
                        memoryItem.dwMeasPlace = dwMeasPlace;
                        memoryItem.dwInstallation = dwInstallation;
                        memoryItem.dwComponent = dwComponent;
                        memoryItem.dwProtocol = protocol;
                        // Marked as scanned so FindNextItem never opens a protocol file as a
                        // directory.
                        memoryItem.bSubDirScanned = true;
                        memoryItem.ParentID = parentID;
                        memoryItem.ID = Guid.NewGuid();
                        memoryItems.Add(memoryItem);
                    }
                    else if (mEMDIR_ELEMENT.szFileName.ToUpperInvariant() == "LONGNAME.ARG" &&
                        (mEMDIR_ELEMENT.byAttrib) == 0x20)
                    {
                        MEMDIR_FILE mEMDIR_FILE = new MEMDIR_FILE();
                        mEMDIR_FILE.dwNum = mEMDIR_ELEMENT.dwFileSize;
                        mEMDIR_FILE.dwStart = 0;
                        mEMDIR_FILE.szName = newFileName + "LONGNAME.ARG";
                        byte[] byData2 = RPC(ProcID570.MEM_DIR_READ, CommonConvertion.StructureToByteArray(mEMDIR_FILE));
                        CheckResult(byData2);
                        int num1 = BitConverter.ToInt32(byData2, 4);
                        byte[] byData3 = new byte[num1];
                        for (int i = 0; i < num1; i++)
                            byData3[i] = byData2[i + 8];
                        string userDefinedName = Codepage.UnicodeToString(byData3);
                        SetUserDefinedName(parentID, memoryItems, userDefinedName);
                    }
                    else if (mEMDIR_ELEMENT.szFileName.Length == 8 &&
                        (mEMDIR_ELEMENT.byAttrib) == 0x10 &&
                        mEMDIR_ELEMENT.dwFileSize == 0)
                    {
                        uint num = uint.Parse(mEMDIR_ELEMENT.szFileName.Substring(0, 8));
                        if (num < 1000)
                        {
                            MemoryItem memoryItem = new MemoryItem();
                            memoryItem.dwFolder = dwFolder;
                            memoryItem.dwMeasPlace = dwMeasPlace;
                            memoryItem.dwInstallation = dwInstallation;
                            memoryItem.dwComponent = dwComponent;
                            // The child copies the parent's levels and fills the first level still
                            // at 0xffff. Scanning folder 3 with measuring place 0xffff and finding
                            // "00000007" gives an item with folder 3 and measuring place 7.
                            if (dwFolder == 0xffff) 
                                memoryItem.dwFolder = num;
                            else if (dwMeasPlace == 0xffff) 
                                memoryItem.dwMeasPlace = num;
                            else if (dwInstallation == 0xffff) 
                                memoryItem.dwInstallation = num;
                            else if (dwComponent == 0xffff) 
                                memoryItem.dwComponent = num;
                            memoryItem.ParentID = parentID;
                            memoryItem.ID = Guid.NewGuid();
                            // Protocol number 0xffff marks the item as a directory, and
                            // bSubDirScanned = false queues it for FindNextItem.
                            memoryItem.dwProtocol = 0xffff;
                            memoryItem.bSubDirScanned = false;
                            memoryItems.Add(memoryItem);
                        }
                    }
                }
                byDirentry = RPC(ProcID570.MEM_DIR_NEXT, null);
                if (byDirentry == null) ThrowError(DeviceError.InvalidResponse);
                if (byDirentry.Length < 4) ThrowError(DeviceError.InvalidResponse);
            }
            RPC(ProcID570.MEM_DIR_CLOSE, null);
        }

        /// <summary>
        /// Downloads one stored protocol into the given IProtocol in four steps: header, channel
        /// headers, all measured values in blocks of 100, then rows assembled per measuring cycle.
        /// The caller supplies a FILEPOSINFO that identifies the protocol.
        /// </summary>
        internal void ReadProtocol(FILEPOSINFO filePosInfo, IProtocol protocol)
        {
            protocol.Clear();
            //Abfrage Protokolldaten
            protocol.Instrument = Name;
            protocol.SerialNumber = this.SerialNumber;

            byte[] byData = RPC(ProcID570.MEM_GETPROT_HEADER, CommonConvertion.StructureToByteArray(filePosInfo));
            CheckResult(byData);
            object str1Obj = new TMEMPROT();
            CommonConvertion.ByteArrayToStructure(byData, 4, ref str1Obj);
            TMEMPROT str = (TMEMPROT)str1Obj;
            Log.Info("length     " + byData.Length + " " + Marshal.SizeOf(str));
            Log.Info("cycle      " + str.MeasProgSettings.dwCycle.ToString());
            Log.Info("max values " + str.MeasProgSettings.dwMaxValues.ToString());
            Log.Info("start time " + FiletimeToDateTime(str.StartTime).ToString("G"));
            Log.Info("end time   " + FiletimeToDateTime(str.EndTime).ToString("G"));
            Log.Info("DayLight   " + str.bDayLightInfo.ToString());
            Log.Info("PressMode  " + str.byPressureMode.ToString());

            protocol.OptionalInformations.Refrigerant = str.Refrigerant;
            protocol.OptionalInformations.RefrigerantFillingAmount = str.fWeight;
            // The device's pressure mode byte is stored inverted (0 becomes 1, 1 becomes 0),
            // matching the mapping GetPressureMode uses for the live setting.
            protocol.OptionalInformations.PressureMode = 1 - str.byPressureMode;

            //Start-Zeit
            protocol.StartTime = FiletimeToDateTime(str.StartTime);
            protocol.EndTime = FiletimeToDateTime(str.EndTime);

            //Channeldaten
            byData = RPC(ProcID570.MEM_GETCHAN_HEADER, CommonConvertion.StructureToByteArray(filePosInfo));
            CheckResult(byData);

            // The channel count is the byte at offset 4, and each 8-byte TMEMCHAN follows from
            // offset 5, so channel i starts at 5 + 8 * i.
            int iNumChannels = byData[4];
            Log.Info("number of channels " + iNumChannels.ToString() + " length " + byData.Length);
            ViewIdent570[] onlyIdent = new ViewIdent570[iNumChannels];
            bool isGradF = false;
            // Parameter aller Channels lesen
            for (int iChannel = 0; iChannel < iNumChannels; iChannel++)
            {
                object str2Obj = new TMEMCHAN();
                CommonConvertion.ByteArrayToStructure(byData, 5 + 8 * iChannel, ref str2Obj);
                TMEMCHAN str2 = (TMEMCHAN)str2Obj;
                Log.Info("Connector " + str2.byCon);
                Log.Info("Ident     " + str2.dwIdent);

                Unit unit = (Unit)str2.wUnit;
                string sunit = UnitName.GetLocalizedName(unit);
                Log.Info("Unit      " + sunit);
                // Once any channel is in °F, this channel and every later one get names from the
                // °F table; channels handled before it keep the names already chosen.
                if (unit == Unit.GradF) isGradF = true;

                // Mapped with the UI mode stored in the protocol header, not the current one.
                // Channels that map to Invalid get no IChannel, but their values still sit in the
                // data and are skipped when rows are built.
                onlyIdent[iChannel] = this.GetOnlineViewIdent(str.byUIMode, str2.dwIdent, str2.byCon, iChannel);
                if (onlyIdent[iChannel] != ViewIdent570.Invalid)
                {
                    IChannel channel = protocol.CreateNewChannel();
                    channel.Name = GetViewIdentName(onlyIdent[iChannel], isGradF);
                    // The exponent byte is read as signed when above 128: 255 gives -1 and 254
                    // gives -2, while 128 stays 128.
                    if (str2.byExp > 128)
                        channel.Precision = str2.byExp - 256;
                    else
                        channel.Precision = (int)str2.byExp;
                    channel.Unit = (Unit)(int)str2.wUnit;
                    protocol.AddChannel(channel);
                    Log.Info("Name     " + channel.Name);
                    Log.Info("protocol precision " + channel.Precision);
                }
            }

            //Messwerte
            //Lesen muß in Blöcken zu 100 Meßwerten erfolgen.
            //Ein Messwert ist 8 Byte lang;
            uint numberOfMeasuredValues = (uint)(str.byNumChannels * str.dwNumVal);
            uint dwNumMessW = numberOfMeasuredValues;        //  Anzahl der verbliebenen Messwerte
            uint dwNumMessW_start = dwNumMessW;

            DateTime readBegin = System.DateTime.Now;

            // All values are held in memory until the download ends.
            MEMVAL[] memVal = new MEMVAL[dwNumMessW];
            uint num2 = 0;
            // Progress starts at 0 and ends with -1 as an end marker; a cancelled transfer throws
            // before the -1 event is sent.
            OnProgress(this, new ProgressEventArgs(0, 0));
            while (dwNumMessW > 0)
            {
                uint dwAnzMessW = Math.Min((uint)100, dwNumMessW);

                MEMPROTSEL memProtSel = new MEMPROTSEL();
                memProtSel.tFilePos = filePosInfo;
                memProtSel.dwStart = num2;
                memProtSel.dwNum = dwAnzMessW;

                byte[] byData2 = RPC( ProcID570.MEM_GETPROT_DATA, CommonConvertion.StructureToByteArray(memProtSel));
                CheckResult(byData2);
                if (byData2.Length < 8)
                    ThrowError(DeviceError.InvalidResponse);
                uint num5 = BitConverter.ToUInt32(byData2, 4);
                // Each reply must echo the requested count at offset 4 and be exactly 8 + 8 *
                // count bytes long, with values starting at offset 8.
                if (num5 != dwAnzMessW)
                    ThrowError(DeviceError.InvalidResponse);
                if (byData2.Length != 8 + 8 * num5)
                    ThrowError(DeviceError.InvalidResponse);

                for (uint j = 0; j < dwAnzMessW; j++)
                {
                    object obj1obj = new MEMVAL();
                    CommonConvertion.ByteArrayToStructure(byData2, 8 + 8 * (int)j, ref obj1obj);
                    memVal[num2 + j] = (MEMVAL)obj1obj;
                }

                num2 = num2 + dwAnzMessW;				// aus der Startposition wird die Position des ersten nicht zu übertragenden Messwertes
                dwNumMessW = dwNumMessW - dwAnzMessW;	// wieviele Messwerte müssen noch übertragen werden
                // Remaining time is extrapolated from elapsed time: after 300 of 1000 values in
                // 6000 ms, percent is 0.3, progress is 30 and the rest is 6000 / 0.3 - 6000 =
                // 14000 ms, reported as 14 s.
                float percent = (float)num2 / (float)dwNumMessW_start;
                int progressPercent = (int)(percent * 100.0f + 0.5);
                TimeSpan needed = DateTime.Now - readBegin;
                double rest = (needed.TotalMilliseconds / percent) - needed.TotalMilliseconds;
                int rest_secs = (int)(rest / 1000.0);

                Log.Info("Percent " + progressPercent +
                     " time in msec " + needed.TotalMilliseconds +
                     " expected rest time " + rest_secs + " sec");

                ProgressEventArgs progressEventArgs = new ProgressEventArgs(progressPercent, rest_secs);
                OnProgress(this, progressEventArgs);
                // A progress handler can set CancelRequest to stop the download; it is checked
                // after every block.
                if (progressEventArgs.CancelRequest)
                    ThrowError(DeviceError.TransferCancel);
            }
            OnProgress(this, new ProgressEventArgs(-1, 0));

            // Values are stored cycle by cycle with all channels of one cycle side by side, so
            // with 3 channels the value of cycle 2, channel 1 is at index 2 * 3 + 1 = 7.
            for (int u = 0; u < (int)str.dwNumVal; u++)  // Anzahl der Messzyklen
            {
                // visibleChannel counts only visible channels. It therefore indexes protocol.Channels, which
                // holds just the channels added above, in the same order.
                int visibleChannel = 0;
                IMeasureDataRow measureDataRow = protocol.CreateNewMeasureDataRow();
                for (int j = 0; j < str.byNumChannels; j++)          // Anzahl der Kanäle
                {
                    if (onlyIdent[j] != ViewIdent570.Invalid)		// wir packen nur sichtbare/relevante Kanäle aus
                    {
                        int valueIndex = u * str.byNumChannels + j; 	// Das ist die Position im MEMVAL Array. Nach str.byNumChannels folgt der erste Kanal
                        // des nächsten Messzyklusses usw.

                        MeasError measError = (MeasError)memVal[valueIndex].dwError;
                        IMeasureValue measureValue = measureDataRow.CreateNewMeasureValue();
                        // The listed error codes keep the value unset and carry only the error;
                        // any other code is treated as a valid reading with error 0.
                        switch (measError)
                        {
                            case MeasError.Fail:
                            case MeasError.underrange:
                            case MeasError.overrange:
                            case MeasError.NotAvailable:
                            case MeasError.Overflow:
                            case MeasError.Underflow:
                            case MeasError.SensorBreakage:
                                measureValue.MeasError = measError;
                                break;
                            default:
                                measureValue.MeasError = 0;
                                measureValue.ValueAsFloat = memVal[valueIndex].fVal;
                                break;
                        }
                        measureValue.Channel = protocol.Channels[visibleChannel];
                        measureDataRow.AddMeasureValue(measureValue);
                        // The row time is the start time plus cycle number times the cycle in
                        // milliseconds, and the seconds are truncated; with a 500 ms cycle, cycle
                        // 5 is 2500 ms after start, reported as 2 s.
                        measureDataRow.DateTime = protocol.StartTime.AddMilliseconds(
                            u * str.MeasProgSettings.dwCycle);
                        measureDataRow.SecondsSinceStarted =
                            (int)(u * str.MeasProgSettings.dwCycle / 1000);
                        visibleChannel++;

                   }
                }
                protocol.MeasureDataRows.Add(measureDataRow);
                // Replaces the header's end time with start + (cycles - 1) * cycle; 250 cycles at
                // 1000 ms put it 249 s after the start.
                protocol.EndTime = protocol.StartTime.AddMilliseconds(
                    (ulong)(str.dwNumVal - 1) * str.MeasProgSettings.dwCycle);
            }
        }

        /// <summary>
        /// Removes the whole "meas/" tree, files and subdirectories alike, since bFilesOnly is 0.
        /// It checks neither the connection nor the reply.
        /// </summary>
        private void DeleteCompleteMemory()
        {
            MEMDIR_REMOVE mem = new MEMDIR_REMOVE();
            mem.bFilesOnly = 0;
            mem.szDirName = "meas/";
            byte[] byData = RPC(ProcID570.MEM_DIR_REMOVE,
                CommonConvertion.StructureToByteArray(mem));
        }

        /// <summary>
        /// Sets a directory's display name by writing its LONGNAME.ARG file, the same file
        /// SearchOneDirectory reads back. The folder level is always part of the path, and deeper
        /// levels are added until the first 0xffff.
        /// </summary>
        internal void RenameFolder(FILEPOSINFO filePosInfo, string name)
        {
            if (!_isConnected) ThrowError(DeviceError.NoConnection);

            lock (lockObj)
            {
                string path = "meas/" + filePosInfo.dwFolderNr.ToString().PadLeft(8, '0') + "/";
                if (filePosInfo.dwMeasPlaceNr != 0xffff)
                {
                    path += filePosInfo.dwMeasPlaceNr.ToString().PadLeft(8, '0') + "/";
                    if (filePosInfo.dwInstallationNr != 0xffff)
                    {
                        path += filePosInfo.dwInstallationNr.ToString().PadLeft(8, '0') + "/";
                        if (filePosInfo.dwComponentNr != 0xffff)
                        {
                            path += filePosInfo.dwComponentNr.ToString().PadLeft(8, '0') + "/";
                        }
                    }
                }
                path += "LONGNAME.ARG";
                Log.Info("Alneza::RenameFolder " + filePosInfo.dwFolderNr + " " + filePosInfo.dwMeasPlaceNr + " " +
                    filePosInfo.dwInstallationNr + " " + filePosInfo.dwComponentNr + " " + name + " File:" + path);
                Log.Info(path);
                MEMDIR_FILE fileInfo = new MEMDIR_FILE();
                fileInfo.dwStart = 0;
                // The payload is 42 bytes of two-byte characters: up to 20 characters, with the
                // remaining zero bytes serving as the terminator.
                fileInfo.dwNum = 20 * 2 + 2; // 20 Zeichen plus Null Terminator
                fileInfo.szName = path;

                byte[] byCommand = CommonConvertion.StructureToByteArray(fileInfo);
                byte[] byNewData = new byte[fileInfo.dwNum];
                for (int j = 0; j < byNewData.Length; j++) byNewData[j] = 0;
                int len = name.Length;
                if (len > 20) len = 20;
                // Each character is written as one byte at an even offset with the following byte
                // left zero, so the cast keeps only the low 8 bits of each char; "Hall A" fills
                // bytes 0 to 11 and leaves the rest zero.
                for (int j = 0; j < len; j++)
                    byNewData[2 * j] = (byte)name[j];
                // The command is the MEMDIR_FILE structure directly followed by the file data.
                byte[] byCommand2 = new byte[byCommand.Length + byNewData.Length];
                for (int i = 0; i < byCommand.Length; i++)
                    byCommand2[i] = byCommand[i];
                for (int i = 0; i < byNewData.Length; i++)
                    byCommand2[i + byCommand.Length] = byNewData[i];

                RPC(ProcID570.MEM_DIR_WRITE, byCommand2);
            }
        }

        /// <summary>
        /// Passes the FILEPOSINFO through unchanged; the reply must carry a zero status.
        /// </summary>
        internal void DeleteProtocolFile( FILEPOSINFO filePosInfo)
        {
            Log.Info("Alneza::DeleteProtocolFile Folder:       " + filePosInfo.dwFolderNr);
            Log.Info("Alneza::DeleteProtocolFile MeasPlace:    " + filePosInfo.dwMeasPlaceNr);
            Log.Info("Alneza::DeleteProtocolFile Installation: " + filePosInfo.dwInstallationNr);
            Log.Info("Alneza::DeleteProtocolFile Component:    " + filePosInfo.dwComponentNr);
            Log.Info("Alneza::DeleteProtocolFile Protocol:     " + filePosInfo.dwProtNr);
            if (!_isConnected) ThrowError(DeviceError.NoConnection);

            lock (lockObj)
            {
                byte[] byData = RPC(ProcID570.MEM_PROT_DELETE, CommonConvertion.StructureToByteArray(filePosInfo));
                CheckResult(byData);
            }
        }

        /// <summary>
        /// Builds the path without a trailing slash, unlike the paths in SearchOneDirectory and
        /// RenameFolder, and removes files and subdirectories because bFilesOnly is 0. The path is
        /// built before the connection check.
        /// </summary>
        internal void DeleteFolder(FILEPOSINFO filePosInfo)
        {
            string path = "meas/" + filePosInfo.dwFolderNr.ToString().PadLeft(8, '0');
            if (filePosInfo.dwMeasPlaceNr != 0xffff)
            {
                path += "/" + filePosInfo.dwMeasPlaceNr.ToString().PadLeft(8, '0');
                if (filePosInfo.dwInstallationNr != 0xffff)
                {
                    path += "/" + filePosInfo.dwInstallationNr.ToString().PadLeft(8, '0');
                    if (filePosInfo.dwComponentNr != 0xffff)
                    {
                        path += "/" + filePosInfo.dwComponentNr.ToString().PadLeft(8, '0');
                    }
                }
            }
            Log.Info("Alneza::DeleteFolder " + path);
            MEMDIR_REMOVE dirFormat = new MEMDIR_REMOVE();
            dirFormat.bFilesOnly = 0;
            dirFormat.szDirName = path;

            if (!_isConnected) ThrowError(DeviceError.NoConnection);

            lock (lockObj)
            {
                RPC(ProcID570.MEM_DIR_REMOVE, CommonConvertion.StructureToByteArray(dirFormat));
            }
        }

        /// <summary>
        /// Creates a directory from FILEPOSINFO levels down to the first 0xffff and returns false
        /// when the device reports a non-zero status. A missing or short reply throws instead.
        /// </summary>
        internal bool MakeFolder(FILEPOSINFO filePosInfo)
        {
            lock (lockObj)
            {
                string path = "meas/" + filePosInfo.dwFolderNr.ToString().PadLeft(8, '0');
                if (filePosInfo.dwMeasPlaceNr != 0xffff)
                {
                    path += "/" + filePosInfo.dwMeasPlaceNr.ToString().PadLeft(8, '0');
                    if (filePosInfo.dwInstallationNr != 0xffff)
                    {
                        path += "/" + filePosInfo.dwInstallationNr.ToString().PadLeft(8, '0');
                        if (filePosInfo.dwComponentNr != 0xffff)
                        {
                            path += "/" + filePosInfo.dwComponentNr.ToString().PadLeft(8, '0');
                        }
                    }
                }
                Log.Info("Alneza::MakeFolder " + path);
                byte[] byName = Codepage.StringToAscii(path, 437);

                if (!_isConnected) ThrowError(DeviceError.NoConnection);

                byte[] byData = RPC(ProcID570.MEM_DIR_MAKE, byName);
                if (byData == null) ThrowError(DeviceError.InvalidResponse);
                if (byData.Length < 4) ThrowError(DeviceError.InvalidResponse);
                if (BitConverter.ToUInt32(byData, 0) != 0)  return false;
                return true;
            }
        }

        /// <summary>
        /// Describes the live channels in the same order and with the same filtering as
        /// GetOnlineValues, so the two lists line up index by index. In DensityCheck a synthetic
        /// "p0" channel is put at index 0 first, and it later takes its precision and unit from the
        /// PressureDifference channel.
        /// </summary>
        public List<IOnlineChannel> GetOnlineChannels()
        {
            if (!_isConnected) ThrowError(DeviceError.NoConnection);
            lock (lockObj)
            {
                List<IOnlineChannel> channels = new List<IOnlineChannel>();
                byte[] byData = RPC(ProcID570.GET_VIEWCHANVALS, null);
                if (byData == null)
                {
                    ThrowError(DeviceError.InvalidResponse);
                }
                else
                {
                    if (byData.Length < 1)
                        ThrowError(DeviceError.InvalidResponse);

                    if (_actualUIMode == UIMode.DensityCheck)
                    {
                        IOnlineChannel onlineChannel = new OnlineChannel();
                        onlineChannel.Name = "p0";
                        onlineChannel.Precision = 0;
                        onlineChannel.Unit = Unit.bar;
                        channels.Add(onlineChannel);
                    }

                    int length = byData[0];
                    bool isGradF = false;
                    for (int i = 0; i < length; i++)
                    {
                        // Field offsets inside one record; for record 2 the record starts at 1 +
                        // 52 = 53 and its value at 58.
                        Connector connector = (Connector)byData[1 + SizeViewVal * i];
                        ViewChannelID viewChannelID = (ViewChannelID)BitConverter.ToUInt32(byData, 1 + SizeViewVal * i + 1);
                        float value = BitConverter.ToSingle(byData, 1 + SizeViewVal * i + 5);
                        ushort unit = BitConverter.ToUInt16(byData, 1 + SizeViewVal * i + 9);
                        int precision = (int)byData[1 + SizeViewVal * i + 11];
                        // The 16-bit string ID is stored low byte first at +24 and +25; a non-zero
                        // ID means the device supplies its own channel name.
                        int ids = byData[1 + SizeViewVal * i + 24] + 256 * byData[1 + SizeViewVal * i + 25];
                        if (unit == (ushort)Unit.GradF) isGradF = true;

                        ViewIdent570 ident = GetOnlineViewIdent(_actualUIMode, viewChannelID, connector, i);
                        Log.Info(string.Format("{0} Connector: {1} Ident: {2} Value: {3} Unit: {4} Precision: {5} IDS: {6}",
                            i, connector, viewChannelID, value, unit, precision, ids));
                        if (ident != ViewIdent570.Invalid)
                        {
                            IOnlineChannel onlineChannel = new OnlineChannel();

                            // This default name is always replaced, either by the device string or
                            // by the localized ident name.
                            string name = "Channel" + (i + 1);
                            if (ids != 0)
                            {
                                byte[] byIds = new byte[2];
                                byIds[0] = byData[1 + SizeViewVal * i + 24];
                                byIds[1] = byData[1 + SizeViewVal * i + 25];
                                // The device returns the name as two-byte characters, so the reply
                                // length is halved to get the character count.
                                byte[] byAscii = RPC(ProcID570.GET_STRINGFROMIDS, byIds);
                                name = ConvertByteToString(byAscii, 0, byAscii.Length / 2);
                            }
                            else
                            {
                                name = GetViewIdentName(ident, isGradF);
                            }
                            onlineChannel.Name = name;
                            // A precision byte above 128 is read as signed, so 254 becomes -2.
                            onlineChannel.Precision = precision > 128 ? precision - 256 : precision;
                            onlineChannel.Unit = (Unit)unit;
                            channels.Add(onlineChannel);
                            if (viewChannelID == ViewChannelID.PressureDifference && (_actualUIMode == UIMode.DensityCheck))
                            {
                                channels[0].Precision = onlineChannel.Precision;
                                channels[0].Unit = onlineChannel.Unit;
                            }
                            Log.Info(string.Format("{0} Connector: {1} Ident: {2} Value: {3} Unit: {4} Precision: {5} IDS: {6}",
                                i, connector, viewChannelID, value, unit, precision, ids));
                        }
                    }
                }
                Log.Info(delegate (FormatMessageHandler m) { m("number of online channels " + channels.Count, new object[] { }); });
                return channels;
            }
        }

        /// <summary>
        /// Returns a fixed code for each UI mode. For any other mode the getter also sets
        /// _actualUIMode to PressureTemperature, so the online channel mapping afterwards uses that
        /// mode.
        /// </summary>
        public override int OnlineType
        {
            get 
            {
                switch (_actualUIMode)
                {
                    case UIMode.DensityCheck: return 5101;
                    case UIMode.Vacuum: return 5102;
                    case UIMode.PressureCompressor: return 5103;
                    case UIMode.CurrentCompressor: return 5104;
                    case UIMode.Efficiency: return 5105;
                    default: _actualUIMode = UIMode.PressureTemperature; return 5100;
                }
            }
        }

        /// <summary>
        /// The first rule that matches wins, and any combination not listed returns Invalid, which
        /// makes both online methods and ReadProtocol drop the channel. Connector 0 is tested
        /// through a byte cast. In DensityCheckFin the position in the list matters as well: a
        /// pressure at position 2 is P2 and a temperature at position 3 is TEnd, while the same
        /// kinds elsewhere are P1 and TStart.
        /// </summary>
        private ViewIdent570 GetOnlineViewIdent(UIMode uiMode, ViewChannelID channelID, Connector connector, int channelNr)
        {
            switch (uiMode)
            {
                case UIMode.PressureTemperature:
                    if ((channelID == ViewChannelID.Pressure) && (byte)connector == 0x00) return ViewIdent570.EvacuationPressure;
                    if ((channelID == ViewChannelID.Pressure) && (connector == Connector.PressureIntHigh)) return ViewIdent570.LiquefactionPressure;
                    if ((channelID == ViewChannelID.TempDewPoint) && (byte)connector == 0x00) return ViewIdent570.Dewpoint;
                    if ((channelID == ViewChannelID.TempDewPoint) && (connector == Connector.PressureIntHigh)) return ViewIdent570.Dewpoint;
                    if ((channelID == ViewChannelID.TempBubblePoint) && (byte)connector == 0x00) return ViewIdent570.BubblePoint;
                    if ((channelID == ViewChannelID.TempBubblePoint) && (connector == Connector.PressureIntHigh)) return ViewIdent570.BubblePoint;

                    if ((channelID == ViewChannelID.Temp) && (connector == Connector.MiniDINLow)) return ViewIdent570.T1;
                    if ((channelID == ViewChannelID.Temp) && (connector == Connector.MiniDINHigh)) return ViewIdent570.T2;
                    if ((channelID == ViewChannelID.TempSuperHeating) && (connector == Connector.MiniDINLow)) return ViewIdent570.SuperHeating;
                    if ((channelID == ViewChannelID.TempSuperHeating) && (byte)connector == 0x00) return ViewIdent570.SuperHeating;
                    if ((channelID == ViewChannelID.TempSuperHeating) && (connector == Connector.PressureIntHigh)) return ViewIdent570.SuperHeating;
                    if ((channelID == ViewChannelID.TempSupercooling) && (connector == Connector.MiniDINHigh)) return ViewIdent570.SuperCooling;
                    if ((channelID == ViewChannelID.TempSupercooling) && (byte)connector == 0x00) return ViewIdent570.SuperCooling;
                    if ((channelID == ViewChannelID.TempSupercooling) && (connector == Connector.PressureIntHigh)) return ViewIdent570.SuperCooling;
                    if ((channelID == ViewChannelID.TempDifference) && (connector == Connector.MiniDINHigh)) return ViewIdent570.DeltaT;
                    if ((channelID == ViewChannelID.Temp) && (connector == Connector.MinDIN3)) return ViewIdent570.Temperature;
                    if ((channelID == ViewChannelID.CurrentExtern) && (connector == Connector.SemiI)) return ViewIdent570.Current;
                    if ((channelID == ViewChannelID.Pressure) && (connector == Connector.ExternalPressure)) return ViewIdent570.PressureExtern;
                    break;

                case UIMode.DensityCheck:
                    if ((channelID == ViewChannelID.Pressure) && (connector == Connector.PressureIntHigh)) return ViewIdent570.Pressure;
                    if ((channelID == ViewChannelID.PressureDifference) && ((byte)connector == 0x00)) return ViewIdent570.PDiff;
                    if ((channelID == ViewChannelID.PressureDifference) && (connector == Connector.PressureIntHigh)) return ViewIdent570.PDiff;
                    if ((channelID == ViewChannelID.Temp) && (connector == Connector.MiniDINHigh)) return ViewIdent570.Temperature;
                    break;

                case UIMode.DensityCheckFin:
                    if ((channelID == ViewChannelID.Pressure) && (connector == Connector.PressureIntHigh) && (channelNr != 2)) return ViewIdent570.P1;
                    if ((channelID == ViewChannelID.Temp) && (connector == Connector.MiniDINHigh) && (channelNr != 3)) return ViewIdent570.TStart;
                    if ((channelID == ViewChannelID.Pressure) && (connector == Connector.PressureIntHigh) && (channelNr == 2)) return ViewIdent570.P2;
                    if ((channelID == ViewChannelID.Temp) && (connector == Connector.MiniDINHigh) && (channelNr == 3)) return ViewIdent570.TEnd;
                    if ((channelID == ViewChannelID.PressureDifference) && (connector == Connector.PressureIntHigh)) return ViewIdent570.PDiff;
                    if ((channelID == ViewChannelID.TimeDensCheck) && (connector == Connector.Virtual)) return ViewIdent570.Time;
                    break;

                case UIMode.Vacuum:
                    if ((channelID == ViewChannelID.PressureVC) && (connector == Connector.InternalVacuum)) return ViewIdent570.EvacuationPressure;
                    if ((channelID == ViewChannelID.TempDewPointVacuum) && (connector == Connector.InternalVacuum)) return ViewIdent570.Dewpoint;
                    if ((channelID == ViewChannelID.PressureVacuum) && (connector == Connector.Virtual)) return ViewIdent570.VirtualEvacuationPressure;
                    if ((channelID == ViewChannelID.TempDewPointVacuum) && (connector == Connector.Virtual)) return ViewIdent570.VirtualDewpoint;
                    break;

                case UIMode.PressureCompressor:
                    if ((channelID == ViewChannelID.Pressure) && connector == Connector.ExternalPressure) return ViewIdent570.PressureExtern;
                    if ((channelID == ViewChannelID.PressureDifference) && connector == Connector.ExternalPressure) return ViewIdent570.PDiff;
                    if ((channelID == ViewChannelID.Pressure) && (byte)connector == 0x00) return ViewIdent570.Pressure;
                    break;

                case UIMode.CurrentCompressor:
                    if ((channelID == ViewChannelID.CurrentExtern) && (connector == Connector.SemiI)) return ViewIdent570.Current;
                    break;

                case UIMode.Efficiency:
                    if ((channelID == ViewChannelID.Temp) && (connector == Connector.MiniDINLow)) return ViewIdent570.T1;
                    if ((channelID == ViewChannelID.Temp) && (connector == Connector.MiniDINHigh)) return ViewIdent570.T2;
                    if ((channelID == ViewChannelID.COP) && (connector == Connector.MiniDINLow)) return ViewIdent570.COP;
                    if ((channelID == ViewChannelID.HeatPower) && (connector == Connector.MiniDINLow)) return ViewIdent570.HeatPower;
                    break;
            }


            return ViewIdent570.Invalid;
        }

        /// <summary>
        /// The two mode tables differ only for T1, T2, Dewpoint, BubblePoint, SuperCooling and
        /// SuperHeating. Idents found in neither fall to the shared table, and any ident not named
        /// there comes back as its enum name.
        /// </summary>
        private String GetViewIdentName(ViewIdent570 viewIdent, bool isGradF)
        {
            ResourceManager resources = ResourceHandler.GetResourceManager();
            if (isGradF)
            {
                switch (viewIdent)
                {
                    case ViewIdent570.T1: return Localize.GetText(resources, "Ident.T1");
                    case ViewIdent570.T2: return Localize.GetText(resources, "Ident.T2");
                    case ViewIdent570.Temperature: return Localize.GetText(resources, "Ident.Temperature");
                    case ViewIdent570.DeltaT: return Localize.GetText(resources, "Ident.DTTemp");
                    case ViewIdent570.Dewpoint: return Localize.GetText(resources, "Ident.Ev");
                    case ViewIdent570.BubblePoint: return Localize.GetText(resources, "Ident.Co");
                    case ViewIdent570.SuperCooling: return Localize.GetText(resources, "Ident.tsc");
                    case ViewIdent570.SuperHeating: return Localize.GetText(resources, "Ident.tsh");
                    case ViewIdent570.LiquefactionPressure: return Localize.GetText(resources, "Ident.LiquefactionPressure");
                    case ViewIdent570.EvacuationPressure: return Localize.GetText(resources, "Ident.EvacuationPressure");
                    case ViewIdent570.VirtualEvacuationPressure: return Localize.GetText(resources, "Ident.VirtualEvacuationPressure");
                    case ViewIdent570.VirtualDewpoint: return Localize.GetText(resources, "Ident.VirtualDewpoint");
                }
            }
            else
            {
                switch (viewIdent)
                {
                    case ViewIdent570.T1: return Localize.GetText(resources, "Ident.toh");
                    case ViewIdent570.T2: return Localize.GetText(resources, "Ident.tcu");
                    case ViewIdent570.Temperature: return Localize.GetText(resources, "Ident.Temperature");
                    case ViewIdent570.DeltaT: return Localize.GetText(resources, "Ident.DTTemp");
                    case ViewIdent570.Dewpoint: return Localize.GetText(resources, "Ident.Dewpoint");
                    case ViewIdent570.BubblePoint: return Localize.GetText(resources, "Ident.BubblePoint");
                    case ViewIdent570.SuperCooling: return Localize.GetText(resources, "Ident.SuperCooling");
                    case ViewIdent570.SuperHeating: return Localize.GetText(resources, "Ident.SuperHeating");
                    case ViewIdent570.LiquefactionPressure: return Localize.GetText(resources, "Ident.LiquefactionPressure");
                    case ViewIdent570.EvacuationPressure: return Localize.GetText(resources, "Ident.EvacuationPressure");
                    case ViewIdent570.VirtualEvacuationPressure: return Localize.GetText(resources, "Ident.VirtualEvacuationPressure");
                    case ViewIdent570.VirtualDewpoint: return Localize.GetText(resources, "Ident.VirtualDewpoint");
                }
            }
            switch (viewIdent)
            {
                case ViewIdent570.TStart: return Localize.GetText(resources, "Ident.T1");
                case ViewIdent570.TEnd: return Localize.GetText(resources, "Ident.T2");
                case ViewIdent570.Pressure: return Localize.GetText(resources, "Ident.Pressure");
                case ViewIdent570.PressureExtern: return Localize.GetText(resources, "Ident.PressureExtern");
                case ViewIdent570.PDiff: return Localize.GetText(resources, "Ident.PDiff");
                case ViewIdent570.P1: return Localize.GetText(resources, "Ident.P1");
                case ViewIdent570.P2: return Localize.GetText(resources, "Ident.P2");
                case ViewIdent570.Current: return Localize.GetText(resources, "Ident.Current");
                case ViewIdent570.COP: return Localize.GetText(resources, "Ident.COP");
                case ViewIdent570.HeatPower: return Localize.GetText(resources, "Ident.HeatPower");
                case ViewIdent570.Time: return Localize.GetText(resources, "Ident.Time");
            }
            return viewIdent.ToString();
        }

        /// <summary>
        /// Reads one snapshot of live values without checking _isConnected or taking lockObj; the
        /// _iInCommand flag in RPC is its only serialization. Records are decoded and filtered like
        /// GetOnlineChannels so values match channels by index.
        /// </summary>
        public List<IOnlineValue> GetOnlineValues()
        {
            List<IOnlineValue> list = new List<IOnlineValue>();

            byte[] byData = RPC(ProcID570.GET_VIEWCHANVALS, null);
            if (byData == null)
            {
                ThrowError(DeviceError.InvalidResponse);
            }
            else
            {
                if (byData.Length < 1)
                    ThrowError(DeviceError.InvalidResponse);

                // In DensityCheck slot 0 mirrors the synthetic p0 channel of GetOnlineChannels;
                // its value is replaced with _p0 once the PressureDifference record is handled.
                if (_actualUIMode == UIMode.DensityCheck)
                {
                    IOnlineValue onlineValue = new OnlineValue();
                    onlineValue.MeasError = 0;
                    onlineValue.MeasValueType = MeasValueType.IsFloat;
                    onlineValue.ValueAsFloat = 47.11f;
                    list.Add(onlineValue);
                }

                int length = byData[0];
                for (int i = 0; i < length; i++)
                {
                    Connector connector = (Connector)byData[1 + SizeViewVal * i];
                    ViewChannelID viewChannelID = (ViewChannelID)BitConverter.ToUInt32(byData, 1 + SizeViewVal * i + 1);
                    float value = BitConverter.ToSingle(byData, 1 + SizeViewVal * i + 5);
                    // The same four bytes are read both as a float and as an integer. Error states
                    // come as the integer bit patterns 128 to 133 and 138; any other pattern is
                    // taken as a float reading.
                    uint errorCode = BitConverter.ToUInt32(byData, 1 + SizeViewVal * i + 5);
                    ushort unit = BitConverter.ToUInt16(byData, 1 + SizeViewVal * i + 9);
                    int precision = (int)byData[1 + SizeViewVal * i + 11];
                    ViewIdent570 ident = GetOnlineViewIdent(_actualUIMode, viewChannelID, connector, i);
                    if (ident != ViewIdent570.Invalid)
                    {
                        IOnlineValue onlineValue = new OnlineValue();
                        switch ((int)errorCode)
                        {
                            case 128:
                                onlineValue.MeasError = MeasError.Fail;
                                onlineValue.MeasValueType = MeasValueType.Invalid;
                                break;
                            case 129:
                                onlineValue.MeasError = MeasError.underrange;
                                onlineValue.MeasValueType = MeasValueType.Invalid;
                                break;
                            case 130:
                                onlineValue.MeasError = MeasError.overrange;
                                onlineValue.MeasValueType = MeasValueType.Invalid;
                                break;
                            case 131:
                                onlineValue.MeasError = MeasError.NotAvailable;
                                onlineValue.MeasValueType = MeasValueType.Invalid;
                                break;
                            case 132:
                                onlineValue.MeasError = MeasError.Overflow;
                                onlineValue.MeasValueType = MeasValueType.Invalid;
                                break;
                            case 133:
                                onlineValue.MeasError = MeasError.Underflow;
                                onlineValue.MeasValueType = MeasValueType.Invalid;
                                break;
                            case 138:
                                onlineValue.MeasError = MeasError.SensorBreakage;
                                onlineValue.MeasValueType = MeasValueType.Invalid;
                                break;
                            default:
                                onlineValue.MeasError = 0;
                                onlineValue.MeasValueType = MeasValueType.IsFloat;
                                onlineValue.ValueAsFloat = value;
                                break;
                        }
                        list.Add(onlineValue);
                        if ((_actualUIMode == UIMode.DensityCheck) && (viewChannelID == ViewChannelID.PressureDifference))
                        {
                            // Latches the first PressureDifference reading after StartOnline and
                            // keeps reporting it in slot 0 until StartOnline resets _p0 to NaN.
                            if (float.IsNaN(_p0)) _p0 = value;
                            list[0].ValueAsFloat = _p0;
                        }

                        // The delegate gets its own copy of the index, because a for-loop variable
                        // is shared by every closure created in the loop.
                        int ii = i;
                        Log.Info(delegate(FormatMessageHandler m) { m(
                            string.Format("{0} {1} {2} {3} {4} {5}", ii, viewChannelID, value, unit, precision, errorCode), new object[] { }); });
                    }
                }
            }
            return list;
        }

        public override int GetMinOnlineCycle()
        {
            return 1; // Sekunden
        }

        /// <summary>
        /// Resets the density-check reference and, in DensityCheck mode, switches the device's
        /// density check on. A failed RPC is ignored, and the online state is marked ready either
        /// way. It locks on this instance, not on lockObj.
        /// </summary>
        public override void StartOnline()
        {
            Log.Info(delegate(FormatMessageHandler m) { m("Alneza::StartOnline", new object[] { }); });
            _p0 = float.NaN;
            if (_actualUIMode == UIMode.DensityCheck)
            {
                lock (this)
                {
                    byte[] byData = new byte[1];
                    byData[0] = (byte)1; //On
                    try
                    {
                        RPC(ProcID570.SET_DENSITYCHECKMODE, byData);
                    }
                    catch { }
                }
            }
            _isOnlineReady = true;
        }

        /// <summary>
        /// Clears the ready flag before switching density check off, so callers that poll
        /// IsOnlineReady stop first; errors from the device are ignored.
        /// </summary>
        public override void StopOnline()
        {
            Log.Info(delegate(FormatMessageHandler m) { m("Alneza::StopOnline", new object[] { }); });
            _isOnlineReady = false;
            if (_actualUIMode == UIMode.DensityCheck)
            {
                lock (this)
                {
                    byte[] byData = new byte[1];
                    byData[0] = (byte)0; //Off

                    try
                    {
                        RPC(ProcID570.SET_DENSITYCHECKMODE, byData);
                    }
                    catch {}
                }
            }
       }

        public override bool IsOnlineReady()
        {
            return _isOnlineReady;
        }

        /// <summary>
        /// Der Normalpruckmodus der im obbera 570 eingestellt ist
        /// </summary>
        public PressureMode NormalPressureMode
        {
            get
            {
                Log.Info(delegate(FormatMessageHandler m) { m("Alneza::get_NormalPressureMode", new object[] { }); });
                if (!_isConnected) ThrowError(DeviceError.NoConnection);

                lock (lockObj)
                {
                    // Reply byte 31 is block byte 27 of the UserSettingsMisc block, after the
                    // 4-byte status.
                    byte[] byCommand = ReadEepID(EEPOffset.EEP_USER, EEPID570.UserSettingsMisc, 34);
                    CheckResult(byCommand);
                    if (byCommand.Length != 38) ThrowError(DeviceError.InvalidResponse);

                    PressureMode mode = (PressureMode)byCommand[31];
                    Log.Info(delegate(FormatMessageHandler m) { m("Pressure mode " + mode, new object[] { }); });
                    return mode;
                }
            }
            set
            {
                Log.Info(delegate(FormatMessageHandler m) { m("Alneza::set_NormalPressureMode " + value, new object[] { }); });
                if (!_isConnected) ThrowError(DeviceError.NoConnection);

                lock (lockObj)
                {
                    byte[] byRec = ReadEepID(EEPOffset.EEP_USER, EEPID570.UserSettingsMisc, 34);
                    CheckResult(byRec);
                    if (byRec.Length != 38) ThrowError(DeviceError.InvalidResponse);

                    // Writes the block back only when the stored byte differs from the requested
                    // mode, which saves an EEPROM write for an unchanged value.
                    if (byRec[31] != (int)value)
                    {
                        byte[] byData = new byte[34];
                        for (int i = 0; i < 34; i++) byData[i] = byRec[i + 4];

                        byData[27] = (byte)value;

                        if (!WriteEepID(EEPOffset.EEP_USER, EEPID570.UserSettingsMisc, byData))
                            ThrowError(DeviceError.InvalidResponse);
                    }
                }
            }
        }

        /// <summary>
        /// Der Vakuumpruckmodus der im obbera 570 eingestellt ist
        /// </summary>
        public PressureMode VacuumPressureMode
        {
            get
            {
                Log.Info(delegate(FormatMessageHandler m) { m("Alneza::get_VacuumPressureMode", new object[] { }); });
                if (!_isConnected) ThrowError(DeviceError.NoConnection);

                lock (lockObj)
                {
                    // Reply byte 32 is block byte 28 of the UserSettingsMisc block; unlike the
                    // normal mode setter, the setter for this one writes on every call.
                    byte[] byCommand = ReadEepID(EEPOffset.EEP_USER, EEPID570.UserSettingsMisc, 34);
                    CheckResult(byCommand);
                    if (byCommand.Length != 38) ThrowError(DeviceError.InvalidResponse);

                    PressureMode mode = (PressureMode)byCommand[32];
                    Log.Info(delegate(FormatMessageHandler m) { m("Vacuum Pressure mode " + mode, new object[] { }); });
                    return mode;
                }
            }
            set
            {
                Log.Info(delegate(FormatMessageHandler m) { m("Alneza::set_VacuumPressureMode " + value, new object[] { }); });
                if (!_isConnected) ThrowError(DeviceError.NoConnection);

                lock (lockObj)
                {
                    byte[] byRec = ReadEepID(EEPOffset.EEP_USER, EEPID570.UserSettingsMisc, 34);
                    CheckResult(byRec);
                    if (byRec.Length != 38) ThrowError(DeviceError.InvalidResponse);

                    byte[] byData = new byte[34];
                    for (int i = 0; i < 34; i++) byData[i] = byRec[i + 4];
                    byData[28] = (byte)value;

                    if (!WriteEepID(EEPOffset.EEP_USER, EEPID570.UserSettingsMisc, byData))
                        ThrowError(DeviceError.InvalidResponse);
                }
            }
        }


        #region IPrinterText Members

        public int GetPrintTextNumber()
        {
            return MaxPrintTextNumber;
        }

        public int MaxPrintTextLength
        {
            get
            {
                // Reports 24 characters as the limit to callers; the stored slot itself holds up
                // to 30 characters plus a terminator.
                return 24;
            }
        }

        public string GetPrintText(int iLine)
        {
            NValidate.Framework.Demand
                .That(iLine, "iLine").IsGreaterThanOrEqualTo(0);
            NValidate.Framework.Demand
                .That(iLine, "iLine").IsLessThan(MaxPrintTextNumber);

            Log.Info(delegate(FormatMessageHandler m) { m("Alneza::GetPrintText", new object[] { }); });
            if (!_isConnected) ThrowError(DeviceError.NoConnection);

            lock (lockObj)
            {
                byte[] byRec = ReadEepID(EEPOffset.EEP_USER, EEPID570.PrinterSetting, 31 * 2 * 4);
                if (byRec == null) ThrowError(DeviceError.InvalidResponse);
                if (byRec.Length != 252) ThrowError(DeviceError.InvalidResponse);
                uint opcode = BitConverter.ToUInt32(byRec, 0);
                if (opcode != 0) ThrowError(DeviceError.InvalidResponse);

                string text = ConvertByteToString(byRec, 4 + (31 * 2) * iLine, 30);
                return text;
            }
        }

        public void SetPrintText(int iLine, string strText)
        {
            NValidate.Framework.Demand
                .That(iLine, "iLine").IsGreaterThanOrEqualTo(0);
            NValidate.Framework.Demand
                .That(iLine, "iLine").IsLessThan(MaxPrintTextNumber);

            Log.Info(delegate(FormatMessageHandler m) { m("Alneza::SetPrintText", new object[] { }); });
            if (!_isConnected) ThrowError(DeviceError.NoConnection);

            lock (lockObj)
            {
                // Read-modify-write of the whole block, so the three other lines keep their text;
                // the new text goes at 62 * iLine without the status offset.
                byte[] byRec = ReadEepID(EEPOffset.EEP_USER, EEPID570.PrinterSetting, 31 * 2 * 4);
                if (byRec == null) ThrowError(DeviceError.InvalidResponse);
                if (byRec.Length != 252) ThrowError(DeviceError.InvalidResponse);
                uint opcode = BitConverter.ToUInt32(byRec, 0);
                if (opcode != 0) ThrowError(DeviceError.InvalidResponse);

                byte[] byData = new byte[31 * 2 * 4];
                for (int i = 0; i < 248; i++) byData[i] = byRec[i + 4];

                ConvertStringToByte(byData, (31 * 2) * iLine, 30, strText);

                if (!WriteEepID(EEPOffset.EEP_USER, EEPID570.PrinterSetting, byData))
                    ThrowError(DeviceError.InvalidResponse);
            }
        }

        /// <summary>
        /// Encodes up to iMaxLen characters as two bytes each, low byte first, followed by a
        /// two-byte zero terminator. A null string writes only the terminator. With iMaxLen 30 the
        /// text and terminator take 62 bytes, exactly one printer slot. Writing the terminator past
        /// the end of the array is swallowed.
        /// </summary>
        private void ConvertStringToByte(byte[] byData, int iStart, int iMaxLen, string strText)
        {
            if (strText == null)
            {
                byData[iStart] = 0;
                byData[iStart + 1] = 0;
                return;
            }
            int iLen = strText.Length;
            // ggf eine Längenbegrenzung durchführen
            if (iLen > iMaxLen) iLen = iMaxLen;

            for (int i = 0; i < iLen; i++)
            {
                char c = strText[i];
                int icode = Convert.ToInt32(c);
                byData[iStart + i * 2] = (byte)(icode & 0xFF);
                byData[iStart + i * 2 + 1] = (byte)((icode >> 8) & 0xFF);
            }

            // string mit 0 abschliessen
            try
            {
                byData[iStart + iLen * 2] = 0;
                byData[iStart + iLen * 2 + 1] = 0;
            }
            catch { }

        }

        /// <summary>
        /// Decodes two-byte characters from iStart until a zero character, iMaxLen characters or
        /// the end of the array, whichever comes first. Running off the array is swallowed, and
        /// whatever was decoded so far is returned.
        /// </summary>
        private string ConvertByteToString(byte[] byData, int iStart, int iMaxLen)
        {
            string strResult = string.Empty;

            try
            {
                for (int i = 0; i < iMaxLen; i++)
                {
                    char value = BitConverter.ToChar(byData, iStart + i * 2);
                    if (value == 0) break;
                    strResult += value;
                }
            }
            catch { }

            return strResult;
        }
        #endregion

        #region IProbeType Members

        /// <summary>
        /// Der Sondentyp
        /// </summary>
        public ProbeTypes Probe
        {
            get
            {
                Log.Info(delegate(FormatMessageHandler m) { m("Alneza::get_Probe", new object[] { }); });
                if (!_isConnected) ThrowError(DeviceError.NoConnection);

                lock (lockObj)
                {
                    // The first reply byte is cast straight to ProbeTypes; any further bytes are
                    // ignored.
                    byte[] byRec = RPC(ProcID570.GET_PROBEFACTOR, null);
                    if (byRec == null) ThrowError(DeviceError.InvalidResponse);
                    if (byRec.Length < 1) ThrowError(DeviceError.InvalidResponse);

                    ProbeTypes factor = (ProbeTypes)byRec[0];
                    return factor;
                }
            }
            set
            {
                Log.Info(delegate(FormatMessageHandler m) { m("Alneza::set_Probe", new object[] { }); });
                if (!_isConnected) ThrowError(DeviceError.NoConnection);

                lock (lockObj)
                {
                    byte[] byData = new byte[1];
                    byData[0] = (byte)value;
                    byte[] byRec = RPC(ProcID570.SET_PROBEFACTOR, byData);
                    CheckResult(byRec);
                }
            }
        }
        #endregion

        #region IRefrigeratns Members

        public bool IsH2OUsed()
        {
            return true;
        }

        public bool IsAmmoniakAllowed()
        {
            return false;
        }

        /// <summary>
        /// Copies the 127 definition bytes of one EEPROM reply, after its 4-byte status, into slot
        /// i of a packed refrigerant table laid out like the Refrigerants getter builds it. The
        /// zero term adds nothing, so slot i starts at 4 + 129 * i; slot 2 starts at 262.
        /// </summary>
        public void ReadOneRefrigerantFromByteArray570(byte[] byData, int i, byte[] byRef)
        {
            if (byRef == null) ThrowError(DeviceError.InvalidResponse);
            if (byRef.Length != 131) ThrowError(DeviceError.InvalidResponse);
            if (BitConverter.ToInt32(byRef, 0) != 0) ThrowError(DeviceError.InvalidResponse);

            for (int j = 0; j < 127; j++)
                byData[j + 0 * (127 + 2) + 4 + i * 129] = byRef[j + 4];
        }

        /// <summary>
        /// Takes slot i + 1 of a packed table, matching the setter's layout where slot 0 holds the
        /// entry written last; i = 0 reads from offset 133.
        /// </summary>
        public void WriteOneRefrigerantToByteArray570(byte[] value, int i, byte[] byNewRef)
        {
            for (int j = 0; j < 127; j++)
                byNewRef[j] = value[j + 0 * (127 + 2) + 4 + (i + 1) * 129];
        }

        public virtual int NumberOfAllowedRefrigerants
        {
            get
            {
                Log.Info(delegate(FormatMessageHandler m) { m("Alneza::get_NumberOfAllowedRefrigerants570 " + 
                    42, new object[] { }); });
                // Same cap of 42 that the Refrigerants getter and setter apply.
                return 42;
            }
        }

        /// <summary>
        /// Der Liste der definierten Kältemittel
        /// </summary>
        public byte[] Refrigerants
        {
            get
            {
                Log.Info(delegate(FormatMessageHandler m) { m("Alneza::get_Refrigerants", new object[] { }); });
                if (!_isConnected) ThrowError(DeviceError.NoConnection);

                lock (lockObj)
                {
                    // The EEPROM stores the count as the ID of the last used slot. Its index in
                    // _refrigerantsIDs570 plus one gives the count, and an ID not in the list is
                    // rejected.
                    byte[] byData = ReadEepID(EEPOffset.EEP_REF, EEPID570.NoOfRefrigerants, 2);
                    if (byData == null) ThrowError(DeviceError.InvalidResponse);
                    if (byData.Length != 6) ThrowError(DeviceError.InvalidResponse);

                    EEPID570 ident = (EEPID570)BitConverter.ToUInt16(byData, 4);

                    int maxRef = -1;
                    for (int i = 0; i < _refrigerantsIDs570.Length; i++)
                    {
                        if (_refrigerantsIDs570[i] == ident)
                        {
                            maxRef = i + 1;
                            break;
                        }
                    }

                    Log.Info(delegate(FormatMessageHandler m) { m("actual number of refrigerants: " + maxRef, new object[] { }); });
                    if (maxRef < 0) ThrowError(DeviceError.InvalidResponse);

                    if (maxRef > 42) maxRef = 42;

                    // Table layout: byte 0 the count, byte 2 the record size 129, then count
                    // records of 129 bytes, of which the first 127 are filled and the last 2 stay
                    // zero. Ten refrigerants give 4 + 1290 = 1294 bytes.
                    byte[] byRef = new byte[4 + ((127 + 2) * maxRef)];
                    byRef[0] = (byte)(maxRef);
                    byRef[1] = 0;
                    byRef[2] = (byte)(127 + 2);
                    byRef[3] = 0;
                    for (int i = 0; i < maxRef; i++)
                    {
                        try
                        {
                            byte[] byRes = ReadEepID(EEPOffset.EEP_REF, _refrigerantsIDs570[i], 127);
                            if (byRes == null) ThrowError(DeviceError.InvalidResponse);
                            if (byRes.Length != 131) ThrowError(DeviceError.InvalidResponse);
                            if (BitConverter.ToInt32(byRes, 0) != 0) ThrowError(DeviceError.InvalidResponse);

                            for (int j = 0; j < 127; j++)
                                byRef[j + i * (127 + 2) + 4] = byRes[j + 4];
                        }
                        catch (Exception ex)
                        {
                            Log.Debug(delegate(FormatMessageHandler m) { m("Alneza::get_Refrigerants exception " + ex.Message, new object[] { }); });
                            continue;
                        }
                    }
                    return byRef;
                }
            }
            set
            {
                Log.Info(delegate(FormatMessageHandler m) { m("Alneza::set_Refrigerants", new object[] { }); });
                if (!_isConnected) ThrowError(DeviceError.NoConnection);

                lock (lockObj)
                {
                    // Raises the transport timeout to 5000 ms for the many EEPROM writes and
                    // restores it before the RAM sync.
                    int timeout = _obberaProtokoll.Transactor.InitialTimeout;
                    _obberaProtokoll.Transactor.InitialTimeout = 5000; // alneza braucht bis zu 4 sec bei Refresh

                    // The table must have a 4-byte header, a record size of 129 and a length of
                    // exactly 4 + count * 129 for the count given. The count is then capped at 42,
                    // and zero is rejected.
                    if (value.Length < 4) ThrowError(DeviceError.InvalidValue);
                    int numberOfRefrigerants = BitConverter.ToInt16(value, 0);
                    int sizeOfOneRefrigerant = BitConverter.ToInt16(value, 2);
                    if (sizeOfOneRefrigerant != 127 + 2) ThrowError(DeviceError.InvalidValue);
                    if (value.Length != 4 + numberOfRefrigerants * sizeOfOneRefrigerant) ThrowError(DeviceError.InvalidValue);
                    if (numberOfRefrigerants > 42) numberOfRefrigerants = 42;
                    if (numberOfRefrigerants == 0) ThrowError(DeviceError.InvalidValue);

                    Log.Info(delegate(FormatMessageHandler m) { m("number of refrigerants: " + numberOfRefrigerants, new object[] { }); });

                    // 4.2.1 Kaeltemitteltabelle schreiben 
                    // anzahl kaeltemittel
                    byte[] byData = new byte[2];
                    // Writes the count in the same form the getter reads it: the EEPROM ID of the
                    // last slot used. Three refrigerants store the ID of Refrigerant3.
                    ushort id = (ushort)_refrigerantsIDs570[numberOfRefrigerants - 1];
                    byData[0] = (byte)(id & 0xFF);
                    byData[1] = (byte)((id >> 8) & 0xFF);

                    if (!WriteEepID(EEPOffset.EEP_REF, EEPID570.NoOfRefrigerants, byData))
                        ThrowError(DeviceError.InvalidResponse);

                    // Builds the 512-byte index block: byte 0 the count, then 10-byte entries at 2
                    // + 10 * k, each a 16-bit ID followed by 8 name bytes. For k up to count - 2
                    // the name comes from incoming slot k + 1, starting 10 bytes into that record.
                    byte[] byData2 = new byte[512];
                    for (int i = 0; i < byData2.Length; i++) byData2[i] = 0;
                    byData2[0] = (byte)(numberOfRefrigerants);
                    for (int i = 0; i < numberOfRefrigerants - 1; i++)
                    {
                        ushort ident = (ushort)_refrigerantsIDs570[i];
                        byData2[2 + 10 * i] = (byte)(ident & 0xFF);
                        byData2[2 + 10 * i + 1] = (byte)((ident >> 8) & 0xFF);
                        for (int j = 0; j < 8; j++)
                            byData2[2 + 10 * i + 2 + j] = value[j + 129 * (i + 1) + 14];
                    }
                    // '?' im Namen des ersten Eintrags durch '-' ersetzen
                    for (int i = 0; i < 20; i++)
                    {
                        if (value[i + 4] == 0x3F) value[i + 4] = 0x2D;
                    }
                    // The last index entry gets the last slot's ID and the first eight bytes of
                    // incoming slot 0; with three refrigerants it sits at offset 22.
                    ushort ident2 = (ushort)_refrigerantsIDs570[numberOfRefrigerants - 1];
                    byData2[2 + 10 * (numberOfRefrigerants - 1) + 0] = (byte)(ident2 & 0xFF);
                    byData2[2 + 10 * (numberOfRefrigerants - 1) + 1] = (byte)((ident2 >> 8) & 0xFF);
                    for (int i = 0; i < 8; i++)
                        byData2[2 + 10 * (numberOfRefrigerants - 1) + 2 + i] = value[i + 4];

                    if (!WriteEepID(EEPOffset.EEP_REF, EEPID570.InfoRefrigerant, byData2))
                        ThrowError(DeviceError.InvalidResponse);

                    // 4.2.2 Definitionsdaten aller anderen Kaeltemittel schreiben 
                    Log.Info("write all refrigerants");
                    // Incoming slot k + 1 is written to EEPROM ID k, so the EEPROM order differs
                    // from the incoming order: slot 0 goes last. The getter returns EEPROM order.
                    for (int i = 0; i < numberOfRefrigerants - 1; i++)
                    {
                        byte[] byRef = new byte[127];
                        for (int j = 0; j < 127; j++)
                            byRef[j] = value[j + 4 + 129 * (i + 1)];
                        byte[] byName = new byte[10];
                        for (int j = 0; j < 10; j++) byName[j] = byRef[j];
                        Log.Info("Refrigerant " + Codepage.CP437ToString(byName));

                        if (!WriteEepID(EEPOffset.EEP_REF, _refrigerantsIDs570[i], byRef))
                            ThrowError(DeviceError.InvalidResponse);
                    }
                    // letztes Kaeltemittel (immer NoRefrigerant) schreiben 
                    byte[] byData3 = new byte[127];
                    for (int i = 0; i < 127; i++)
                        byData3[i] = value[i + 4];
                    byte[] byName3 = new byte[10];
                    for (int j = 0; j < 10; j++) byName3[j] = byData3[j];
                    Log.Info("Refrigerant (NoRefrigerant) " + Codepage.CP437ToString(byName3));

                    if (!WriteEepID(EEPOffset.EEP_REF,
                        _refrigerantsIDs570[numberOfRefrigerants - 1], byData3))
                        ThrowError(DeviceError.InvalidResponse);

                    // 4.2.4 Aktives Kaeltemittel setzen 
                    byte[] byData4 = new byte[4];
                    byData4[0] = (byte)(numberOfRefrigerants - 1);
                    byData4[1] = 0;
                    ushort id2 = (ushort)_refrigerantsIDs570[numberOfRefrigerants - 1];
                    byData4[2] = (byte)(id2 & 0xFF);
                    byData4[3] = (byte)((id2 >> 8) & 0xFF);

                    if (!WriteEepID(EEPOffset.EEP_REF, EEPID570.SetRefrigerant, byData4))
                        ThrowError(DeviceError.InvalidResponse);

                    _obberaProtokoll.Transactor.InitialTimeout = timeout;
                }

                // 4.3 RAM Speicher synchronisieren 
                SynchronizeRAM();
            }
        }
        #endregion

        #region Constructors/Destructors

        /// <summary>
        /// Constructors only set up state and never talk to the device; Connect must be called
        /// before any device member.
        /// </summary>
        public Alneza()
        {
            InternalConstruct(string.Empty);
        }

        public Alneza(string serialNumber)
        {
            InternalConstruct(serialNumber);
        }

        /// <summary>
        /// A new ObberaProtokoll is created with no transport attached; Connect supplies it.
        /// </summary>
        private void InternalConstruct(string serialNumber)
        {
            Log.Info(delegate(FormatMessageHandler m) { m("Alneza Constructor", new object[] { }); });
            _ftdiUsb = null;
            _isConnected = false;
            _baudrate = 57600;
            _serialNumber = serialNumber;
            _iInCommand = 0;
            _timeLastCommand = System.DateTime.Now;
            _lastPressMode = 0;
            _isOnlineReady = false;
            _obberaProtokoll = new ObberaProtokoll();
            Log.Info(delegate(FormatMessageHandler m) { m("Alneza Constructor end", new object[] { }); });
        }

        /// <summary>
        /// Only stores the serial number; it takes effect on the next Connect.
        /// </summary>
        public override void SerialNumberToConnect(string serialNumber)
        {
            _serialNumber = serialNumber;
        }

        /// <summary>
        /// The steps run in a fixed order: drop any old connection, find and open the device by
        /// serial number, confirm its identity, enter slave mode, and only then set _isConnected.
        /// If a later step throws, the opened transport stays in _ftdiUsb with _isConnected false,
        /// and the Disconnect at the start of the next Connect disposes it.
        /// </summary>
        public override void Connect()
        {
             lock (lockObj)
             {
                Log.Info("Alneza::Connect");
                //vorher trennen, falls noch verbunden
                Disconnect();
                Log.Info(delegate(FormatMessageHandler m) { m(
                    "Trying to connect to obbera 570 with serial number " + _serialNumber, new object[] { }); });

                _actualUIMode = UIMode.PressureTemperature; // Default
                _isOnlineReady = false;

                _ftdiUsb = new FTDIUSB(false);
                _ftdiUsb.InitialTimeout = 2000;
                _ftdiUsb.ReceiveTimeout = 2000;
                // passenden obbera 570 finden 
                string[] ser = null;
                // Enumeration is tried up to 10 times, 50 ms apart, and stops at the first
                // non-null result.
                for(int iCount = 0; iCount < 10; iCount++)
                {
                     ser = _ftdiUsb.GetSerialNumbers(33,
                         (int)_baudrate);
                     if (ser != null) break;
                     System.Threading.Thread.Sleep(50);
                }

                if (ser == null)
                {
                    Log.Info("no devices found"); 
                    ThrowError(DeviceError.NoConnection);
                }

                bool bFoundSerial = false;
                // The serial number must match a listed device exactly; an empty stored serial
                // number only matches an empty listed one.
                for (int i = 0; i < ser.Length; i++)
                    if (ser[i] == _serialNumber) bFoundSerial = true;

                if (!bFoundSerial)
                {
                    Log.Info("Alneza::Connect failed: Serial number not found"); 
                    ThrowError(DeviceError.NoConnection);
                }

                int iRet = _ftdiUsb.OpenBySerialNumber(_serialNumber);
                if (iRet != 0)
                {
                    Log.Info("Alneza::Connect failed: cannot open FTDI driver");
                    ThrowError(DeviceError.NoConnection);
                }

                _obberaProtokoll.Transactor = _ftdiUsb;
                _obberaProtokoll.Transactor.InitialTimeout = 9000;
                _obberaProtokoll.Transactor.ReceiveTimeout = 2000;
                Log.Info("obbera 570 USB connection opened");

                // testen , ob es auch ein obbera 570 ist

                _iInCommand = 0;
                // The identity probe uses a short 300 ms initial timeout so that a silent device
                // fails fast; the regular timeout is restored right after.
                int savetimeout = _obberaProtokoll.Transactor.InitialTimeout;
                _obberaProtokoll.Transactor.InitialTimeout = 300;
                byte[] byData = _obberaProtokoll.TransceiveData(new byte[1] { 66 }, 1);
                _obberaProtokoll.Transactor.InitialTimeout = savetimeout;
                Log.Info("GET_IDENT");
                DumpBuffer(byData);

                if (byData == null) ThrowError(DeviceError.NoConnection);

                byte[] byData2 = _obberaProtokoll.ExtractData(byData);
                if (byData2 == null) ThrowError(DeviceError.InvalidResponse);

                // The identity payload must be exactly two bytes holding 570; any other value
                // means a different device type.
                if (byData2.Length != 2)
                    ThrowError(DeviceError.InvalidResponse);

                if (BitConverter.ToUInt16(byData2, 0) != 570)
                    ThrowError(DeviceError.OtherObberaDevice);

                // Reads the UI mode and operation state before switching to slave mode and can
                // throw DEVICE_RESET_REQUIRED, in which case _isConnected stays false.
                SetSlaveMode(true);

                _isConnected = true;
            }
        }

        public override bool IsConnected
        {
            get { return _isConnected; }
        }

        /// <summary>
        /// Most replies start with a 4-byte status that must be zero; a missing reply, a shorter
        /// reply or a non-zero status is rejected with its own message.
        /// </summary>
        private void CheckResult(byte[] byResult)
        {
            if (byResult == null)
                ThrowError(DeviceError.InvalidResponse, "return code is null");
            if (byResult.Length < 4) 
                ThrowError(DeviceError.InvalidResponse, "less than 4 bytes returned");
            if (BitConverter.ToUInt32(byResult, 0) != 0)
                ThrowError(DeviceError.InvalidResponse, "return code is not zero");
        }

        // wExp ist beim 570 immer 0
        protected byte[] RPC(ProcID570 procID, byte[] byOptParamter)
        {
            if (_obberaProtokoll == null)
            {
                Log.Info("Alneza::RPC _obberaProtokoll is null"); 
                return null;
            }
            // Spins in 10 ms steps until it can set the busy flag from 0 to 1, so only one
            // exchange is on the wire at a time, even from callers that do not hold lockObj.
            while (Interlocked.CompareExchange(ref _iInCommand, 1, 0) == 1)
            {
                Log.Info("Alneza::RPC waiting ...");
                System.Threading.Thread.Sleep(10);
            }
            int len = 9;
            if (byOptParamter != null) len += byOptParamter.Length;
            byte[] byData = new byte[len];
            byData[0] = 79;
            byData[1] = 0;
            byData[2] = 0;
            byData[3] = 0;
            byData[4] = 0;
            byData[5] = 0;
            byData[6] = 0;
            byData[7] = (byte)(((ushort)procID) & 0xFF);
            byData[8] = (byte)((((ushort)procID) >> 8) & 0xFF);

            if (byOptParamter != null)
                for (int i = 0; i < byOptParamter.Length; i++)
                    byData[9 + i] = byOptParamter[i];

            Log.Info(delegate(FormatMessageHandler m) { m("Code " + procID, new object[] { }); });
            DumpBuffer(byData);

            byte[] byReceive = _obberaProtokoll.TransceiveData(byData, len);
            DumpBuffer(byReceive);

            _timeLastCommand = DateTime.Now;
            // Clears the busy flag once the exchange has returned.
            Interlocked.Exchange(ref _iInCommand, 0);
            return byReceive;
        }

        public override DeviceType DeviceType
        {
            get { return DeviceType.alneza; }
        }

        #endregion
        #region Interne Funktionen 

        /// <summary>
        /// Joins the two 32-bit halves into a 64-bit count of 100 ns ticks, the unit TimeSpan uses,
        /// and adds it to the epoch set in the code. High 1 and low 0 give 4294967296 ticks, about
        /// 429.5 seconds after the epoch. If the sum leaves the DateTime range the epoch itself is
        /// returned, and the result has unspecified kind with no time zone conversion.
        /// </summary>
        private DateTime FiletimeToDateTime(FILETIME570 fileTime)
        {
            DateTime obberaSinceDateOfCreation = new DateTime(1601, 1, 1);
            try
            {
                Int64 zeit = (Int64)((Int64)fileTime.dwHighDateTime * (Int64)4294967296) + (Int64)fileTime.dwLowDateTime;
                TimeSpan tmspan = new TimeSpan(zeit);
                obberaSinceDateOfCreation += tmspan;
                return obberaSinceDateOfCreation;
            }
            catch (Exception) { }
            return obberaSinceDateOfCreation;

        }

        /// <summary>
        /// Trennt die Verbindung
        /// </summary>
        public override void Disconnect()
        {
            Log.Info(delegate(FormatMessageHandler m) { m("Alneza::Disconnect", new object[] { }); });
            if (_isConnected)
            {
                SetSlaveMode(false);
            }
            if (_ftdiUsb != null)
            {
                _ftdiUsb.Dispose();
                _ftdiUsb = null;
            }
            _isConnected = false;
        }

        #endregion


        /// <summary>
        /// When entering slave mode, first refreshes _actualUIMode from the device and refuses with
        /// DEVICE_RESET_REQUIRED if the device is measuring, in operation state 4, or online in
        /// DensityCheck; the slave command is not sent then. A missing or empty state reply skips
        /// the check. Leaving slave mode only sends the switch byte.
        /// </summary>
        private void SetSlaveMode(bool bMode)
        {
            Log.Info(delegate(FormatMessageHandler m) { m("Alneza::SetSlaveMode " + bMode, new object[] { }); });
            if(bMode)
            {
                byte[] byRec = RPC(ProcID570.GET_UIMODE, null);
                if (byRec == null) ThrowError(DeviceError.InvalidResponse);
                if (byRec.Length < 1) ThrowError(DeviceError.InvalidResponse);
                _actualUIMode = (UIMode)byRec[0];
                Log.Info("actual UI mode " + _actualUIMode);

                byte[] byState = RPC(ProcID570.GET_OPERATION, null);
                if (byState != null && byState.Length > 0)
                {
                     switch (byState[0])
                     {
                        case (byte)OperationState.Measure:
                            ThrowError(DeviceError.DEVICE_RESET_REQUIRED);
                            break;
                        case (byte)OperationState.Online:
                            if(_actualUIMode == UIMode.DensityCheck)
                            {
                                ThrowError(DeviceError.DEVICE_RESET_REQUIRED);
                            }
                            break;
                        case 4:
                            ThrowError(DeviceError.DEVICE_RESET_REQUIRED);
                            break;
                     }
                }
            }

            byte[] byData = new byte[1];
            byData[0] = bMode ? (byte)1 : (byte)0;
            RPC(ProcID570.SET_SLAVEMODE, byData);
        }

        /// <summary>
        /// Reads the pressure status byte. When it differs from the last one seen,
        /// SetSlaveMode(true) runs again to pick up a new UI mode, and it may throw
        /// DEVICE_RESET_REQUIRED. Values 1 to 3 map to pressure warnings; 0 and any other value
        /// fall through to the vacuum-mode check and then OK.
        /// </summary>
        public override InstrumentErrorState InstrumentErrorState
        {
            get 
            {
                lock (lockObj)
                {
                    if (!_isConnected) ThrowError(DeviceError.NoConnection);

                    byte[] byData = RPC(ProcID570.GET_PRESSTATUS, null);
                    if (byData == null)
                    {
                        // Set to a different value before throwing, so that a later normal status
                        // of 0 to 3 compares unequal and triggers the slave-mode refresh.
                        _lastPressMode = (byte)47;
                        ThrowError(DeviceError.InvalidResponse);
                    }
                    if (byData.Length != 1)
                    {
                        _lastPressMode = (byte)48;
                        ThrowError(DeviceError.InvalidResponse);
                    }
                    if (byData[0] != _lastPressMode)
                    {
                        _lastPressMode = byData[0];
                        SetSlaveMode(true);
                    }
                    switch (byData[0])
			        {
                        case (byte)0: break;
                        case (byte)1: return InstrumentErrorState.PressureWarning;
                        case (byte)2: return InstrumentErrorState.PressureOverrange;
                        case (byte)3: return InstrumentErrorState.PressureRefrigerantWarning;
			        }
                    if (_actualUIMode == UIMode.Vacuum)
                        return InstrumentErrorState.VacuumMode;
                    return InstrumentErrorState.OK;
                }
            }
        }

        /// <summary>
        /// Sends one zero byte with SET_SYNC_SETTINGS; the reply must carry a zero status. The
        /// Refrigerants setter calls it after writing the table.
        /// </summary>
        public override void SynchronizeRAM()
        {
            Log.Info(delegate(FormatMessageHandler m) { m("Alneza::SynchronizeRAM", new object[] { }); });
            if (!_isConnected) ThrowError(DeviceError.NoConnection);

            lock (lockObj)
            {
                byte[] byData = new byte[1];
                byData[0] = (byte)0;
                byte[] byCommand = RPC(ProcID570.SET_SYNC_SETTINGS, byData);
                CheckResult(byCommand);
            }
        }

        /// <summary>
        /// Sends the quantity as a two-byte parameter; the reply is exactly the 16-bit unit with no
        /// status prefix.
        /// </summary>
        private Unit GetPhysValUnit(PhysVal physVal)
        {
            Log.Info(delegate(FormatMessageHandler m) { m("Alneza::GetPhysValUnit", new object[] { }); });
            if (!_isConnected) ThrowError(DeviceError.NoConnection);

            lock (lockObj)
            {
                byte[] byData = new byte[2];
                byData[0] = (byte)physVal;
                byData[1] = 0;
                byte[] byRec = RPC(ProcID570.GET_PHYSVALUNIT, byData);
                if (byRec == null) ThrowError(DeviceError.InvalidResponse);
                if (byRec.Length != 2) ThrowError(DeviceError.InvalidResponse);
                Unit unit = (Unit)BitConverter.ToUInt16(byRec, 0);
                Log.Info(delegate(FormatMessageHandler m) { m(
                    "Alneza::GetPhysValUnit return unit " + unit, new object[] { }); });
                return unit;
            }
        }

        /// <summary>
        /// Parameters are the quantity as 16 bits followed by the unit, low byte first. The
        /// transport timeout is raised to 5000 ms for this call only, and the 4-byte reply status
        /// must be zero.
        /// </summary>
        private void SetPhysValUnit(PhysVal physVal, Unit unit)
        {
            Log.Info(delegate(FormatMessageHandler m) { m(
                "Alneza::SetPhysValUnit " + physVal + " " + unit, new object[] { }); });
            if (!_isConnected) ThrowError(DeviceError.NoConnection);

            lock (lockObj)
            {
                byte[] byData = new byte[2 * 2];
                byData[0] = (byte)physVal;
                byData[1] = 0;
                ushort u = (ushort)unit;
                byData[2] = (byte)(u & 0xff);
                byData[3] = (byte)((u >> 8) & 0xff);
                int savetimeout = _obberaProtokoll.Transactor.InitialTimeout;
                _obberaProtokoll.Transactor.InitialTimeout = 5000;
                byte[] byRec = RPC(ProcID570.SET_PHYSVALUNIT, byData);
                _obberaProtokoll.Transactor.InitialTimeout = savetimeout;
                if (byRec == null) ThrowError(DeviceError.InvalidResponse);
                if (byRec.Length != 4) ThrowError(DeviceError.InvalidResponse);
                uint ret = BitConverter.ToUInt32(byRec, 0);
                if (ret != 0) ThrowError(DeviceError.InvalidResponse);
            }
        }

        /// <summary>
        /// Überprüft, ob das Gerät noch verbunden ist
        /// </summary>
        public override void IsAlive()
        {
            // Only checks the connection flag and waits until the lock is free; it sends nothing
            // to the device.
            if (!_isConnected) ThrowError(DeviceError.NoConnection);
            lock (lockObj)
            {
            }
        }

        /// <summary>
        /// Das gerade eingestellte Kälteemittel (vom Gerät ausgelesen)
        /// </summary>
        public override string ActualRefrigerant
        {
            get
            {
                Log.Info(delegate(FormatMessageHandler m) { m("Alneza::get_ActualRefrigerant", new object[] { }); });
                if (!_isConnected) ThrowError(DeviceError.NoConnection);
                lock (lockObj)
                {
                    // Reads up to 9 reply bytes, one character each by direct code, and stops at
                    // the first zero byte.
                    byte[] byRec = RPC(ProcID570.GET_ACT_REF, null);
                    if (byRec == null) ThrowError(DeviceError.InvalidResponse);
                    string result = string.Empty;
                    for (int i = 0; i < 9; i++)
                    {
                        if (byRec[i] == 0x000) break;
                        result += (char)byRec[i];
                    }
                    return result;
                }
            }
        }

        /// <summary>
        /// Der Wert des Druckmodi (vom Geänt ausgelesen)
        /// </summary>
        public override int PressureMode
        {
            // Returns 0 for bar and 1 for psi, the inverse of the device's own encoding;
            // GetPressureMode does the mapping.
            get
            {
                Log.Info(delegate(FormatMessageHandler m) { m("Alneza::get_PressureMode", new object[] { }); });
                ProcID570 procID = ProcID570.GET_PRESSUREMODE;
                return GetPressureMode(procID);
            }
            set
            {
                Log.Info(delegate(FormatMessageHandler m) { m("Alneza::set_PressureMode " + value, new object[] { }); });
                if (!_isConnected) ThrowError(DeviceError.NoConnection);
                lock (lockObj)
                {
                    // Reads the current device byte first and sends SET_PRESSUREMODE only when it
                    // differs. Value 0 maps to device byte 1 and any other value to 0, so asking
                    // for 0 while the device reports 0 sends 1.
                    byte[] byCommand = RPC(ProcID570.GET_PRESSUREMODE, null);
                    if (byCommand == null) ThrowError(DeviceError.InvalidResponse);

                    byte[] byData = new byte[1];
                    switch (value)
                    {
                        case 0: // bar
                            byData[0] = (byte)1;
                            break;
                        case 1: // psi 
                        default:
                            byData[0] = (byte)0;
                            break;
                    }
                    if (byCommand[0] != byData[0])
                    {
                        byte[] byRec = RPC(ProcID570.SET_PRESSUREMODE, byData);
                        CheckResult(byRec);
                    }
                }
            }
        }

        /// <summary>
        /// Der Wert des Vakuumdruckmodi (vom Gerät ausgelesen)
        /// </summary>
        public override int VacuumMode
        {
            get
            {
                Log.Info(delegate(FormatMessageHandler m) { m("Alneza::get_VacuumPressureMode", new object[] { }); });
                ProcID570 procID = ProcID570.GET_VACUUMMODE;
                return GetPressureMode(procID);
            }
        }

        /// <summary>
        /// Maps device byte 0 to 1 and device byte 1 to 0; any other byte is rejected as an invalid
        /// response.
        /// </summary>
        private int GetPressureMode(ProcID570 procID)
        {
            lock (lockObj)
            {
                if (!_isConnected) ThrowError(DeviceError.NoConnection);

                byte[] byCommand = RPC(procID, null);
                if (byCommand == null) ThrowError(DeviceError.InvalidResponse);

                // 0 = psi
                // 1 = bar
                switch (byCommand[0])
                {
                    case 0: // psi
                        return 1;
                    case 1: // bar
                        return 0;
                    default:
                        ThrowError(DeviceError.InvalidResponse); break;
                }
                return 1; // psi
            }
        }

        public override bool IsPressureModeSettable
        {
            get { return true; }
        }

        public override bool IsReadOnlyMode
        {
            get
            {
                // Read-only only while the cached UI mode is Vacuum; the cache is refreshed by
                // SetSlaveMode.
                if (_actualUIMode == UIMode.Vacuum) return true;
                return false;
            }
        }

        /// <summary>
        /// Sends an 8-byte request of four 16-bit fields, each low byte first: memory selector 0,
        /// offset, ID and read length. The raw reply, including its 4-byte status, goes back to the
        /// caller, so a 34-byte read is expected as 38 bytes.
        /// </summary>
        protected byte[] ReadEepID(EEPOffset offset, EEPID570 id, ushort length)
        {
            Log.Info(delegate(FormatMessageHandler m) { m("Alneza::ReadEepID", new object[] { }); });
            if (!_isConnected) ThrowError(DeviceError.NoConnection);

            lock (lockObj)
            {
                byte[] byData = new byte[2 * 4];

                //EEPROM
                byData[0] = (byte)(0 & 0xFF);
                byData[1] = (byte)((0 >> 8) & 0xFF);

                //EEPOffset.EEP_USER
                byData[2] = (byte)(((ushort)offset) & 0xFF);
                byData[3] = (byte)((((ushort)offset) >> 8) & 0xFF);

                //Adresse 
                byData[4] = (byte)(((ushort)id) & 0xFF);
                byData[5] = (byte)((((ushort)id) >> 8) & 0xFF);

                //read length
                byData[6] = (byte)(length & 0xFF);
                byData[7] = (byte)((length >> 8) & 0xFF);

                byte[] byCommand = RPC(ProcID570.GET_READ_EEP_ID, byData);
                if (byCommand == null) ThrowError(DeviceError.InvalidResponse);

                return byCommand;
            }
        }

        /// <summary>
        /// Uses the same four-field header with the data length as the length field, followed by
        /// the data; a 34-byte block becomes 42 parameter bytes. It returns true only when the
        /// 4-byte reply status is zero, and a missing reply or one of any other length throws.
        /// </summary>
        protected bool WriteEepID(EEPOffset offset, EEPID570 id, byte[] byData)
        {
            Log.Info(delegate(FormatMessageHandler m) { m("Alneza::WriteEepID", new object[] { }); });
            if (!_isConnected) ThrowError(DeviceError.NoConnection);

            lock (lockObj)
            {
                byte[] byCom = new byte[2 * 4 + byData.Length];

                //EEPROM
                byCom[0] = (byte)(0 & 0xFF);
                byCom[1] = (byte)((0 >> 8) & 0xFF);

                //EEPOffset.EEP_USER
                byCom[2] = (byte)(((ushort)offset) & 0xFF);
                byCom[3] = (byte)((((ushort)offset) >> 8) & 0xFF);

                //Adresse 
                byCom[4] = (byte)(((ushort)id) & 0xFF);
                byCom[5] = (byte)((((ushort)id) >> 8) & 0xFF);

                //write length
                byCom[6] = (byte)(byData.Length & 0xFF);
                byCom[7] = (byte)((byData.Length >> 8) & 0xFF);
                for (int i = 0; i < byData.Length; i++)
                    byCom[i + 8] = byData[i];

                byte[] byRec = RPC(ProcID570.SET_WRITE_EEP_ID, byCom);
                if (byRec == null) ThrowError(DeviceError.InvalidResponse);
                if (byRec.Length != 4) ThrowError(DeviceError.InvalidResponse);
                return (BitConverter.ToUInt32(byRec, 0) == 0 ? true : false);
            }
        }

        /// <summary>
        /// Disconnects only when called from Dispose, not from a finalizer; base.Dispose runs
        /// through the finally block even if Disconnect throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
             if (!_disposed)
             {
                try
                {
                    if (disposing)
                        Disconnect();
                    _disposed = true;
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }

        /// <summary>
        /// The four unit properties each make a device round trip on every access; nothing is
        /// cached.
        /// </summary>
        public Unit TemperatureUnit
        {
            get { return GetPhysValUnit(PhysVal.Temperature); }
            set { SetPhysValUnit(PhysVal.Temperature, value); }
        }
        public Unit PressureUnit
        {
            get { return GetPhysValUnit(PhysVal.Pressure); }
            set { SetPhysValUnit(PhysVal.Pressure, value); }
        }
        public Unit VacuumUnit
        {
            get { return GetPhysValUnit(PhysVal.Vacuum); }
            set { SetPhysValUnit(PhysVal.Vacuum, value); }
        }
        public Unit WeightUnit
        {
            get { return GetPhysValUnit(PhysVal.Weight); }
            set { SetPhysValUnit(PhysVal.Weight, value); }
        }
    }
}
