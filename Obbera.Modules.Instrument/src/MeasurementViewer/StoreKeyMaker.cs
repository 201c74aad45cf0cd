/*
 * Derives a storage key from a set of channels. The unique names are lowercased, sorted and
 * comma-joined, and the result is MD5-hashed, so the same channels in any order give the same key.
 * For example, names "B" and "a" both hash the text "a,b".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Obbera.BusinessObjects.Measurement.Interfaces;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    internal class StoreKeyMaker
    {
        private readonly IEnumerable<IChannel> _channels;

        private StoreKeyMaker(IEnumerable<IChannel> channels)
        {
            _channels = channels;
        }

        public static string CreateStoreKey(IEnumerable<IChannel> channels)
        {
            return new StoreKeyMaker(channels).Create();
        }

        private string Create()
        {
            var sortedNames = string.Join(",", _channels.Select(c => c.UniqueName.ToLowerInvariant()).OrderBy(s => s, StringComparer.InvariantCultureIgnoreCase));

            //generate unique code from channel names.
            var storeKey = GetMd5Hash(sortedNames);
            return storeKey;
        }

        private static string GetMd5Hash(string input)
        {
            byte[] data;
            using (MD5 md5Hash = MD5.Create())
            {
                data = md5Hash.ComputeHash(Encoding.Default.GetBytes(input));
            }

            StringBuilder sBuilder = new StringBuilder();

            for (int i = 0; i < data.Length; i++)
            {
                // "x2" writes two lowercase hex digits per byte, so the 16-byte MD5 hash becomes a
                // 32-character key.
                sBuilder.Append(data[i].ToString("x2"));
            }

            return sBuilder.ToString();
        }
    }
}
