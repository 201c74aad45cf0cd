using System;
using System.IO;

namespace Obbera.Base
{
    /// <summary>
    /// Provides helping function to process with files.
    /// </summary>
    public class TFile
    {
        /// <summary>
        /// Retrieves the next unused filename under TEMP\ObberaEasysoft using a self specified mask
        /// In comparison to system tempfile using "#" will make sure that no old temp file even open is overwritten.
        /// </summary>
        /// <param name="strMask">example tttt#.tmp</param>
        /// <returns>filename</returns>
        public static string GetTempFileName(string strMask)
        {
            string strTemp = Path.GetTempPath().TrimEnd('\\') + @"\ObberaEasysoft";
            try
            {
                Directory.CreateDirectory(strTemp); //will create only if not exists
            }
            catch
            {
            }
            string strMaskedTemp = strTemp + @"\" + strMask;
            string strRet = string.Empty;
            Random rnd = new Random();
            int iTest = 0;
            do
            {
                strRet = strMaskedTemp.Replace("#", rnd.Next(0, 10000000).ToString().PadLeft(8, '0'));
                iTest++;
            }
            while(File.Exists(strRet) && iTest < 10);
            return strRet;
        }
        /// <summary>
        /// Deletes all remaining temporary files for this application.
        /// </summary>
        public static void DeleteTempFiles()
        {
            string strTemp = Path.GetTempPath().TrimEnd('\\') + @"\ObberaEasysoft";
            if (!Directory.Exists(strTemp))
            {
                return;
            }
            string[] aryFiles = Directory.GetFiles(strTemp);
            for (int index = 0; index < aryFiles.Length; index++)
            {
                try
                {
                    File.Delete(aryFiles[index]);
                }
                catch { 
                }
            }

            try
            {
                Directory.Delete(strTemp,true);
            }
            catch { 
            }
        }
    }
}
