/*
 * Defines the contract for one attached instrument. A target comes either from DevicePath or from
 * SerialNumberToConnect, the link is opened with Connect and closed with Disconnect, and as an
 * IDisposable the object should be disposed when finished. While connected it reports its
 * identity, error state and read-only status. It also raises Progress during long file transfers,
 * where handlers can set CancelRequest on the event arguments. SynchronizeRAM is the call to make
 * after such a transfer has failed.
 */
using System;

namespace ElnoRex.Interfaces
{
    /// <summary>
    /// Device interface to initiate and access Obbera devices
    /// </summary>
    public interface IDevice : IDisposable
    {
        /// <summary>
        /// Connect Instrument
        /// </summary>
        /// <returns></returns>
        void Connect();
        /// <summary>
        /// Gets the device mode.
        /// </summary>
        /// <value>The type of the device.</value>
        DeviceType DeviceType { get; }

        /// <summary>
        /// Checks is the device is connected
        /// </summary>
        /// <returns></returns>
        bool IsConnected { get; }

        /// <summary>
        /// Identify a device
        /// </summary>
        /// <returns></returns>
        ProductID ProductID { get; set; }

        /// <summary>
        /// Get instrument info for errors
        /// </summary>
        InstrumentErrorState InstrumentErrorState { get; }

        /// <summary>
        /// Gets the DevicePath (UDS, USB, COM)
        /// </summary>
        string DevicePath { get; set; }

        /// <summary>
        /// Gets the SerialNumber for the UDSDevice if no port is given
        /// </summary>
        string SerialNumber { get; }

        /// <summary>
        /// Gets the name of the attached device.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the OnlineType
        /// OnlineType = 0 --> HID command
        /// OnlineType = 1 --> UDS command
        /// OnlineType = 2 --> Obbera410 command
        /// OnlineType = 3 --> parse data of saveris device
        /// </summary>
        int OnlineType { get; }        

        /// <summary>
        /// Indicates whether the device does not allow changes or not.
        /// </summary>
        bool IsReadOnlyMode { get; }

        /// <summary>
        /// Displays the actual refrigerant if available, otherwise simply "no refrigerant"
        /// </summary>
        string ActualRefrigerant { get; }

        /// <summary>
        /// PressureMode and VacuumMode are plain ints here, unlike the byte-based PressureMode enum
        /// of IPressureMode, so a cast is needed between them. For example,
        /// (int)PressureMode.Absolut gives 1 and Relative gives 0.
        /// </summary>
        int PressureMode { get; set; }
        int VacuumMode { get; set; }
        /// <summary>
        /// Read-only, so whether the pressure mode may be changed is reported by the implementation
        /// and cannot be set by the caller.
        /// </summary>
        bool IsPressureModeSettable { get; }

        /// <summary>
        /// Disconnect the device
        /// </summary>
        void Disconnect();

        /// <summary>
        /// Start up and connect to device  with given serial number
        /// </summary>
        /// <param name="serialNumber"></param>
        void SerialNumberToConnect(string serialNumber);

        /// <summary>
        /// Checks whether the device is alive or not.
        /// </summary>
        void IsAlive();

        /// <summary>
        /// Raised to indicate the current progress value (in percent) when a quite long file transfer is processing.
        /// </summary>
        event ProgressEventHandler Progress;

        /// <summary>
        /// Once a file transfer failed on app &lt;--&gt; device, it's necessary to synchronize file system. 
        /// </summary>
        void SynchronizeRAM();
    }
}
