using Obbera.Library.Measurement;

namespace ElnoRex.Interfaces
{
    /// <summary>
    /// 
    /// </summary>
    public interface IOnlineChannel
    {
        /// <summary>
        /// 
        /// </summary>
        string Name { get; set; }
        /// <summary>
        /// 
        /// </summary>
        Unit Unit { get; set; }
        /// <summary>
        /// 
        /// </summary>
        int Precision { get; set; }
    }
}
