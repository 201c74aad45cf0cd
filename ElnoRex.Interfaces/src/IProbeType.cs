namespace ElnoRex.Interfaces
{
    /// <summary>
    /// 
    /// </summary>
    public enum ProbeTypes : byte
    {
        /// <summary>
        /// 
        /// </summary>
        Immersion = 0,  // Eintauchfühler
        /// <summary>
        /// 
        /// </summary>
        Surface = 1     // Aufschraubfühler
    }

    /// <summary>
    /// 
    /// </summary>
    public interface IProbeType
    {
        /// <summary>
        /// 
        /// </summary>
        ProbeTypes Probe { get; set; }
    }
}
