using System.Collections.ObjectModel;

namespace ElnoRex.Interfaces
{
    /// <summary>
    /// Interface to get list of probes.
    /// </summary>
    public interface IProbeList
    {

        /// <summary>
        /// 
        /// </summary>
        ObservableCollection<IT480Probe> Probes { get; }
    }
}
