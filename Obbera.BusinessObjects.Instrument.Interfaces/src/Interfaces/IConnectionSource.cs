namespace Obbera.BusinessObjects.Instrument.Interfaces
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Interface to get informed for changes in the device connection
    /// </summary>
    public interface IConnectionSource
    {
        /// <summary>
        /// Occurs when [connection changed].
        /// </summary>
        event EventHandler<ConnectionChangedEventArgs> ConnectionChanged;

        /// <summary>
        /// Gets the connected and disconnected instruments
        /// </summary>
        /// <returns>all available instruments</returns>
        List<IDeviceDescription> GetDeviceDescriptions();
    }
}
