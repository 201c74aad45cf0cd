namespace ElnoRex.Interfaces
{
    /// <summary>
    /// 
    /// </summary>
    public interface IEnergyManager
    {
        /// <summary>
        /// 
        /// </summary>
        bool AutoOffFlag { get; set; }
        /// <summary>
        /// 
        /// </summary>
        bool BacklightFlag { get; set; }
        /// <summary>
        /// 
        /// </summary>
        string AutoOffTime { get; set; }
        /// <summary>
        /// 
        /// </summary>
        string BacklightTime { get; set; }
        /// <summary>
        /// 
        /// </summary>
        byte Brightness { get; set; }
        /// <summary>
        /// 
        /// </summary>
        void SaveEnergyManager();
    }
}
