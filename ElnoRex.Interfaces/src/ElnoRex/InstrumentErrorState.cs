namespace ElnoRex
{
    /// <summary>
    /// 
    /// </summary>
    public enum InstrumentErrorState
    {
        /// <summary>
        /// 
        /// </summary>
        OK = 0,
        /// <summary>
        /// 
        /// </summary>
        PressureWarning = 1,
        /// <summary>
        /// 
        /// </summary>
        PressureOverrange = 2,
        /// <summary>
        /// 
        /// </summary>
        PressureRefrigerantWarning = 3,
        /// <summary>
        /// 
        /// </summary>
        VacuumMode = 4,
        /// <summary>
        /// Indicates, that a firmwareupdate is needed for the connected device.
        /// </summary>
        FirmwareUpdateNeeded = 5
    }
}
