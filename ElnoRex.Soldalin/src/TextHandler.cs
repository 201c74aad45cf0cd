/*
 * Text helpers for emissivity names. They offer a Windows-1252 round trip that exposes characters
 * the code page cannot hold, Unicode range tests for Russian, Turkish, Japanese, Korean and
 * Chinese script, and the name length limit. The emissivity entry's Name setter combines them to
 * truncate a name and choose its device language.
 */
using System;
using System.Linq;
using System.Text;

namespace ElnoRex.Soldalin
{
    public class TextHandler
    {
        // converts UTF32 to Win1252

        public static string ConvertUTF32ToWin1252(string source)
        {
            // Characters with no 1252 mapping come back replaced in the result, so callers compare
            // the result with source to detect them. A null source throws in GetBytes.
            Encoding encoding_utf32 = new UTF32Encoding();
            Encoding encoding_win1252 = Encoding.GetEncoding(1252);

            // source text --> utf32
            byte[] source_bytes_utf32 = encoding_utf32.GetBytes(source);

            // utf32 --> win1252
            byte[] source_bytes_win1252 = Encoding.Convert(encoding_utf32, encoding_win1252, source_bytes_utf32);

            // win1252 --> result text
            return encoding_win1252.GetString(source_bytes_win1252);
        }

        // not all emissivity entries are ASCII, non ascii characters are shown as "?" so we have to check

        public static bool HasEastAsianChars(string s)
        {
            return HasChineseChars(s) || HasKoreanChars(s) || HasJapaneseChars(s);
        }

        /// <summary>
        /// For example, 20 minus one gives 19 characters. If any Chinese, Korean or Japanese
        /// character is present, half of 20 minus one gives 9.
        /// </summary>
        public static int GetEmissivityMaxLength(string s)
        {
            int totalLength = 20;
            if (HasEastAsianChars(s))
            {
                totalLength = totalLength / 2;
            }
            return (totalLength - 1);
        }

        public static bool HasRussianChars(string s)
        {
            bool result = false;
            if (string.IsNullOrEmpty(s))
                return result;

            for (int i = 0; i < s.Length; i++)
            {
                // 0x0401 - 0x045F
                int charVal = Convert.ToInt32(s[i]);
                // Any code unit in this range counts, not only letters of the Russian alphabet.
                if ((charVal >= 1025) && (charVal <= 1119))
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        public static bool HasTurkishChars(string s)
        {
            bool result = false;
            if (string.IsNullOrEmpty(s))
                return result;

            const uint Ğ = 286;
            const uint İ = 304;
            const uint Ş = 350;
            const uint ğ = 287;
            const uint ı = 305;
            const uint ş = 351;

            // Only these six letters count. A Turkish name that uses only letters also found in
            // code page 1252, such as ç or ö, is not detected here.
            uint[] arrMix = { Ğ, İ, Ş, ğ, ı, ş };

            for (int i = 0; i < s.Length; i++)
            {
                uint charVal = Convert.ToUInt32(s[i]);
                var query = from c in arrMix.Cast<uint>()
                            where c == charVal
                            select c;

                if (query.Any())
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        public static bool HasJapaneseChars(string s)
        {
            bool result = false;
            if (string.IsNullOrEmpty(s))
                return result;

            for (int i = 0; i < s.Length; i++)
            {
                long charVal = Convert.ToInt64((UInt32)(s[i]));

                // Only Hiragana (0x3040-0x309F) and Katakana (0x30A0-0x30FF) are tested. Kanji are
                // not tested here, so a kanji-only name is recognised by HasChineseChars instead.
                if (((charVal >= 0x30A0) && (charVal <= 0x30FF))
                    || ((charVal >= 0x3040) && (charVal <= 0x309F)))
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        public static bool HasKoreanChars(string s)
        {
            bool result = false;
            if (string.IsNullOrEmpty(s))
                return result;

            for (int i = 0; i < s.Length; i++)
            {
                long charVal = Convert.ToInt64((UInt32)(s[i]));

                // Hangul Syllables (0xAC00-0xD7AF) and Hangul Jamo (0x1100-0x11FF).
                if (((charVal >= 0xAC00) && (charVal <= 0xD7AF))
                    || ((charVal >= 0x1100) && (charVal <= 0x11FF)))
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        public static bool HasChineseChars(string s)
        {
            bool result = false;
            if (string.IsNullOrEmpty(s))
                return result;

            for (int i = 0; i < s.Length; i++)
            {
                long charVal = char.IsSurrogatePair(s, i) ? char.ConvertToUtf32(s, i) : Convert.ToInt64((UInt32)(s[i]));

                // CJK Unified Ideographs up to 0x9FAF, Extension A (0x3400-0x4DBF) and Extension B
                // (0x20000-0x2A6DF).
                if (((charVal >= 0x4E00) && (charVal <= 0x9FAF))
                    || ((charVal >= 0x3400) && (charVal <= 0x4DBF))
                    || ((charVal >= 0x20000) && (charVal <= 0x2A6DF)))
                {
                    result = true;
                    break;
                }
            }
            return result;
        }
    }
}
