/*
 * Converts the fixed-width, zero-padded text fields of the instruments: 8-bit code-page text
 * (code page 437 by default) and UTF-16 text. Decoding stops at the first zero.
 */
using System;
using System.Text;

namespace ElnoRex
{
    public static class Codepage
    {
        public static byte[] StringToAscii(string text, int codepage)
        {
            return Encoding.GetEncoding(codepage).GetBytes(text ?? string.Empty);
        }

        public static string AsciiToString(byte[] data, int codepage)
        {
            int length = Array.IndexOf(data, (byte)0);
            return Encoding.GetEncoding(codepage).GetString(data, 0, length < 0 ? data.Length : length);
        }

        public static byte[] StringToCP437(string text)
        {
            return StringToAscii(text, 437);
        }

        public static string CP437ToString(byte[] data)
        {
            return AsciiToString(data, 437);
        }

        public static string UnicodeToString(byte[] data)
        {
            string text = Encoding.Unicode.GetString(data);
            int length = text.IndexOf('\0');
            return length < 0 ? text : text.Substring(0, length);
        }
    }
}
