/*
 * Builds a licensee name, a version number and a list of profile names from a license's attribute
 * dictionary. It then answers whether a given profile, or any profile an assembly declares, is in
 * that list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;

namespace Obbera.Base.Licensing
{
    public class LicenseInfo
    {
        private List<string> _profiles;

        public LicenseInfo(string name, IDictionary<string,string> licenseAttributes )
        {
            Name = name;

            string value;
            // A missing "version" key leaves Version at 0. A present key must hold a valid
            // integer, or int.Parse throws.
            bool hasValue = licenseAttributes.TryGetValue("version", out value);
            if (hasValue)
                Version = int.Parse(value);
            hasValue = licenseAttributes.TryGetValue("profile", out value);
            if (hasValue)
                SetupDefinedProfiles(value);
        }

        public string Name { get; private set; }

        private void SetupDefinedProfiles(string profiles)
        {
            // Split keeps empty entries, so "a;;b" yields three profiles, one of them empty. Later
            // matching is exact and case-sensitive.
            _profiles = new List<string>(profiles.Split(';'));
        }

        public ReadOnlyCollection<string> Profiles { get { return _profiles.AsReadOnly(); } }

        public int Version { get; private set; }

        public bool AssemblyBelongsToProfile( Assembly assembly )
        {
            List<LicenseProfileAttribute> licenseInfos = assembly.GetLicenseInfo();
            // True when at least one LicenseProfileAttribute returned for the assembly names a
            // licensed profile.
            return licenseInfos.Select(a => a.Profile).Any((profile) => _profiles.Contains(profile));
        }

        public bool IsProfileAllowed(string profile)
        {
            return _profiles.Contains(profile);
        }
    }
}
