namespace Obbera.BusinessObjects.Instrument.Interfaces
{
    /// <summary>
    /// Interface to get connection specific information for devices
    /// </summary>
    public interface IConnectionInformer : IConnectionSource
    {
        /// <summary>
        /// Occurs when [instrument error state changed].
        /// </summary>
        event InstrumentErrorStateChangedEventHandler InstrumentErrorStateChanged;

        /// <summary>
        /// Gets the current active device
        /// </summary>
        IDeviceDescription CurrentDevice { get; }

        /// <summary>
        /// Switches off the current active device.
        /// </summary>
        void SwitchOffActiveInstrument();

        /// <summary>
        /// Connects the instrument.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        void ConnectInstrument(string serialNumber);

        /// <summary>
        /// Disconnects the instrument.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        void DisconnectInstrument(string serialNumber);

        /// <summary>
        /// Disconnects all instruments.
        /// </summary>
        void DisconnectAllInstruments();
    }
}
