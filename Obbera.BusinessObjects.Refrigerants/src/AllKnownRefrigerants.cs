/*
 * Reads and replaces the refrigerant catalogue kept in the machine configuration as
 * space-separated hex strings, one per block. Names are listed from blocks Ref1 and Ref2 by
 * splitting them into 129-byte records. An update is taken from a ZIP and checked as a whole
 * before any block is written, so a rejected file changes nothing. ReadBlock and WriteBlock are
 * the only storage access and are virtual, so a subclass can replace them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Common.Logging;
using ICSharpCode.SharpZipLib.Zip;
using Obbera.DataAccess.Interfaces;
using Obbera.DB;

namespace Obbera.BusinessObjects.Refrigerants
{
    /// <summary>
    /// The refrigerant catalogue: 129-byte records (long name in bytes 0-9, short name in 10-19)
    /// stored as space-separated hex bytes under CONFIGLONG "Refrigerants.Common", ".Ref1" and
    /// ".Ref2", the blocks the instrument pages read. An update file is a ZIP holding one entry per
    /// block, named after it (Common, Ref1, Ref2; any extension), each a whole number of records.
    /// </summary>
    public class AllKnownRefrigerants : IAllKnownRefrigerants
    {
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        public const int SizeOneRefrigerant = 129;

        private static readonly string[] Blocks = { "Common", "Ref1", "Ref2" };

        private readonly IDatabase _database;

        public AllKnownRefrigerants(IDatabase database)
        {
            _database = database;
        }

        public string[] GetAllKnownRefrigerants()
        {
            var names = new List<string>();
            // Common is not read here, so its records add no names.
            foreach (string block in new[] { "Ref1", "Ref2" })
            {
                // A missing key gives an empty string, so an unset block adds no names.
                string hex = ReadBlock("Refrigerants." + block).Trim();
                if (hex.Length == 0)
                {
                    continue;
                }
                byte[] bytes = hex.Split(' ').Select(b => Convert.ToByte(b, 16)).ToArray();
                // The loop condition drops an incomplete record at the end, e.g. 300 bytes give
                // two records and 42 bytes left over.
                for (int i = 0; i + SizeOneRefrigerant <= bytes.Length; i += SizeOneRefrigerant)
                {
                    // The name ends at the first zero byte in the record's first 10 bytes; a zero
                    // at offset 6 gives a 6-character name, and with no zero IndexOf returns -1,
                    // the length turns negative and all 10 bytes are used.
                    int length = Array.IndexOf(bytes, (byte)0, i, 10) - i;
                    names.Add(Encoding.ASCII.GetString(bytes, i, length < 0 ? 10 : length));
                }
            }
            return names.ToArray();
        }

        public bool ReadRefrigerantFile(string fileName)
        {
            var blocks = new Dictionary<string, byte[]>();
            try
            {
                using (var zip = new ZipFile(fileName))
                {
                    foreach (ZipEntry entry in zip)
                    {
                        string name = Path.GetFileNameWithoutExtension(entry.Name);
                        // Entry names are matched without their extension and ignoring case, so
                        // "ref1.bin" fills Ref1; when two entries map to the same block, the later
                        // one wins.
                        string block = Blocks.FirstOrDefault(b => b.Equals(name, StringComparison.OrdinalIgnoreCase));
                        if (!entry.IsFile || block == null)
                        {
                            continue;
                        }
                        using (var stream = zip.GetInputStream(entry))
                        using (var data = new MemoryStream())
                        {
                            stream.CopyTo(data);
                            blocks[block] = data.ToArray();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.Info(m => m("ReadRefrigerantFile {0}: {1}", fileName, e.Message));
                return false;
            }

            // Nothing is written unless every block found is whole and Ref1 is among them.
            if (!blocks.ContainsKey("Ref1") || blocks.Values.Any(b => b.Length == 0 || b.Length % SizeOneRefrigerant != 0))
            {
                Log.Info(m => m("ReadRefrigerantFile {0}: not a refrigerant file", fileName));
                return false;
            }

            // Only blocks found in the ZIP are written; the others keep their stored content.
            foreach (var block in blocks)
            {
                // Written as uppercase two-digit hex separated by spaces, the format that
                // GetAllKnownRefrigerants splits and parses.
                WriteBlock("Refrigerants." + block.Key, string.Join(" ", block.Value.Select(b => b.ToString("X2"))));
            }
            return true;
        }

        protected virtual string ReadBlock(string key)
        {
            return new Config(_database).getValueLongMachine(key, string.Empty);
        }

        protected virtual void WriteBlock(string key, string hexBytes)
        {
            new Config(_database).setValueLongMachine(key, hexBytes);
        }
    }
}
