namespace Obbera.BusinessObjects.Instrument.Interfaces
{
    using ElnoRex.Interfaces;

    /// <summary>
    /// Provides all supported devices
    /// </summary>
    public interface IDeviceProvider
    {
        /// <summary>
        /// Gets the device.
        /// </summary>
        /// <param name="productID">The product ID.</param>
        IDevice GetDevice(string productID);
    }
}
