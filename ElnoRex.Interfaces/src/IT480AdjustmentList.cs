namespace ElnoRex.Interfaces
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// 
    /// </summary>
    public interface IT480AdjustmentList
    {
        /// <summary>
        /// 
        /// </summary>
        ObservableCollection<IT480AdjustmentData> Probes { get; }
    }
}
