namespace Obbera.BusinessObjects.Instrument.Interfaces
{
    using System;
    using Obbera.BusinessObjects.Measurement.Interfaces;
    using ElnoRex.Interfaces;

    /// <summary>
    /// Genericly gets data from devices
    /// </summary>
    public interface IOnlineManager : IDisposable
    {
        /// <summary>
        /// Gets the online.
        /// </summary>
        /// <value>The online.</value>
        IOnline Online { get; }

        /// <summary>
        /// Gets the protocol manager.
        /// </summary>
        /// <value>The protocol manager.</value>
        IProtocolManager ProtocolManager { get; }

        /// <summary>
        /// Gets the min online cyle.
        /// </summary>
        /// <value>The min online cycle.</value>
        int MinOnlinecCycle { get; }

        /// <summary>
        /// Gets the online configuration.
        /// </summary>
        /// <param name="clear">if set to <c>true</c> [clear].</param>
        void GetOnlineConfiguration(bool clear);

        /// <summary>
        /// Starts the online manager.
        /// </summary>
        /// <param name="clear">if set to <c>true</c> [clear].</param>
        void Start(bool clear);

        /// <summary>
        /// Stops the online manager.
        /// </summary> 
        void Stop();

        /// <summary>
        /// Gets a value indicating whether this instance is started.
        /// </summary>
        /// <value><c>true</c> if this instance is started; otherwise, <c>false</c>.</value>
        bool IsStarted { get; }

        /// <summary>
        /// Gets or sets the measure cycle.
        /// </summary>
        /// <value>The measure cycle.</value>
        int MeasureCycle { get; set; }

        /// <summary>
        /// Occurs when [instrument error].
        /// </summary>
        event EventHandler InstrumentError;

        /// <summary>
        /// Gets a value indicating whether [data lost state].
        /// </summary>
        /// <value><c>true</c> if [data lost state]; otherwise, <c>false</c>.</value>
        bool DataLostState { get; }

        /// <summary>
        /// Occurs when [data lost state has changed].
        /// </summary>
        event EventHandler DataLostStateChanged;
    }
}
