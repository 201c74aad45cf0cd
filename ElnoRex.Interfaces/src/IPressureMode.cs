namespace ElnoRex.Interfaces
{
    /// <summary>
    /// Enum for pressure mode Absolut / Relative
    /// </summary>
    public enum PressureMode : byte
    {
        /// <summary>
        /// 
        /// </summary>
        Absolut = 0x0001,
        /// <summary>
        /// 
        /// </summary>
        Relative = 0x0000
    }
    /// <summary>
    /// Interface IPressureMode.
    /// </summary>
    public interface IPressureMode
    {
        /// <summary>
        /// 
        /// </summary>
        PressureMode NormalPressureMode { get; set; }
        /// <summary>
        /// 
        /// </summary>
        PressureMode VacuumPressureMode { get; set; }
    }
}
