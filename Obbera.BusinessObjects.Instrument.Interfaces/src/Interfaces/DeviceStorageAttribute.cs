namespace Obbera.BusinessObjects.Instrument.Interfaces
{
    using System;

    /// <summary>
    /// Customized attribute for deviceStorage
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class DeviceStorageAttribute : Attribute
    {
        /// <summary>
        /// Identification string of the device
        /// </summary>
        public string DeviceType { get; set; }
    }
}
