/*
 * Draws rectangle outlines with rounded corners, built from four corner arcs in one closed path.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Obbera.Report.Controls
{
    /// <summary>
    /// Draws rectangles with rounded corners on a graphics device.
    /// </summary>
    public class RoundedRectangle
    {
        private readonly Graphics m_graphics;

        public RoundedRectangle(Graphics g)
        {
            m_graphics = g;
        }

        public void DrawRoundRectangle(Pen pen, float fX, float fY, float fWidth, float fHeight, float fRadius)
        {
            float d = 2 * fRadius;
            // A radius of 0 or less, or a diameter larger than the width or height (radius 30 in a
            // box 50 wide), falls back to a plain rectangle.
            if (d <= 0 || d > fWidth || d > fHeight)
            {
                m_graphics.DrawRectangle(pen, fX, fY, fWidth, fHeight);
                return;
            }
            using (GraphicsPath path = new GraphicsPath())
            {
                // The arcs run clockwise from the top left, and the path joins them with straight
                // edges.
                path.AddArc(fX, fY, d, d, 180, 90);
                path.AddArc(fX + fWidth - d, fY, d, d, 270, 90);
                path.AddArc(fX + fWidth - d, fY + fHeight - d, d, d, 0, 90);
                path.AddArc(fX, fY + fHeight - d, d, d, 90, 90);
                path.CloseFigure();
                m_graphics.DrawPath(pen, path);
            }
        }
    }
}
