namespace ElnoRex.Interfaces
{
    /// <summary>
    /// 
    /// </summary>
    public enum MeasureMode : byte
    {
        /// <summary>
        /// 
        /// </summary>
        Normal = 0,
        /// <summary>
        /// 
        /// </summary>
        Combi = 1
    }

    // Interface
    /// <summary>
    /// 
    /// </summary>
    public interface IMeasureMode
    {
        /// <summary>
        /// 
        /// </summary>
        MeasureMode MeasureMode { get; set; }
    }
}
