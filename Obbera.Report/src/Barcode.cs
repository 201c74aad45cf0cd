using System.Drawing;
using Obbera.Base;

namespace Obbera.Report
{
    /// <summary>
    /// Code 39 bar codes. A character's code is ten digits: bar, space, bar, ... and the gap to the
    /// next character; 1 is a wide (three modules), 0 a narrow element. A character takes 16 modules.
    /// </summary>
    public static class Barcode
    {
        private const string Characters = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. *$/+%";

        private static readonly string[] Codes =
        {
            "000110100", "100100001", "001100001", "101100000", "000110001", "100110000", "001110000", "000100101",
            "100100100", "001100100", "100001001", "001001001", "101001000", "000011001", "100011000", "001011000",
            "000001101", "100001100", "001001100", "000011100", "100000011", "001000011", "101000010", "000010011",
            "100010010", "001010010", "000000111", "100000110", "001000110", "000010110", "110000001", "011000001",
            "111000000", "010010001", "110010000", "011010000", "010000101", "110000100", "011000100", "010010100",
            "010101000", "010100010", "010001010", "000101010"
        };

        /// <summary>
        /// The code of every character (name: the character, value: its ten digits).
        /// </summary>
        public static FieldList GetCodes39()
        {
            FieldList list = new FieldList();
            for (int i = 0; i < Characters.Length; i++)
            {
                list.AddField(Characters.Substring(i, 1), Codes[i] + "0");
            }
            return list;
        }

        /// <summary>
        /// Draws strText as Code 39 (with start and stop character) across rect; with bPrintText the
        /// text and strComment are written below the bars in the given font size.
        /// </summary>
        public static void PrintBarcode39(Graphics g, RectangleF rect, string strText, string strComment, bool bPrintText, int iFontSize)
        {
            FieldList codes = GetCodes39();
            string code = "*" + strText.ToUpperInvariant() + "*";
            float module = rect.Width / (code.Length * 16);
            float height = rect.Height;
            Font font = null;
            if (bPrintText)
            {
                font = new Font(PDFWriter.GetEasternFontName("Arial"), iFontSize, GraphicsUnit.Point);
                height -= font.GetHeight(g);
            }
            float x = rect.X;
            foreach (char c in code)
            {
                string bits = codes.GetField(c.ToString());
                if (bits.Length == 0)
                {
                    bits = codes.GetField(" ");
                }
                for (int i = 0; i < bits.Length; i++)
                {
                    float width = bits[i] == '1' ? 3 * module : module;
                    if (i % 2 == 0)
                    {
                        g.FillRectangle(Brushes.Black, x, rect.Y, width, height);
                    }
                    x += width;
                }
            }
            if (font != null)
            {
                using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center })
                {
                    g.DrawString((strText + " " + strComment).Trim(), font, Brushes.Black,
                        new RectangleF(rect.X, rect.Y + height, rect.Width, rect.Height - height), format);
                }
                font.Dispose();
            }
        }
    }
}
