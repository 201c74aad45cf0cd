using System.Drawing;

namespace Obbera.Report
{
    /// <summary>
    /// Border line types of a report field (as stored in the template).
    /// </summary>
    public enum ReportFieldBorder
    {
        NOBORDER = 0,
        PLAIN = 1,
        DASHED = 2,
        INSET = 3
    }

    /// <summary>
    /// Writes a field's text into its rectangle with the field's alignment.
    /// </summary>
    public static class TextDrawing
    {
        public static void Write(Graphics g, string strText, Color color, Font font, RectangleF rect, TextDrawAlign alignment)
        {
            using (StringFormat format = new StringFormat())
            using (Brush brush = new SolidBrush(color))
            {
                switch (alignment)
                {
                    case TextDrawAlign.Center:
                        format.Alignment = StringAlignment.Center;
                        break;
                    case TextDrawAlign.Right:
                        format.Alignment = StringAlignment.Far;
                        break;
                    case TextDrawAlign.LeftCentered:
                        format.LineAlignment = StringAlignment.Center;
                        break;
                }
                g.DrawString(strText, font, brush, rect, format);
            }
        }
    }
}
