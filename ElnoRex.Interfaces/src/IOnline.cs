using System.Collections.Generic;

namespace ElnoRex.Interfaces
{
    /// <summary>
    /// Interface Online Device
    /// </summary>
    public interface IOnline
    {
        /// <summary>
        /// Retuns OnlineChannel List.
        /// </summary>
        /// <returns>IOnlineChannel</returns>
        List<IOnlineChannel> GetOnlineChannels();
        /// <summary>
        /// Returns List of OnlineValues.
        /// </summary>
        /// <returns>IOnlineValue</returns>
        List<IOnlineValue> GetOnlineValues();
        /// <summary>
        /// Returns min cycletime for online mode.
        /// </summary>
        /// <returns>MinOnlinecycle</returns>
        int GetMinOnlineCycle();
        /// <summary>
        /// Starts online mode.
        /// </summary>
        void StartOnline();
        /// <summary>
        /// Stops online mode.
        /// </summary>
        void StopOnline();
        /// <summary>
        /// Checks if all requirements to robs online are fulfilled.
        /// </summary>
        /// <returns>true if online is allowed</returns>
        bool IsOnlineReady();

    }
}
