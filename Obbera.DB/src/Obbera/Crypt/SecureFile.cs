/*
 * Stores strings in files as LZW-compressed, DES-encrypted data, and copies files through LZW
 * compression or decompression. Write encodes the text as UTF-16, compresses it and encrypts it
 * with a key built from the first eight ASCII bytes of strKey and a fixed IV; Read reverses these
 * steps with the same key rules. CopyCompress and CopyDecompress pass whole files through LZW
 * without encryption, and CopyCompress forwards the compressor's progress through its own Progress
 * event and GetProgress.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using Obbera.Crypt;

namespace Obbera.Crypt
{
	public class SecureFile
	{
		#region Events (1)

        public event EventHandler Progress;

		#endregion Events

		#region Fields (2)

        /// <summary>
        /// Last progress percentage copied from m_lzw.
        /// </summary>
        int m_iProgress;
		/// <summary>
		/// Compressor used by the running CopyCompress, kept so that OnProgress can read its
		/// progress.
		/// </summary>
		LZW m_lzw;

		#endregion Fields

		#region Constructors (1)

		public SecureFile()
		{
			m_iProgress = 0;
		}

		#endregion Constructors

		#region Methods (6)

		// Public Methods (5) 

        public static bool Write(string strFileName, string strData, string strKey)
        {
            ASCIIEncoding ascii = new ASCIIEncoding();
            byte[] lpKey = ascii.GetBytes(strKey);
            // DES takes an 8-byte key, so shorter keys are zero-padded and longer ones are cut.
            // For example, "abc" gives 61 62 63 followed by five zero bytes.
            byte[] cipherKey = new byte[8];
            int i;

            // 8 - Codes kopieren
            for (i = 0; i < 8; i++)
                cipherKey[i] = 0;

            int iCodeLength = lpKey.Length;

            if (iCodeLength > 8)   
                iCodeLength = 8;


            // Schlüssel einlesen
            for (i = 0; i < iCodeLength; i++)
                cipherKey[i] = lpKey[i];

            // Must be the same IV as in Read for decryption to work.
            byte[] IV = new byte[8]{0x43, 0x9D, 0x41, 0x01, 0x85, 0x59, 0x3c, 0x63};
    

            // UTF-16 text bytes; Read decodes them with the same encoding.
            UnicodeEncoding enc = new UnicodeEncoding();
            
            try
            {
                // Datensatz komprimieren
                LZW lzw = new LZW();
                byte[] lpSource = lzw.Compress(enc.GetBytes(strData));


                // Datei verschlüsselt speichern
           
                using (FileStream fileStream = new FileStream(strFileName, FileMode.OpenOrCreate, FileAccess.Write))
                {
            
                // Länge der Datei auf 0 setzen
                fileStream.SetLength(0);

                // Krytpo - Provider
                DES des = new DESCryptoServiceProvider();
         
                CryptoStream cs = new CryptoStream(fileStream, des.CreateEncryptor(cipherKey, IV), CryptoStreamMode.Write);
                    
                // Datei verschlüsselt speichern
                cs.Write(lpSource, 0, lpSource.Length);


                // Closing the CryptoStream writes the last padded DES block. OpenOrCreate keeps
                // old content, which is why SetLength(0) runs first, so a shorter write leaves no
                // old tail behind.
                cs.Close();
                fileStream.Close();
                }

            }

            catch 
            {
                // Any failure in compression, file access or encryption is reported as false.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Exceptions from opening, decryption or decompression are not caught here and reach the
        /// caller, unlike in Write, which returns false.
        /// </summary>
        public static string Read(string strFileName, string strKey)
        {
            ASCIIEncoding ascii = new ASCIIEncoding();
            byte[] lpKey = ascii.GetBytes(strKey);
            byte[] cipherKey = new byte[8];
            int i;

            // Schlüssel kopieren
            for (i = 0; i < 8; i++)
                cipherKey[i] = 0;

            int iCodeLength = lpKey.Length;

            if (iCodeLength > 8)   
                iCodeLength = 8;


            // Schlüssel kopieren
            for (i = 0; i < iCodeLength; i++)
                cipherKey[i] = lpKey[i];

            byte[] IV = new byte[8]{0x43, 0x9D, 0x41, 0x01, 0x85, 0x59, 0x3c, 0x63};

            // Datei öffnen
            using (FileStream fileStream = new FileStream(strFileName, FileMode.Open, FileAccess.Read))
            {

            // Initialisieren
            DES des = new DESCryptoServiceProvider();

            
            CryptoStream cs = new CryptoStream(fileStream, des.CreateDecryptor(cipherKey, IV), CryptoStreamMode.Read);
            
            // Decrypted data is no longer than the ciphertext, so the file length plus some slack
            // is enough for the buffer.
            long length = fileStream.Length + 100;
            byte[] lpSource = new byte[length];

            // Datei entschlüsselt einlesen
            int iUsedLength = cs.Read(lpSource, 0, (int)length);

            // Datei schließen
            cs.Close();
            fileStream.Close();

            
            // Copies out only the bytes read, so Decompress sees just the LZW stream.
            byte[] lpLZWDest = new byte[iUsedLength];

            // Benötigte Anzahl Bytes kopieren
            for (i = 0; i < iUsedLength; i++)
                lpLZWDest[i] = lpSource[i];

            // Daten mittel LZW entkomprimieren
            UnicodeEncoding enc = new UnicodeEncoding();
            
            LZW lzw = new LZW();

            return enc.GetString(lzw.Decompress(lpLZWDest));
            }
            
        }

		

		/// <summary>
		/// Returns false if the source can't be read in full or if any step throws.
		/// </summary>
		public bool CopyCompress(String strSource, String strDest)
		{
			try
			{

		
			

				// Datei gesamt einlesen
				FileStream fileStreamS = new FileStream(strSource, FileMode.Open);

				long length = fileStreamS.Length;
				byte[] lpLZWSource = new byte[length];

				int iBytesRead = fileStreamS.Read(lpLZWSource, 0, (int)length);
				fileStreamS.Close();


				if (iBytesRead != length)
					return false;


				// Komprimieren
				m_lzw = new LZW();
				// Forwards LZW progress to this object's Progress event.
				m_lzw.Progress += new EventHandler(this.OnProgress);
				byte[] lpLZWDest = m_lzw.Compress(lpLZWSource);

			

                // Datei komprimiert speichern
                using (FileStream fileStreamZ = new FileStream(strDest, FileMode.Create))
                {
                // The output is the raw LZW stream, which CopyDecompress can read back.
                fileStreamZ.Write(lpLZWDest, 0, lpLZWDest.Length);
                fileStreamZ.Close();
                }

			}

			catch
			{
				return (false);
			}

			return true;
		}

        void OnProgress(object sender, EventArgs e)
        {
            // Copies the percentage first, so handlers that call GetProgress see the current
            // value.
            m_iProgress = m_lzw.GetProgress();
            
            
            if (Progress != null)
                Progress(this, EventArgs.Empty);
        }

		public int GetProgress()
        {
            return m_iProgress;
        }


		/// <summary>
		/// Static, so it reports no progress. It returns false on a short read or on any exception,
		/// including corrupt LZW data.
		/// </summary>
		public static bool CopyDecompress(String strSource, String strDest)
		{
			try
			{

				// Datei gesamt einlesen
				FileStream fileStreamS = new FileStream(strSource, FileMode.Open, FileAccess.Read);

				int length = (int)fileStreamS.Length;
				byte[] lpLZWSource = new byte[length];

				int iBytesRead = fileStreamS.Read(lpLZWSource, 0, length);
				fileStreamS.Close();

				if (iBytesRead != length)
					return false;


				// Entkomprimieren
				LZW lzw = new LZW();
				byte[] lpLZWDest = lzw.Decompress(lpLZWSource);

				

			
				// Datensatz entkomprimiert speichern
				using (FileStream fileStreamZ = new FileStream(strDest, FileMode.Create))
				{
				fileStreamZ.Write(lpLZWDest, 0, lpLZWDest.Length);
				fileStreamZ.Close();
				}


			}

			catch
			{
				return (false);
			}

			return (true);
		}

		#endregion Methods
	}
}
