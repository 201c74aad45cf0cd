/*
 * Maps executable names to ProgramType values and reads the database folder registered for a
 * program type under HKEY_CURRENT_USER. The Registry collection keeps xUnit from running these
 * tests in parallel with other tests in that collection.
 */
using System.IO;
using Microsoft.Win32;
using Obbera.Base;
using Obbera.DataAccess.ModelMDB;
using Xunit;

namespace Obbera.Tests.Base
{
    [Collection("Registry")]
    public class ProgramTypeTests
    {
        [Theory]
        [InlineData("EasyClimate.exe", ProgramType.EasyClimate)]
        [InlineData("easykool3.exe", ProgramType.EasyKool)]
        [InlineData("easyheat3.exe", ProgramType.EasyHeat)]
        [InlineData("Obbera.Application.exe", ProgramType.Unknown)]
        public void ProgramTypeFollowsTheExecutableName(string file, ProgramType expected)
        {
            // Matching ignores case, as the lower-case names show; an unknown name gives Unknown.
            Assert.Equal(expected, ProgramTypeProvider.FromFileName(file));
        }

        [Fact]
        public void EasyClimateFindsTheDatabaseRegisteredForEasyClimate()
        {
            const string keyName = @"Software\Obbera\EasyClimate";
            // An existing key is left untouched and only checked for a non-null folder. When no
            // key exists, the test writes one whose folder it can predict.
            bool existed = Registry.CurrentUser.OpenSubKey(keyName) != null;
            bool parentExisted = Registry.CurrentUser.OpenSubKey(@"Software\Obbera") != null;
            string folder = Path.Combine(Path.GetTempPath(), "ObberaDb");
            if (!existed)
            {
                using (var key = Registry.CurrentUser.CreateSubKey(keyName))
                {
                    // DBGetDirectoryName is expected to return this path without its file name.
                    key.SetValue("Database", Path.Combine(folder, "Obbera.mdb"));
                }
            }
            try
            {
                string dir = ModelMDB.DBGetDirectoryName(ProgramType.EasyClimate);
                Assert.NotNull(dir);
                if (!existed) Assert.Equal(folder, dir);
                // The test creates no key for EasyZone and expects null for it.
                Assert.Null(ModelMDB.DBGetDirectoryName(ProgramType.EasyZone));
            }
            finally
            {
                // Deletes only what the test created: the program key if its parent already
                // existed, otherwise the whole parent tree.
                if (!existed) Registry.CurrentUser.DeleteSubKeyTree(parentExisted ? keyName : @"Software\Obbera");
            }
        }
    }
}
