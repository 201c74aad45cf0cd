/*
 * Converts text to and from the byte forms used by the device, choosing a code page and a font for
 * each device language. ConvertStringToByte encodes character by character and pads single-byte
 * results with a zero, and ConvertByteToString decodes with the same encoding and strips the zeros
 * again. ConvertStringToDeviceGraphic instead draws the text with the language's font into a
 * black-on-white bitmap of the given size. It then packs that bitmap into bytes of eight vertical
 * pixels behind a three-byte header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Drawing.Text;

namespace ElnoRex.Soldalin
{
    public class T835TextConverter
    {
        #region public methods

        public static byte[] ConvertStringToByte(string unicodeString, T835DeviceLanguage language)
        {
            // define encoding
            Encoding enc = GetEncoding(language);

            // init new list
            List<byte> byteString = new List<byte>(2*unicodeString.Length);

            // convert each char in the string to byte 
            foreach (char thechar in unicodeString)
            {
                // Each char is encoded on its own so that its byte count can be checked for
                // padding.
                byte[] chartobyte = enc.GetBytes(new char[] { thechar });

                foreach (byte theByte in chartobyte)
                {
                    byteString.Add(theByte);
                }

                // if only one Byte in the encoding, add an additional 0 to fill up with empty unicode chars.
                if (chartobyte.Length == 1)
                {
                    // Example: with code page 936, 'A' gives 0x41 and then 0x00; with the UTF-16
                    // default, each char already yields two bytes and nothing is added.
                    byteString.Add(0);
                }
            }
            
            return byteString.ToArray();
        }

        public static byte[] ConvertStringToDeviceGraphic(string unicodeString, T835DeviceLanguage language, int maxWidth, int maxHeight)
        {
            Font deviceFont = GetDeviceFont(language);
            Bitmap theBitmap = ConvertStringToBitmap(unicodeString, deviceFont, new Rectangle(0, 0, maxWidth, maxHeight));
            byte[] theBytes = ConvertBitmapToDeviceArray(theBitmap);
            // Both the bitmap and the font are disposed once the bytes are built, so the caller
            // only receives the array.
            theBitmap.Dispose();
            deviceFont.Dispose();
            
            return theBytes;
        }

        public static string ConvertByteToString(byte[] deviceBytes, T835DeviceLanguage language)
        {
            // define encoding
            Encoding enc = GetEncoding(language);
            string retString = enc.GetString(deviceBytes);
            // Removes every NUL, including the padding zeros that ConvertStringToByte adds for
            // code-page encodings, e.g. 0x41 0x00 under code page 936 decodes to "A\0" and ends as
            // "A".
            retString = retString.Replace("\0", "");
            return retString;
        }

        #endregion

        #region helper methods

        public static Encoding GetEncoding(T835DeviceLanguage language)
        {
            // UTF-16 little-endian is kept for every language not given a code page below,
            // including values outside the enum.
            Encoding retEncoding = Encoding.Unicode;
            switch (language)
            {
                case T835DeviceLanguage.CHINESE:
                    retEncoding = Encoding.GetEncoding(936);
                    break;
                case T835DeviceLanguage.JAPAN:
                    retEncoding = Encoding.GetEncoding(932);
                    break;
                case T835DeviceLanguage.KOREAN:
                    retEncoding = Encoding.GetEncoding(949);
                    break;
                case T835DeviceLanguage.ENGLISH:
                case T835DeviceLanguage.GERMAN:
                case T835DeviceLanguage.FRENCH:
                case T835DeviceLanguage.ITALIAN:
                case T835DeviceLanguage.SPANISH:
                case T835DeviceLanguage.PORTUGUESE:
                case T835DeviceLanguage.RUSSIAN:
                case T835DeviceLanguage.TURKISH:
                case T835DeviceLanguage.DUTCH:
                default:
                    break;
            }

            return retEncoding;
        }

        public static Font GetDeviceFont(T835DeviceLanguage language)
        {
            string fontName = "Arial Unicode MS";
            // All languages share the 9-point size, and only Chinese, Japanese and Korean change
            // the face name. The caller owns the returned Font and must dispose it.
            float size = 9.0f;

            switch (language)
            {
                case T835DeviceLanguage.CHINESE:
                    fontName = "SimSun";
                    break;
                case T835DeviceLanguage.JAPAN:
                    fontName = "MS PGothic";
                    break;
                case T835DeviceLanguage.KOREAN:
                    fontName = "Gulim";
                    break;
                case T835DeviceLanguage.ENGLISH:
                case T835DeviceLanguage.GERMAN:
                case T835DeviceLanguage.FRENCH:
                case T835DeviceLanguage.ITALIAN:
                case T835DeviceLanguage.SPANISH:
                case T835DeviceLanguage.PORTUGUESE:
                case T835DeviceLanguage.RUSSIAN:
                case T835DeviceLanguage.TURKISH:
                case T835DeviceLanguage.DUTCH:
                default:
                    break;
            }
            return new Font(fontName, size);
        }

        private static Bitmap ConvertStringToBitmap(String letterString, Font font, Rectangle largestBitmap)
        {
            // Let's create the bitmap with the largest possible width
            Bitmap theBitmap = new Bitmap(largestBitmap.Width, largestBitmap.Height);

            // let's create a Graphics object from it
            Graphics drawing = Graphics.FromImage(theBitmap);
            // Single-bit rendering without antialiasing leaves every pixel either the white fill
            // or the black text colour, which the exact Black comparison in
            // ConvertBitmapToDeviceArray relies on.
            drawing.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
            Rectangle rect = new Rectangle(0, 0, theBitmap.Width, theBitmap.Height);

            // Let's create a StringFormat object with the desired text alignment
            StringFormat stringFormat = new StringFormat();
            stringFormat.Alignment = StringAlignment.Near;

            // draw
            drawing.FillRectangle(Brushes.White, rect);
            // Text that does not fit the rectangle is wrapped or cut off by DrawString, not
            // scaled.
            drawing.DrawString(letterString, font, Brushes.Black, rect, stringFormat);
            stringFormat.Dispose();
            drawing.Dispose();

            return theBitmap;
        }

        private static byte[] ConvertBitmapToDeviceArray(Bitmap bitmapToGenerate)
        {
            // Output is the width, the height and a zero byte, then, for each band of eight rows
            // from the top, one byte per column from left to right; a 20 by 16 bitmap gives 3 + 2
            // × 20 = 43 bytes.
            List<byte> retArray = new List<byte>(220);

            // first add width and height
            byte theWidth = (byte)bitmapToGenerate.Width;
            // Width and height are cast to byte, so a size above 255 wraps (300 becomes 44), and
            // the loops below then cover only the wrapped extent.
            byte theHeigth = (byte)bitmapToGenerate.Height;
            retArray.Add(theWidth);
            retArray.Add(theHeigth);
            retArray.Add(0);

            for (int vertPosition = 0; vertPosition < theHeigth; vertPosition=vertPosition+8)
            {
                for(int horzPosition = 0; horzPosition<theWidth; horzPosition++)
                {
                    byte build = 0;
                    byte posInByte = 7;
                    // Runs nine times, from row vertPosition+8 up to vertPosition. The first bit
                    // is shifted out of the byte by the end, so bit k of the result holds row
                    // vertPosition+k and bit 0 is the top row of the band. Example: if only rows 0
                    // and 2 are black in a column of the first band, the byte is 5.
                    for(int insideVertPos = vertPosition+8; insideVertPos >= vertPosition; insideVertPos--)
                    {
                        build = (byte)(build << 1);
                        // Rows past the bitmap height add zero bits in the last band.
                        if (insideVertPos < theHeigth)
                        {
                            Color currColor = bitmapToGenerate.GetPixel(horzPosition, insideVertPos);
                            if (currColor.ToArgb() == Color.Black.ToArgb())
                            {
                                ++build;
                            }
                        }

                        --posInByte;
                    }
                    retArray.Add(build);
                }
            }
            return retArray.ToArray();
        }

        #endregion
    }
}
