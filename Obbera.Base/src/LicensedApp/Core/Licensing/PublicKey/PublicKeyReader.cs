/*
 * Reads the embedded public-key resource from this assembly as text each time PublicKey is read,
 * and returns null when no resource has that name.
 */
using System.IO;
using System.Reflection;
using System.Windows;

namespace LicensedApp.Core.Licensing.PublicKey
{
    internal static class PublicKeyReader
    {
        private const string PathToPublicKeyResource = "Obbera.Base.Licensing.PublicKey.publicKey.xml";

        public static string PublicKey
        {
            get
            {
                // A new stream is opened on every get, and nothing is cached between reads.
                var stream =
                    typeof (PublicKeyReader).Assembly.GetManifestResourceStream(PathToPublicKeyResource);
                if (stream == null)
                    return null;

                using (var sr = new StreamReader(stream))
                {
                    return sr.ReadToEnd();
                }
            }
        }
    }
}
