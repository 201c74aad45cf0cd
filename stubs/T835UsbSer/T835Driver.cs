// Stand-in for the obbera 835 USB driver assembly (T835UsbSer.dll); the real driver library isn't
// available here. It has the members ElnoRex.Soldalin calls and finds no device: no instrument is
// counted, none can be opened, and every transfer fails with ERR_OPEN (2). The buffer structs are
// the images Soldalin marshals, laid out in the order of their fields (the real layout is not
// known here).
using System;
using System.Runtime.InteropServices;

namespace T835UsbSer
{
    public enum T835DeviceType
    {
        TYPE_T1, TYPE_T2, TYPE_H1, T835T1, T835T2, T835H1, T810, T826_T1, T826_T2, T826_T3, T826_T4,
        T830_T1, T830_T2, T830_T3, T830_T4, T831, T836_T1, T836_T2
    }

    public static class HRESULT
    {
        public static bool SUCCEEDED(int hr)
        {
            return hr >= 0;
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T835OnlineStruct
    {
        public short _irTemp, _tcTemp, _ambientTemp, _humidity, _dewPoint, _dewPointDistance, _surfaceMoist;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T835ProtocolStruct
    {
        public short _year;
        public byte _month, _day, _hour, _minute, _second, _byTemperatureUnit, _byEmiss;
        public short _wIR, _wIR_Min, _wIR_Max, _wTC, _wAT, _wrH, _wTd, _wdeltaTd, _wdeltaTd_Min, _wdeltaTd_Max, _wrHSI, _wrHSI_Min, _wrHSI_Max;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T835ProductionDataStruct
    {
        public uint _ulProductSN, _ulPartNoSN;
        public byte _byPD_DD, _byPD_MM;
        public short _uwPD_YY, _wEmissCnt;
        public byte _byEmissCS;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public unsafe struct T835EmissivityStruct
    {
        public byte byLanguage;
        public fixed byte byLocationCode[40];
        public fixed byte byLocationMatrix[220];
        public byte byEmissValue;
    }

    public class T835Driver : IDisposable
    {
        private const int ERR_OPEN = 2;

        private T835Driver()
        {
        }

        public static int GetNumberOfDevices() { return 0; }

        public static uint Get835SerialNumber(int index) { return 0; }

        public static T835Driver OpenDevice(uint serialNumber)
        {
            throw new COMException("no obbera 835 with serial number " + serialNumber, ERR_OPEN);
        }

        public bool IsConnected { get { return false; } }
        public bool WriteProtocolsSupported { get { return false; } }
        public uint SerialNumber { get { return 0; } }
        public T835DeviceType DeviceType { get { return T835DeviceType.TYPE_T1; } }
        public string FirmwareVersion { get { return string.Empty; } }
        public DateTime SysClock
        {
            get { throw new COMException("not connected", ERR_OPEN); }
            set { throw new COMException("not connected", ERR_OPEN); }
        }

        public void StartOnlineMeasurement(byte emissivity) { }
        public void StopOnlineMeasurement() { }
        public int GetOnlineValues(byte[] buffer) { return ERR_OPEN; }
        public int T835GetLogInfo(int location, int protocol, ref int count) { return ERR_OPEN; }
        public int T835ReadConfig(byte[] buffer) { return ERR_OPEN; }
        public int T835WriteConfig(byte[] buffer) { return ERR_OPEN; }
        public int T835ReadLogData(int location, int protocol, byte[] buffer) { return ERR_OPEN; }
        public int T835WriteLogData(int location, int protocol, byte[] buffer) { return ERR_OPEN; }
        public int T835ReadLocation(int index, byte[] buffer) { return ERR_OPEN; }
        public int T835CreateLocation(byte[] buffer) { return ERR_OPEN; }
        public int T835ChangeLocation(byte index, byte[] buffer) { return ERR_OPEN; }
        public int T835DeleteLocation(int index) { return ERR_OPEN; }
        public int T835ReadEmissTable(int index, int count, byte[] buffer) { return ERR_OPEN; }
        public int T835WriteEmissTable(int index, int count, byte[] buffer) { return ERR_OPEN; }
        public int T835ReadProdInfo(int index, byte[] buffer) { return ERR_OPEN; }
        public int T835WriteProdInfo(int index, byte[] buffer) { return ERR_OPEN; }

        public void Dispose() { }
    }
}
