/*
 * Marks a class, at most once, with a settable DeviceType string.
 */
using System;

namespace Obbera.Base.StructureDescription
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class DeviceStructureAttribute : Attribute
    {
        public string DeviceType { get; set; }
    }
}
