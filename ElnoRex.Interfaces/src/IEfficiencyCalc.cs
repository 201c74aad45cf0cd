namespace ElnoRex.Interfaces
{
    /// <summary>
    /// Heatpump faktors
    /// </summary>
    public interface IEfficiencyCalc
    {
        /// <summary>
        /// Get and Set the Heatpump Faktors
        /// </summary>
        HeatPumpFactors HeatPumpFactors { get; set; }
    }
}
