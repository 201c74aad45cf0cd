using System.Collections.Generic;
using Obbera.Library.Measurement;
namespace ElnoRex.Interfaces
{
    /// <summary>
    /// 
    /// </summary>
    public interface IT480ProbeType
    {
        /// <summary>
        /// 
        /// </summary>
        T480ProbeTypes ProbeType { get;}
        /// <summary>
        /// 
        /// </summary>
        string LocalizedProbeTypeName { get;}
        /// <summary>
        /// 
        /// </summary>
        string Image { get;}
        /// <summary>
        /// 
        /// </summary>
        IEnumerable<Unit> AdjustmentUnits { get; }
    }
}
