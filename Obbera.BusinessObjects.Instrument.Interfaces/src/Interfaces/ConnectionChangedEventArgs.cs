namespace Obbera.BusinessObjects.Instrument.Interfaces
{
    using System;

    /// <summary>
    /// Contains information for a connection changed event
    /// </summary>
    public class ConnectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionChangedEventArgs"/> class.
        /// </summary>
        public ConnectionChangedEventArgs()
        {
            this.DeviceDescription = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionChangedEventArgs"/> class.
        /// </summary>
        /// <param name="deviceDescription">The device description.</param>
        public ConnectionChangedEventArgs(IDeviceDescription deviceDescription)
        {
            this.DeviceDescription = deviceDescription;
        }

        /// <summary>
        /// Gets the description of the device whose connection changed
        /// </summary>
        public IDeviceDescription DeviceDescription
        {
            get;
            private set;
        }
    }
}
