/*
 * Feeds refrigerant zip files to AllKnownRefrigerants.ReadRefrigerantFile through a subclass that
 * keeps the blocks in a dictionary. A valid file stores one hex block per binary entry and makes
 * the names readable through GetAllKnownRefrigerants; an invalid one must store no block at all.
 * Each test writes its zip to one random temporary path, and xUnit disposes the class after each
 * test, deleting it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using Obbera.BusinessObjects.Refrigerants;
using Xunit;

namespace Obbera.Tests.Settings
{
    public class RefrigerantFileTests : IDisposable
    {
        private readonly string m_zip = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".zip");

        /// <summary>The catalogue with the CONFIGLONG blocks held in memory.</summary>
        private class Catalogue : AllKnownRefrigerants
        {
            public readonly Dictionary<string, string> Blocks = new Dictionary<string, string>();

            public Catalogue() : base(null) { }

            protected override string ReadBlock(string key)
            {
                string value;
                // A key that was never written reads as an empty string.
                return Blocks.TryGetValue(key, out value) ? value : string.Empty;
            }

            protected override void WriteBlock(string key, string hexBytes)
            {
                Blocks[key] = hexBytes;
            }
        }

        private static byte[] Records(params string[] names)
        {
            // Each name is written as ASCII at the start of its own fixed-size record slot; the
            // rest of the slot stays zero.
            var data = new byte[names.Length * AllKnownRefrigerants.SizeOneRefrigerant];
            for (int i = 0; i < names.Length; i++)
                Encoding.ASCII.GetBytes(names[i], 0, names[i].Length, data, i * AllKnownRefrigerants.SizeOneRefrigerant);
            return data;
        }

        private void WriteZip(params KeyValuePair<string, byte[]>[] entries)
        {
            using (var zip = new ZipOutputStream(File.Create(m_zip)))
            {
                foreach (var entry in entries)
                {
                    zip.PutNextEntry(new ZipEntry(entry.Key));
                    zip.Write(entry.Value, 0, entry.Value.Length);
                }
            }
        }

        private static KeyValuePair<string, byte[]> Entry(string name, byte[] data)
        {
            return new KeyValuePair<string, byte[]>(name, data);
        }

        public void Dispose()
        {
            File.Delete(m_zip);
        }

        [Fact]
        public void ReadRefrigerantFileStoresTheBlocksTheInstrumentPagesRead()
        {
            // Ref1 and REF2 differ in case, and a readme.txt sits beside them.
            WriteZip(Entry("Ref1.bin", Records("R134a", "R404A")), Entry("REF2.bin", Records("R717")), Entry("readme.txt", new byte[] { 1 }));
            var catalogue = new Catalogue();

            Assert.True(catalogue.ReadRefrigerantFile(m_zip));

            // Both keys are spelt Ref1 and Ref2 whatever the entry's case, and the readme makes no
            // block.
            Assert.Equal(new[] { "Refrigerants.Ref1", "Refrigerants.Ref2" }, catalogue.Blocks.Keys);
            // Blocks hold the record bytes as space-separated hex.
            Assert.StartsWith("52 31 33 34 61 00", catalogue.Blocks["Refrigerants.Ref1"]);
            // Names are listed block by block in entry order, Ref1's two before Ref2's one.
            Assert.Equal(new[] { "R134a", "R404A", "R717" }, catalogue.GetAllKnownRefrigerants());
        }

        [Theory]
        [InlineData("no zip")]
        [InlineData("no Ref1")]
        [InlineData("broken record")]
        public void AnInvalidRefrigerantFileIsRefusedAndNothingStored(string fault)
        {
            // The three faults are a file that is not a zip, a zip without Ref1, and a 100-byte
            // Common.bin of zeros beside a valid Ref1.
            if (fault == "no zip")
                File.WriteAllText(m_zip, "not a zip");
            else if (fault == "no Ref1")
                WriteZip(Entry("Ref2.bin", Records("R717")));
            else
                WriteZip(Entry("Ref1.bin", Records("R134a")), Entry("Common.bin", new byte[100]));
            var catalogue = new Catalogue();

            Assert.False(catalogue.ReadRefrigerantFile(m_zip));
            // Not even the valid Ref1 of the third case is stored, so a refused file leaves the
            // catalogue empty.
            Assert.Empty(catalogue.Blocks);
            Assert.Empty(catalogue.GetAllKnownRefrigerants());
        }
    }
}
