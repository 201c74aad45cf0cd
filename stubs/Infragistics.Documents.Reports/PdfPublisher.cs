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
                        DrawPageNumber(g, section, i);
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
            double x = element.X, y = element.Y;
            double w = element.Width != null ? element.Width.Value : 0;
            double h = element.Height != null ? element.Height.Value : 0;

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
                else if (b != null)
                {
                    if (b.Top != null) g.DrawLine(ToX(b.Top.Pen), x, y, x + w, y);
                    if (b.Right != null) g.DrawLine(ToX(b.Right.Pen), x + w, y, x + w, y + h);
                    if (b.Bottom != null) g.DrawLine(ToX(b.Bottom.Pen), x, y + h, x + w, y + h);
                    if (b.Left != null) g.DrawLine(ToX(b.Left.Pen), x, y, x, y + h);
                }
                foreach (var line in canvas.Lines)
                    g.DrawLine(ToX(line.Item1), x + line.Item2, y + line.Item3, x + line.Item4, y + line.Item5);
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

        private static void DrawPageNumber(XGraphics g, SectionImpl section, int pageIndex)
        {
            PageNumbering numbering = section.PageNumbering;
            if (numbering == null || string.IsNullOrEmpty(numbering.Template) || (numbering.SkipFirst && pageIndex == 0))
                return;
            string text = numbering.Template.Replace("[Page #]", (pageIndex + 1).ToString())
                .Replace("[TotalPages]", section.Pages.Count.ToString());
            var style = numbering.Style ?? new Text.Style(new IgFont("Arial", 10), Graphics.Brushes.Black);
            double lineHeight = ToX(style.Font).GetHeight();
            double width = section.PageSize.Width, top = section.PageSize.Height + numbering.OffsetY - lineHeight;
            switch (numbering.Alignment)
            {
                case PageNumberAlignment.Left:
                    DrawLines(g, text, style, numbering.OffsetX, top, width - numbering.OffsetX, lineHeight, Alignment.Left, Alignment.Top);
                    break;
                case PageNumberAlignment.Right:
                    DrawLines(g, text, style, 0, top, width - numbering.OffsetX, lineHeight, Alignment.Right, Alignment.Top);
                    break;
                default:
                    DrawLines(g, text, style, 0, top, width, lineHeight, Alignment.Center, Alignment.Top);
                    break;
            }
        }
    }
}
