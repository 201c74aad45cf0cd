/*
 * Writes a zip archive at maximum compression, one entry per added string, byte array or file in a
 * directory tree; the archive is complete only after Close or Dispose writes its central
 * directory.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
namespace Obbera.Base
{
    public class ZipStorer : IDisposable
    {
        private ZipOutputStream m_zipFile;

        public ZipStorer(string strFile)
        {
            m_zipFile = new ZipOutputStream(File.Create(strFile));
            m_zipFile.SetLevel(9);
        }

        public ZipStorer(FileStream stream)
        {
            m_zipFile = new ZipOutputStream(stream);
            m_zipFile.SetLevel(9);
        }

        /// <summary>
        /// Add UTF-16 big endian encoded file with prepended Byte Order Mark to zip file
        /// </summary>
        public void AddFile(string strData, string strName)
        {
            if (strData == null) return;
            // Null or empty text adds no entry.
            if (strData.Length == 0) return;

            int length = strData.Length;

            // Two bytes per UTF-16 code unit after the FE FF mark; "Ab" becomes FE FF 00 41 00 62.
            var data = new byte[2 * length + 2];
            data[0] = 0xFE;
            data[1] = 0xFF;
            for (int i = 0; i < length; i++)
            {
                int code = strData[i];
                data[2 * i + 2] = (byte)((code >> 8) & 0xFF);
                data[2 * i + 3] = (byte)(code & 0xFF);
            }
            AddFile(data, strName);
        }

        public void AddFile(byte[] buffer, string strName)
        {
            var entry = new ZipEntry(strName);
            entry.DateTime = DateTime.Now;
            // The entry's data is whatever Write sends until the next PutNextEntry or Finish.
            m_zipFile.PutNextEntry(entry);
            m_zipFile.Write(buffer, 0, buffer.Length);
        }

        public void Close()
        {
            m_zipFile.Finish();
            m_zipFile.Close();
        }

        public void AddDirectory(string strDirectory)
        {
            // Entry names are paths relative to the parent, so they keep the directory's own name:
            // C:\data\logs\a.txt under C:\data becomes logs\a.txt.
            System.IO.DirectoryInfo parentDir = System.IO.Directory.GetParent(strDirectory);
            if (!System.IO.Directory.Exists(strDirectory))
            {
                return;
            }

            string[] astrFile = System.IO.Directory.GetFiles(strDirectory, "*",
                System.IO.SearchOption.AllDirectories);

            foreach (string strFile in astrFile)
            {
                AddFile(System.IO.File.ReadAllBytes(strFile), strFile.Replace(parentDir.FullName, "").TrimStart(new[] { '\\' }));
            }
        }

        public void Dispose()
        {
            // A second Dispose does nothing because the stream reference is cleared.
            if (m_zipFile == null) return;
            Close();
            m_zipFile = null;
        }
    }
}
