namespace ElnoRex.Interfaces
{
    /// <summary>
    /// Struct to hold the Heatpump faktors
    /// </summary>
    public struct HeatPumpFactors
    {
        /// <summary>
        /// Powerconsumption Coefficient
        /// </summary>
        public float fPowerConsumption;
        /// <summary>
        /// Volumeflow Coefficient
        /// </summary>
        public float fVolumeFlow;
        /// <summary>
        /// Density Coefficient
        /// </summary>
        public float fDensityMedium;
        /// <summary>
        /// Specific Heat Capacity Coefficient
        /// </summary>
        public float fSpecificHeatCapacity;
    }
}
