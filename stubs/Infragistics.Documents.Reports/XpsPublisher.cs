// Part of the stand-in for Infragistics.Documents.Reports (not available here): draws the page model
// into an XPS file, one WPF FixedPage per page, written through System.Windows.Xps (ReachFramework).
// WPF does not run under Mono, so the tests publish PDF only.
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Xps.Packaging;
using IgColor = Infragistics.Documents.Reports.Graphics.Color;
using IgFontStyle = Infragistics.Documents.Reports.Graphics.FontStyle;
using IgPen = Infragistics.Documents.Reports.Graphics.Pen;

namespace Infragistics.Documents.Reports.Report
{
    internal static class XpsPublisher
    {
        // the page model is in points, WPF in 1/96 inch: each page's canvas is scaled by this
        private const double Scale = 96.0 / 72.0;

        public static void Publish(Report report, string fileName)
        {
            var document = new FixedDocument();
            foreach (var section in report.Sections)
            {
                for (int i = 0; i < section.Pages.Count; i++)
                {
                    var canvas = new Canvas { RenderTransform = new ScaleTransform(Scale, Scale) };
                    foreach (var element in section.Pages[i].Elements)
                        Draw(canvas, element);
                    Element number = section.PageNumber(i);
                    if (number != null)
                        Draw(canvas, number);

                    var size = new Size(section.PageSize.Width * Scale, section.PageSize.Height * Scale);
                    var page = new FixedPage { Width = size.Width, Height = size.Height };
                    page.Children.Add(canvas);
                    page.Measure(size);
                    page.Arrange(new Rect(size));
                    document.Pages.Add(new PageContent { Child = page });
                }
            }

            File.Delete(fileName);
            var xps = new XpsDocument(fileName, FileAccess.ReadWrite);
            try
            {
                xps.CoreDocumentProperties.Title = report.Info.Title;
                xps.CoreDocumentProperties.Creator = report.Info.Author;
                xps.CoreDocumentProperties.Keywords = report.Info.Keywords;
                xps.CoreDocumentProperties.Subject = report.Info.Subject;
                XpsDocument.CreateXpsDocumentWriter(xps).Write(document);
            }
            finally
            {
                // closed here, so the caller can open the file at once
                xps.Close();
            }
        }

        private static SolidColorBrush ToWpf(IgColor color)
        {
            System.Drawing.Color c = color.Value;
            return new SolidColorBrush(Color.FromArgb(c.A, c.R, c.G, c.B));
        }

        private static void Place(Canvas canvas, UIElement child, double x, double y)
        {
            Canvas.SetLeft(child, x);
            Canvas.SetTop(child, y);
            canvas.Children.Add(child);
        }

        private static Shape Stroke(Shape shape, IgPen pen)
        {
            shape.Stroke = ToWpf(pen.Color);
            shape.StrokeThickness = pen.Width;
            if (pen.DashStyle == Graphics.DashStyle.Dash)
                shape.StrokeDashArray = new DoubleCollection { 3, 1 };
            else if (pen.DashStyle == Graphics.DashStyle.Dot)
                shape.StrokeDashArray = new DoubleCollection { 1, 1 };
            return shape;
        }

        private static void Draw(Canvas target, Element element)
        {
            double x = element.X, y = element.Y, w = element.W, h = element.H;

            if (element is CanvasElement canvas)
            {
                if (canvas.Background != null)
                    Place(target, new Rectangle { Width = w, Height = h, Fill = ToWpf(canvas.Background.Color) }, x, y);
                Borders b = canvas.Borders;
                if (b != null && b.Pen != null)
                    Place(target, Stroke(new Rectangle { Width = w, Height = h, RadiusX = b.CornerRadius, RadiusY = b.CornerRadius }, b.Pen), x, y);
                foreach (var line in canvas.PageLines())
                    target.Children.Add(Stroke(new Line { X1 = line.Item2, Y1 = line.Item3, X2 = line.Item4, Y2 = line.Item5 }, line.Item1));
            }
            else if (element is TextElement text)
            {
                var style = text.Style ?? new Text.Style(new Graphics.Font("Arial", 10), Graphics.Brushes.Black);
                DrawText(target, text.Content, style, x, y, w, h, text.Alignment.Horizontal, text.Alignment.Vertical);
            }
            else if (element is ImageElement image && image.Image.Source != null)
            {
                System.Drawing.Image source = image.Image.Source;
                var bitmap = new BitmapImage();
                using (var stream = new MemoryStream())
                {
                    source.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                    stream.Position = 0;
                    bitmap.BeginInit();
                    bitmap.CacheOption = BitmapCacheOption.OnLoad;
                    bitmap.StreamSource = stream;
                    bitmap.EndInit();
                }
                var picture = new System.Windows.Controls.Image
                {
                    Source = bitmap,
                    Stretch = Stretch.Fill,
                    Width = w > 0 ? w : source.Width * 72.0 / source.HorizontalResolution,
                    Height = h > 0 ? h : source.Height * 72.0 / source.VerticalResolution
                };
                Place(target, picture, x, y);
            }
        }

        private static void DrawText(Canvas canvas, string content, Text.Style style, double x, double y, double w, double h,
            Alignment horizontal, Alignment vertical)
        {
            Graphics.Font font = style.Font;
            var decorations = new TextDecorationCollection();
            if ((font.Style & IgFontStyle.Underline) != 0)
                decorations.Add(TextDecorations.Underline);
            if ((font.Style & IgFontStyle.Strikeout) != 0)
                decorations.Add(TextDecorations.Strikethrough);
            // TextWrapping stays at its default, NoWrap, so text breaks only at line breaks and a
            // line wider than the box runs past it, and Justified falls back to left alignment;
            // the library wraps text to the box and justifies it.
            var block = new TextBlock
            {
                Text = content.Replace("\r", string.Empty),
                FontFamily = new FontFamily(font.Name),
                FontSize = font.Size,
                FontWeight = (font.Style & IgFontStyle.Bold) != 0 ? FontWeights.Bold : FontWeights.Normal,
                FontStyle = (font.Style & IgFontStyle.Italic) != 0 ? FontStyles.Italic : FontStyles.Normal,
                TextDecorations = decorations,
                Foreground = ToWpf(style.Brush.Color),
                TextAlignment = horizontal == Alignment.Center ? TextAlignment.Center
                    : horizontal == Alignment.Right ? TextAlignment.Right : TextAlignment.Left
            };
            if (w > 0)
                block.Width = w;
            block.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            double top = y;
            if (vertical == Alignment.Middle) top += (h - block.DesiredSize.Height) / 2;
            else if (vertical == Alignment.Bottom) top += h - block.DesiredSize.Height;
            Place(canvas, block, x, top);
        }
    }
}
