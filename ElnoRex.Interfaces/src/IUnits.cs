using Obbera.Library.Measurement;

namespace ElnoRex.Interfaces
{
    /// <summary>
    /// 
    /// </summary>
    public interface IUnits
    {
        /// <summary>
        /// 
        /// </summary>
        Unit TemperatureUnit { get; set; }
        /// <summary>
        /// 
        /// </summary>
        Unit PressureUnit { get; set; }
        /// <summary>
        /// 
        /// </summary>
        Unit VacuumUnit { get; set; }
        /// <summary>
        /// 
        /// </summary>
        Unit WeightUnit { get; set; }
    }
}
