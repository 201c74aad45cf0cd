/*
 * Tags an assembly or a class with one profile name, which LicenseInfo.AssemblyBelongsToProfile
 * compares against the licensed profiles.
 */
using System;

namespace Obbera.Base.Licensing
{
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class)]
    public class LicenseProfileAttribute : Attribute
    {
        public LicenseProfileAttribute( string profile )
        {
            Profile = profile;
        }

        public string Profile { get; private set; }
    }
}
