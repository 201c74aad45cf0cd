/*
 * Validates a license against the embedded public key, given either as text from a reader or as a
 * file path, and keeps a LicenseInfo built from the validated name and attributes.
 */
using System.IO;
using LicensedApp.Core.Licensing.PublicKey;
using Rhino.Licensing;

namespace Obbera.Base.Licensing
{
    internal class LicenseInfoGenerator
    {
        private LicenseInfo _licenseInfo;

        public LicenseInfoGenerator(TextReader stringReader)
        {
            var validator = new StringLicenseValidator(PublicKeyReader.PublicKey, stringReader.ReadToEnd());
            DefineLicenseInfo(validator);
        }

        public LicenseInfoGenerator(string licenseFilePath)
        {
            var validator = new LicenseValidator(PublicKeyReader.PublicKey, licenseFilePath);
            DefineLicenseInfo(validator);
        }

        private void DefineLicenseInfo(AbstractLicenseValidator licenseValidator)
        {
            // Validation comes first. If AssertValidLicense throws, the constructor throws too and
            // no LicenseInfo is built.
            licenseValidator.AssertValidLicense();
            _licenseInfo = new LicenseInfo(licenseValidator.Name, licenseValidator.LicenseAttributes);
        }

        public LicenseInfo GetLicenseInfo()
        {
            return _licenseInfo;
        }
    }
}
