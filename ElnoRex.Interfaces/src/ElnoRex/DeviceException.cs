/*
 * The error a device driver throws: the DeviceError code plus a message. Callers switch on
 * DeviceError (for example PortInUse while another program holds the USB port).
 */
using System;

namespace ElnoRex
{
    /// <summary>
    /// Exception thrown by the device drivers.
    /// </summary>
    [Serializable]
    public class DeviceException : Exception
    {
        public DeviceException(DeviceError deviceError, string message)
            : base(message)
        {
            DeviceError = deviceError;
        }

        /// <summary>
        /// The error code of the failed device operation.
        /// </summary>
        public DeviceError DeviceError { get; private set; }
    }
}
