/*
 * Checks a key against License.txt in the given directory. The key is valid if any line contains
 * it as a substring. A missing file or any read error yields false.
 */
using System;
using System.Data.OleDb;
using System.IO;

namespace Obbera.DB
{
    public class License
    {
        public static bool IsValidKey(string dir, string key)
        {
            bool result = false;

            try
            {
                string fileName = Path.Combine(dir, "License.txt");
                if (!File.Exists(fileName))
                {
                    return result;
                }

                using (StreamReader sr = new StreamReader(fileName))
                {
                    while (sr.Peek() >= 0)
                    {
                        String line = sr.ReadLine();
                        
                        // Reading continues after a match, but the result stays true.
                        if (line.Contains(key))
                        {
                            result = true;
                        }
                    }
                }
            }
            catch
            {
                result = false;
            }

            return result;
        }
    }
}
