/*
 * Renders a legend as a bitmap, with one row per series: a filled 20×20 square in the series brush
 * and the series name beside it. Rows start at (5,5) and are 30 pixels apart. The image size is
 * computed once in the constructor. Each read of Source draws into a DrawingVisual and rasterizes
 * it to a new 96-DPI bitmap.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GalteDor;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    public class LegendBuilder
    {
        private const int HeightPerLine = 30;
        private const double Dpi = 96d;
        private const int FontSize = 18;
        /// <summary>
        /// The series are enumerated several times (Count, Select and Zip), so the sequence must
        /// give the same items each time.
        /// </summary>
        private readonly IEnumerable<Tuple<string, Brush>> _series;

        public LegendBuilder(IEnumerable<Tuple<string, Brush>> series)
        {
            _series = series;
            ImageSize = DrawingSizeFromSeries(series);
        }

        public BitmapSource Source
        {
            get
            {
                var tempSource = new DrawingVisual();
                using (var ctx = tempSource.RenderOpen())
                {
                    Draw(ctx);
                }
                // The size is truncated to int. For example, three series whose longest name has
                // 10 characters give 10×18+30 = 210 by 3×30 = 90 pixels.
                var bitmap = new RenderTargetBitmap((int)ImageSize.Width, (int)ImageSize.Height, Dpi, Dpi, PixelFormats.Default);
                bitmap.Render(tempSource);
                return bitmap;
            }
        }

        public Size ImageSize { get; private set; }

        private void Draw(DrawingContext ctx)
        {
            // Pairs successive row origins with the series. Zip stops at the shorter sequence, so
            // at most one row is drawn per series.
            foreach (var zipitem in WPFRelatedExtensions.PointSource(new Point(5, 5), n => n.TranslateY(HeightPerLine)).Zip(_series, Tuple.Create))
            {
                Draw(ctx, zipitem.Item1, zipitem.Item2);
            }
        }

        private static void Draw(DrawingContext ctx, Point point, Tuple<string, Brush> series)
        {
            ctx.DrawRectangle(series.Item2, new Pen(series.Item2, 1), new Rect(point, new Size(20, 20)));
            FormattedText formatted = GetText(series.Item1);
            // The text starts at x 35, which leaves the square (x 5 to 25) and a gap to its left.
            ctx.DrawText(formatted, new Point(35, point.Y));
        }

        private static Size DrawingSizeFromSeries(IEnumerable<Tuple<string, Brush>> series)
        {

            // Math.Max keeps at least one row, so an empty series list still yields a
            // 30-pixel-high image, and a width of 0×18+30 = 30.
            int height = HeightPerLine * Math.Max(1, series.Count());
            // The width allows one font-size width per character of the longest name, plus 30 for
            // the color square.
            int width = series.Select(tpl => tpl.Item1.Length).DefaultIfEmpty(0).Max() * FontSize + HeightPerLine;
            return new Size(width, height);
        }

        private static FormattedText GetText(string textToFormat)
        {
            return new FormattedText(textToFormat,
                CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface("Arial"), FontSize, Brushes.Black);
        }
    }
}
