namespace Obbera.BusinessObjects.Instrument.Interfaces
{
    using System;
    using Obbera.Base.StructureDescription;
    using ElnoRex.Interfaces;

    /// <summary>
    /// Which state does the device has
    /// </summary>
    public enum ConnectionState
    {
        /// <summary>
        /// no connection
        /// </summary>
        NotConnected = 0,

        /// <summary>
        /// device switched off
        /// </summary>
        SwitchedOff,

        /// <summary>
        /// battery load
        /// </summary>
        BattLoading,

        /// <summary>
        /// pc connection not allowed
        /// </summary>
        PCConnectionNotAllowed,

        /// <summary>
        /// Connected to pc
        /// </summary>
        Connected,

        /// <summary>
        /// instrument not supported to operate witch DS
        /// </summary>
        NotSupported,

        /// <summary>
        /// no driver for this instrument
        /// </summary>
        Ignored,

        /// <summary>
        /// the instrument's port is used by another program
        /// </summary>
        InUse,

        /// <summary>
        /// the instrument did not answer
        /// </summary>
        DeviceNotFound
    }

    /// <summary>
    /// Contains all information about the device 
    /// </summary>
    public interface IDeviceDescription : IDisposable
    {
        /// <summary>
        /// Occurs when [connection state changed].
        /// </summary>
        event EventHandler ConnectionStateChanged;

        /// <summary>
        /// Occurs when [instrument error state changed].
        /// </summary>
        event InstrumentErrorStateChangedEventHandler InstrumentErrorStateChanged;

        /// <summary>
        /// Gets or sets the device family.
        /// </summary>
        /// <value>The device family.</value>
        DeviceFamily DeviceFamily { get; set; }

        /// <summary>
        /// Gets or sets the type of the device.
        /// </summary>
        /// <value>The type of the device.</value>
        DeviceType DeviceType { get; set; }

        /// <summary>
        /// Gets or sets the name of the device.
        /// </summary>
        /// <value>The name of the device.</value>
        string DeviceName { get; set; }

        /// <summary>
        /// Gets or sets the path.
        /// </summary>
        /// <value>The path.</value>
        string Path { get; set; }

        /// <summary>
        /// Gets or sets the device.
        /// </summary>
        /// <value>The device.</value>
        IDevice Device { get; set; }

        /// <summary>
        /// Gets or sets the name of the driver.
        /// </summary>
        /// <value>The name of the driver.</value>
        string DriverName { get; set; }

        /// <summary>
        /// Gets or sets the storage structure.
        /// </summary>
        /// <value>The storage structure.</value>
        IStructureDescription StorageStructure { get; set; }

        /// <summary>
        /// Gets or sets the state of the connection.
        /// </summary>
        /// <value>The state of the connection.</value>
        ConnectionState ConnectionState { get; set; }

        /// <summary>
        /// Gets or sets the serial number.
        /// </summary>
        /// <value>The serial number.</value>
        string SerialNumber { get; set; }

        /// <summary>
        /// Returns true if connect to the device is allowed
        /// </summary>
        bool IsSilentConnectAllowed { get; }

        /// <summary>
        /// Switches to connected.
        /// </summary>
        void SwitchToConnected();

        /// <summary>
        /// Switches to disconnected.
        /// </summary>
        void SwitchToDisconnected();

        /// <summary>
        /// Switches to switched off.
        /// </summary>
        void SwitchToSwitchedOff();

        /// <summary>
        /// Create DeviceStructureImplementation
        /// </summary>
        /// <param name="implementationType">Type of the implementation.</param>
        /// <param name="arg">The arg.</param>
        void CreateStorageStructure(Type implementationType, object[] arg);

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" /> is equal to this instance.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        bool Equals(IDeviceDescription other);

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        new bool Equals(object obj);

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object" />.
        /// </returns>
        new int GetHashCode();
    }
}
