/*
 * Extension predicates over device descriptions. Two test whether a non-null collection is empty
 * or has entries, and two match a device of known family against a serial number, the second also
 * requiring that the device is not in the NotConnected state.
 */
using System.Collections.Generic;
using Obbera.BusinessObjects.Instrument.Interfaces;
using ElnoRex.Interfaces;

namespace Obbera.BusinessObjects.Instrument
{
    public static class DeviceExtensions
    {
        /// <summary>
        /// A null collection yields false here and in InstrumentsAvailable, so null counts as
        /// neither empty nor available.
        /// </summary>
        public static bool NoInstrumentsAvailable(this ICollection<IDeviceDescription> deviceDescriptions)
        {
            return (deviceDescriptions != null && deviceDescriptions.Count == 0);
        }

        public static bool InstrumentsAvailable(this ICollection<IDeviceDescription> deviceDescriptions)
        {
            return (deviceDescriptions != null && deviceDescriptions.Count > 0);
        }


        public static bool DoesNotHaveThisSerial(this IDeviceDescription device, string serialNumber)
        {
            return (device.DeviceFamily != DeviceFamily.unknown) && (device.SerialNumber != serialNumber);
        }

        public static bool HasThisSerialAndIsConnected(this IDeviceDescription device, string serialNumber)
        {
            return (device.DeviceFamily != DeviceFamily.unknown) && (device.SerialNumber == serialNumber) && (device.ConnectionState != ConnectionState.NotConnected);
        }
    }
}
