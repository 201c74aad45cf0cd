namespace ElnoRex.Interfaces
{
    using global::System;

    /// <summary>
    /// Indicates DeviceType, which must be implemented.
    /// </summary>
    [global::System.AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class AdditionalMeasurementInfoAttribute : Attribute
    {
        /// <summary>
        /// Implemented DeviceType
        /// </summary>
        public string DeviceType { get; set; }
    }
}
