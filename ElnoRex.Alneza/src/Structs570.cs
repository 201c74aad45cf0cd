// Structures of the obbera 570 protocol that were missing. Their fields are taken from how this
// assembly reads and writes them (Alneza.cs, AlnezaStorage.cs, HeatPumpFactors); fields the code
// never names are not known and not added, so TMEASPROGSETTINGS may be shorter than the device's.
using System;
using System.Runtime.InteropServices;

namespace ElnoRex.Alneza
{
    /// <summary>
    /// Position of a protocol or folder in the instrument memory (0xffff = level not used).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct FILEPOSINFO
    {
        public UInt32 dwFolderNr;
        public UInt32 dwMeasPlaceNr;
        public UInt32 dwInstallationNr;
        public UInt32 dwComponentNr;
        public UInt32 dwProtNr;
    }

    /// <summary>
    /// 64-bit FILETIME of the instrument (100 ns ticks since 1601-01-01).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct FILETIME570
    {
        public UInt32 dwLowDateTime;
        public UInt32 dwHighDateTime;
    }

    /// <summary>
    /// Measurement program settings of a protocol.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct TMEASPROGSETTINGS
    {
        public UInt32 dwCycle;      // measure cycle in ms
        public UInt32 dwMaxValues;
    }

    /// <summary>
    /// Heat pump factors as stored in the EEPROM (same order as HeatPumpFactors).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct EEPCOPHEATPUMPFACT
    {
        public float fPowerConsumption;
        public float fVolumeFlow;
        public float fDensityMedium;
        public float fSpecificHeatCapacity;
    }
    /// <summary>
    /// Channel header of a stored protocol, 8 bytes per channel.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct TMEMCHAN
    {
        public Connector byCon;
        public ViewChannelID dwIdent;
        public UInt16 wUnit;
        public byte byExp;          // precision exponent, signed
    }

    /// <summary>
    /// Selects a block of stored values of a protocol.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct MEMPROTSEL
    {
        public FILEPOSINFO tFilePos;
        public UInt32 dwStart;
        public UInt32 dwNum;
    }

    /// <summary>
    /// Operation state byte of GET_OPERATION. Its device codes are nowhere in the code: these
    /// values are assumed (0 = idle), not taken from the instrument.
    /// </summary>
    internal enum OperationState : byte
    {
        Measure = 1,
        Online = 2
    }
}
