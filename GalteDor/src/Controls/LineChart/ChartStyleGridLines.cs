namespace GalteDor.Controls.LineChart
{
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Shapes;

    /// <summary>
    /// Draws the frame of a line chart: the plot area inside the text canvas, the grid lines and
    /// tick labels of both axes, a mark at the PMV value on the x-axis, and the title and axis
    /// labels. It also maps data points into the plot area.
    /// </summary>
    public class ChartStyleGridLines
    {
        /// <summary>Space left of the plot area for the y tick labels.</summary>
        private const double LeftOffset = 40;

        /// <summary>Space below the plot area for the x tick labels.</summary>
        private const double BottomOffset = 20;

        /// <summary>Space above and right of the plot area.</summary>
        private const double Margin = 10;

        public ChartStyleGridLines()
        {
            this.Xmax = 10;
            this.Ymax = 10;
            this.XTick = 2;
            this.YTick = 2;
            this.Title = "Title";
            this.XLabel = "X Axis";
            this.YLabel = "Y Axis";
            this.IsXGrid = true;
            this.IsYGrid = true;
            this.GridLineColor = Brushes.Gray;
        }

        /// <summary>Solid draws the grid lines unbroken, Line draws them dashed.</summary>
        public enum GridLinePatternEnum
        {
            Solid,
            Line
        }

        public Canvas TextCanvas { get; set; }

        public Canvas ChartCanvas { get; set; }

        public double Xmin { get; set; }

        public double Xmax { get; set; }

        public double Ymin { get; set; }

        public double Ymax { get; set; }

        public double XTick { get; set; }

        public double YTick { get; set; }

        public string Title { get; set; }

        public string XLabel { get; set; }

        public string YLabel { get; set; }

        public bool IsXGrid { get; set; }

        public bool IsYGrid { get; set; }

        public Brush GridLineColor { get; set; }

        public GridLinePatternEnum GridLinePattern { get; set; }

        /// <summary>The PMV value, marked on the x-axis.</summary>
        public double PMF { get; set; }

        /// <summary>
        /// Sizes and places the chart canvas inside the text canvas and draws the frame, grid,
        /// ticks, PMV mark, title and labels.
        /// </summary>
        public void AddCartStyle(TextBlock tbTitle, TextBlock tbXLabel, TextBlock tbYLabel)
        {
            this.ChartCanvas.Width = System.Math.Max(0, this.TextCanvas.Width - LeftOffset - Margin);
            this.ChartCanvas.Height = System.Math.Max(0, this.TextCanvas.Height - BottomOffset - Margin);
            Canvas.SetLeft(this.ChartCanvas, LeftOffset);
            Canvas.SetTop(this.ChartCanvas, Margin);

            this.ChartCanvas.Children.Add(new Rectangle { Width = this.ChartCanvas.Width, Height = this.ChartCanvas.Height, Stroke = Brushes.Black });

            if (this.XTick > 0)
            {
                for (double x = this.Xmin; x <= this.Xmax + this.XTick / 1000; x += this.XTick)
                {
                    Point p = this.NormalizePoint(new Point(x, this.Ymin));
                    if (this.IsXGrid)
                    {
                        this.AddGridLine(new Point(p.X, 0), new Point(p.X, this.ChartCanvas.Height));
                    }
                    this.AddText(x, LeftOffset + p.X, Margin + this.ChartCanvas.Height + 2, true);
                }
            }

            if (this.YTick > 0)
            {
                for (double y = this.Ymin; y <= this.Ymax + this.YTick / 1000; y += this.YTick)
                {
                    Point p = this.NormalizePoint(new Point(this.Xmin, y));
                    if (this.IsYGrid)
                    {
                        this.AddGridLine(new Point(0, p.Y), new Point(this.ChartCanvas.Width, p.Y));
                    }
                    this.AddText(y, 0, Margin + p.Y, false);
                }
            }

            if (this.PMF >= this.Xmin && this.PMF <= this.Xmax)
            {
                double x = this.NormalizePoint(new Point(this.PMF, this.Ymin)).X;
                this.ChartCanvas.Children.Add(new Line { X1 = x, X2 = x, Y1 = this.ChartCanvas.Height, Y2 = this.ChartCanvas.Height - 8, Stroke = Brushes.Black, StrokeThickness = 2 });
            }

            tbTitle.Text = this.Title;
            tbXLabel.Text = this.XLabel;
            tbYLabel.Text = this.YLabel;
        }

        /// <summary>
        /// Maps a data point to the chart canvas: Xmin/Ymin at the lower left, Xmax/Ymax at the
        /// upper right.
        /// </summary>
        public Point NormalizePoint(Point pt)
        {
            double width = this.Xmax - this.Xmin;
            double height = this.Ymax - this.Ymin;
            return new Point(
                width == 0 ? 0 : (pt.X - this.Xmin) * this.ChartCanvas.Width / width,
                height == 0 ? 0 : this.ChartCanvas.Height - (pt.Y - this.Ymin) * this.ChartCanvas.Height / height);
        }

        private void AddGridLine(Point from, Point to)
        {
            var line = new Line { X1 = from.X, Y1 = from.Y, X2 = to.X, Y2 = to.Y, Stroke = this.GridLineColor, StrokeThickness = 1 };
            if (this.GridLinePattern == GridLinePatternEnum.Line)
            {
                line.StrokeDashArray = new DoubleCollection(new double[] { 4, 3 });
            }
            this.ChartCanvas.Children.Add(line);
        }

        private void AddText(double value, double x, double y, bool centred)
        {
            var tb = new TextBlock { Text = value.ToString("0.##", CultureInfo.CurrentCulture) };
            tb.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            Canvas.SetLeft(tb, centred ? x - tb.DesiredSize.Width / 2 : LeftOffset - tb.DesiredSize.Width - 3);
            Canvas.SetTop(tb, centred ? y : y - tb.DesiredSize.Height / 2);
            this.TextCanvas.Children.Add(tb);
        }
    }
}
