/*
 * Reads the licence profile attributes declared on an assembly, so that any loaded assembly can be
 * asked which licence profiles it carries.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Obbera.Base.Licensing
{
    public static class LicenseProfileExtensions
    {
        /// <summary>
        /// The licence profiles an assembly declares.
        /// </summary>
        public static List<LicenseProfileAttribute> GetLicenseInfo(this Assembly assembly)
        {
            // Inherited attributes are not searched, and an assembly that declares none yields an
            // empty list rather than null.
            return assembly.GetCustomAttributes(typeof(LicenseProfileAttribute), false).Cast<LicenseProfileAttribute>().ToList();
        }
    }
}
