namespace ElnoRex
{
    /// <summary>
    /// type for events occured on read/write with DataLogger
    /// </summary>
    public delegate void ProtocolEventHandler(object sender, ProtocolEventArgs systemChangedEvent);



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
