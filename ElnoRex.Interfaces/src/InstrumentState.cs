using System;

namespace ElnoRex.Interfaces
{
    /// <summary>
    /// Enum device states
    /// </summary>
    public enum InstrumentState
    {
        /// <summary>
        /// 
        /// </summary>
        Off = 0,
        /// <summary>
        /// 
        /// </summary>
        PowerDown = 1,
        /// <summary>
        /// 
        /// </summary>
        InvalidState = 2,
        /// <summary>
        /// 
        /// </summary>
        Active = 3
    }
}
