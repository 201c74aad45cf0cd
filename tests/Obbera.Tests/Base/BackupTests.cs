/*
 * Packs a small database file into a zip with ZipStorer and reads it back with SharpZipLib's
 * ZipFile. The test checks that the entry is stored under the bare file name and that its bytes
 * are unchanged. Everything happens in a fresh temporary folder, which is deleted afterwards.
 */
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using Obbera.Base;
using Xunit;

namespace Obbera.Tests.Base
{
    public class BackupTests
    {
        [Fact]
        public void ZipStorerPacksTheDatabaseFileAsTheFullBackupDoes()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                string db = Path.Combine(dir, "Obbera.mdb");
                File.WriteAllBytes(db, new byte[] { 1, 2, 3, 4 });
                string zip = Path.Combine(dir, "FullBackup.zip");
                // The archive is read only after the zipper has been disposed, so ZipFile sees the
                // file as ZipStorer leaves it once it is closed.
                using (var zipper = new ZipStorer(File.Create(zip)))
                {
                    zipper.AddFile(File.ReadAllBytes(db), Path.GetFileName(db));
                }

                using (var file = new ZipFile(zip))
                {
                    ZipEntry entry = file.GetEntry("Obbera.mdb");
                    Assert.NotNull(entry);
                    var content = new byte[4];
                    using (Stream s = file.GetInputStream(entry)) s.Read(content, 0, 4);
                    Assert.Equal(new byte[] { 1, 2, 3, 4 }, content);
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
