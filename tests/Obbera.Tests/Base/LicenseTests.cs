/*
 * Checks that License.IsValidKey returns false when the folder has no License.txt, and when the
 * file holds only a different key.
 */
using System.IO;
using Obbera.DB;
using Xunit;

namespace Obbera.Tests.Base
{
    public class LicenseTests
    {
        [Fact]
        public void IsValidKeyRefusesWithoutLicenceFileOrKey()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                Assert.False(License.IsValidKey(dir, "7f3e2d1c"));
                File.WriteAllText(Path.Combine(dir, "License.txt"), "another-key\n");
                Assert.False(License.IsValidKey(dir, "7f3e2d1c"));
            }
            finally
            {
                // Removes the temporary folder and the licence file written into it.
                Directory.Delete(dir, true);
            }
        }
    }
}
