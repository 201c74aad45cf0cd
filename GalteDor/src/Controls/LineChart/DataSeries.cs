namespace GalteDor.Controls.LineChart
{
    using System.Windows.Media;
    using System.Windows.Shapes;

    /// <summary>
    /// One line of the chart: its points in data coordinates (LineSeries.Points), its stroke, its
    /// symbols and its name in the legend.
    /// </summary>
    public class DataSeries
    {
        public DataSeries()
        {
            this.LineSeries = new Polyline();
            this.LineColor = Brushes.Black;
            this.LineThickness = 1;
            this.SeriesName = "Default";
            this.IsLegend = true;
            this.Symbols = new Symbols();
        }

        public enum LinePatternEnum
        {
            SOLID,
            DASH
        }

        public Polyline LineSeries { get; set; }

        public Brush LineColor { get; set; }

        public double LineThickness { get; set; }

        public LinePatternEnum LinePattern { get; set; }

        public string SeriesName { get; set; }

        /// <summary>Whether the series is listed in the legend.</summary>
        public bool IsLegend { get; set; }

        public Symbols Symbols { get; set; }

        /// <summary>Gives a shape this series' stroke.</summary>
        internal void ApplyStroke(Shape shape)
        {
            shape.Stroke = this.LineColor;
            shape.StrokeThickness = this.LineThickness;
            if (this.LinePattern == LinePatternEnum.DASH)
            {
                shape.StrokeDashArray = new DoubleCollection(new double[] { 4, 3 });
            }
        }
    }
}
