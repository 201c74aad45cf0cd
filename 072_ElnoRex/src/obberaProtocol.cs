namespace ElnoRex
{
    /// <summary>
    /// type for events occured on read/write with DataLogger
    /// </summary>
    public delegate void ProtocolEventHandler(object sender, ProtocolEventArgs systemChangedEvent);

    /// <summary>
    /// all used ProductIDs
    /// </summary>
    public enum ProductID
    {
        unknown = 0,
        obbera175_177 = 1,
        obbera330_335 = 2,
        obbera435_635_735 = 3,
        obbera845 = 4,
        obberaService = 5,
        obbera580 = 6,
        obbera174 = 7,
        obbera105 = 8,
        obbera556_560 = 9,
        obberaMUFUSBAdapter = 0xA,
        obbera875_880_881 = 0xB,
        Saveris = 0xC,
        obberaUSBSerialAdapter = 0xD,
        obbera350_2010_CU = 0xE,
        obbera350_2010_MB = 0xF,
        obbera340 = 0x10,
        SaverisTransportFHU = 0x11,
        SaverisTransportFHU_Update = 0x12,
        obbera174_2010 = 0x13,
        obbera330_2010 = 0x14,
        vellevia = 0x16,
        obbera882 = 0x18,
        obbera175_176_2010 = 0x19,
        alneza = 0x21,
        obbera350_2010_CU_Dev = 0x100E,
        obbera350_2010_Box_Dev = 0x100F,
        obbera330_2010_Dev = 0x1014,
        obbera350 = 0x270F,
        obsator = 0x9999
    }

    /// <summary>
    /// Operation codes for CAN structured data segments
    /// </summary>
    public enum OPCodeCAN : byte
    {
        /// <summary>
        /// Data has to put into a structured data segment 
        /// </summary>
        SET_SDSCAN = 2,
        /// <summary>
        /// Data has to be read from a structured data segment 
        /// </summary>
        GET_SDSCAN = 130
    }

    /// <summary>
    /// type for events occured on read/write with DataLogger
    /// </summary>
    public delegate void TransceiveEventHandler(object sender, TransceiveEventArgs e);
}
