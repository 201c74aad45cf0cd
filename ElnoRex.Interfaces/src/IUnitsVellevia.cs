using Obbera.Library.Measurement;

namespace ElnoRex.Interfaces
{
    /// <summary>
    /// 
    /// </summary>
    public interface IUnitsVellevia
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
        Unit HumidityUnit { get; set; }
        /// <summary>
        /// 
        /// </summary>
        Unit FlowUnit { get; set; }   
        /// <summary>
        /// 
        /// </summary>
        void UpdateUnitsOnDevice();
    }
}
