// Part of the stand-in for Infragistics.Documents.Reports (not available here): draws the page model
// into a PDF file with the served PDFsharp package.
using System;
using System.IO;
using System.Linq;
using Infragistics.Documents.Reports.Report.Section;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using IgColor = Infragistics.Documents.Reports.Graphics.Color;
using IgFont = Infragistics.Documents.Reports.Graphics.Font;
using IgPen = Infragistics.Documents.Reports.Graphics.Pen;

namespace Infragistics.Documents.Reports.Report
{
    internal static class PdfPublisher
    {
        static PdfPublisher()
        {
            // Windows fonts where there are any, else PDFsharp's own fallback font
            GlobalFontSettings.UseWindowsFontsUnderWindows = true;
            if (GlobalFontSettings.FontResolver == null && GlobalFontSettings.FallbackFontResolver == null)
                GlobalFontSettings.FallbackFontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
        }

        public static void Publish(Report report, string fileName)
        {
            var document = new PdfDocument();
            // Mono's deflate streams end unfinished (no last block, no checksum): write the streams plain
            if (Type.GetType("Mono.Runtime") != null)
            {
                document.Options.NoCompression = true;
                document.Options.CompressContentStreams = false;
            }
            document.Info.Title = report.Info.Title ?? string.Empty;
            document.Info.Author = report.Info.Author ?? string.Empty;
            document.Info.Keywords = report.Info.Keywords ?? string.Empty;
            document.Info.Subject = report.Info.Subject ?? string.Empty;
            foreach (var section in report.Sections)
            {
                for (int i = 0; i < section.Pages.Count; i++)
                {
                    PdfPage pdfPage = document.AddPage();
                    pdfPage.Width = XUnit.FromPoint(section.PageSize.Width);
                    pdfPage.Height = XUnit.FromPoint(section.PageSize.Height);
                    using (XGraphics g = XGraphics.FromPdfPage(pdfPage))
                    {
                        foreach (var element in section.Pages[i].Elements)
                            Draw(g, element);
                        Element number = section.PageNumber(i);
                        if (number != null)
                            Draw(g, number);
                    }
                }
            }
            document.Save(fileName);
        }

        private static XColor ToX(IgColor color) { return XColor.FromArgb(color.Value.ToArgb()); }

        private static XPen ToX(IgPen pen)
        {
            return new XPen(ToX(pen.Color), pen.Width)
            {
                DashStyle = pen.DashStyle == Graphics.DashStyle.Dash ? XDashStyle.Dash
                    : pen.DashStyle == Graphics.DashStyle.Dot ? XDashStyle.Dot : XDashStyle.Solid
            };
        }

        private static XFont ToX(IgFont font)
        {
            return new XFont(font.Name, font.Size, (XFontStyleEx)(int)font.Style);
        }

        private static void Draw(XGraphics g, Element element)
        {
            double x = element.X, y = element.Y, w = element.W, h = element.H;

            if (element is CanvasElement canvas)
            {
                if (canvas.Background != null)
                    g.DrawRectangle(new XSolidBrush(ToX(canvas.Background.Color)), x, y, w, h);
                Borders b = canvas.Borders;
                if (b != null && b.Pen != null)
                {
                    double r = 2 * b.CornerRadius;
                    g.DrawRoundedRectangle(ToX(b.Pen), x, y, w, h, r, r);
                }
                foreach (var line in canvas.PageLines())
                    g.DrawLine(ToX(line.Item1), line.Item2, line.Item3, line.Item4, line.Item5);
            }
            else if (element is TextElement text)
            {
                var style = text.Style ?? new Text.Style(new IgFont("Arial", 10), Graphics.Brushes.Black);
                DrawLines(g, text.Content, style, x, y, w, h, text.Alignment.Horizontal, text.Alignment.Vertical);
            }
            else if (element is ImageElement image && image.Image.Source != null)
            {
                var source = image.Image.Source;
                using (var stream = new MemoryStream())
                {
                    source.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                    stream.Position = 0;
                    XImage xImage = XImage.FromStream(stream);
                    if (w <= 0) w = xImage.PointWidth;
                    if (h <= 0) h = xImage.PointHeight;
                    g.DrawImage(xImage, x, y, w, h);
                }
            }
        }

        /// <summary>
        /// Text is split only at line breaks and never wrapped, so a line wider than the box runs
        /// past it, and Justified falls back to left alignment; the library wraps text to the box
        /// width and justifies it.
        /// </summary>
        private static void DrawLines(XGraphics g, string content, Text.Style style, double x, double y, double w, double h,
            Alignment horizontal, Alignment vertical)
        {
            XFont font = ToX(style.Font);
            var brush = new XSolidBrush(ToX(style.Brush.Color));
            string[] lines = content.Split('\n');
            double lineHeight = font.GetHeight();
            if (w <= 0) w = lines.Max(l => g.MeasureString(l, font).Width);
            double top = y;
            if (vertical == Alignment.Middle) top += (h - lines.Length * lineHeight) / 2;
            else if (vertical == Alignment.Bottom) top += h - lines.Length * lineHeight;
            var format = new XStringFormat
            {
                Alignment = horizontal == Alignment.Center ? XStringAlignment.Center
                    : horizontal == Alignment.Right ? XStringAlignment.Far : XStringAlignment.Near,
                LineAlignment = XLineAlignment.Near
            };
            for (int i = 0; i < lines.Length; i++)
                g.DrawString(lines[i].TrimEnd('\r'), font, brush, new XRect(x, top + i * lineHeight, w, lineHeight), format);
        }
    }
}
