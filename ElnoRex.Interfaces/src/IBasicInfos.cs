/*
 * Exposes a device's clock, which can be read and set, plus its read-only name, serial number, and
 * firmware version and date.
 */
namespace ElnoRex.Interfaces
{
    using global::System;

    /// <summary>
    /// 
    /// </summary>
    public interface IBasicInfos
    {
        DateTime DateTime { get; set; }
        string Name { get; }
        string SerialNumber { get; }
        string FirmwareVersion { get; }
        DateTime FirmwareDate { get; }
    }
}
