/*
 * Builds a table from product ID strings to device factories out of Autofac registrations tagged
 * with metadata, and creates devices by product ID on request. At construction each registration
 * is resolved once to read its metadata keys, and every key of that registration maps to one
 * shared factory. Each time that factory is called, it resolves the registration again and returns
 * its value.
 */
using System;
using System.Collections.Generic;
using Autofac.Features.Metadata;
using Obbera.BusinessObjects.Instrument.Interfaces;
using ElnoRex.Interfaces;

namespace Obbera.BusinessObjects.Instrument
{
    public class DeviceProvider : IDeviceProvider
    {
        private readonly Dictionary<string, Func<IDevice>> _deviceConstructors = new Dictionary<string, Func<IDevice>>();

        public DeviceProvider(IEnumerable<Func<Meta<IDevice>>> devices)
        {
            foreach (var device in devices)
            {
                Func<IDevice> constructor = null;
                // This resolve only reads the metadata keys; the device instances come later, from
                // the factory built below.
                var samplerProductID = device();
                foreach (var productID in samplerProductID.Metadata.Keys)
                {
                    if (constructor == null)
                    {
                        var currentDevice = device;
                        // The local copy binds the lambda to this iteration's registration, and
                        // the null check builds one factory per registration, not one per key.
                        constructor = () => currentDevice().Value;
                    }
                    // Dictionary.Add throws ArgumentException if two registrations declare the
                    // same product ID key.
                    _deviceConstructors.Add(productID, constructor);
                }
            }
        }

        public IDevice GetDevice(string productID)
        {
            // An unregistered ID falls back to the factory under key "9999"; only when that key is
            // absent as well does the call throw.
            var constructor = GetConstructor(productID) ?? GetConstructor("9999");

            if (constructor == null)
            {
                throw new ArgumentException("Unknown ProductID " + productID + "and no Unknown device available.");
            }

            return constructor();
        }

        private Func<IDevice> GetConstructor(string productID)
        {
            Func<IDevice> constructor;
            _deviceConstructors.TryGetValue(productID, out constructor);
            return constructor;
        }
    }
}
