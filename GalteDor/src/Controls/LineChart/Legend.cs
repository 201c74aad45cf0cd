namespace GalteDor.Controls.LineChart
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Shapes;

    /// <summary>
    /// Lists the series shown in the legend, a line sample and the name each, in a framed box in
    /// the corner of the plot area its LegendPosition names.
    /// </summary>
    public class Legend
    {
        private const double RowHeight = 18;
        private const double SampleWidth = 25;

        public enum LegendPositionEnum
        {
            NorthEast
        }

        public Canvas LegendCanvas { get; set; }

        public bool IsLegend { get; set; }

        public LegendPositionEnum LegendPosition { get; set; }

        public void AddLegend(Canvas chartCanvas, DataCollection dc)
        {
            this.LegendCanvas.Children.Clear();
            var shown = dc.DataList.Where(ds => ds.IsLegend).ToList();
            if (!this.IsLegend || shown.Count == 0)
            {
                return;
            }

            double width = 0;
            for (int i = 0; i < shown.Count; i++)
            {
                double y = 5 + i * RowHeight + RowHeight / 2;
                var sample = new Line { X1 = 5, X2 = 5 + SampleWidth, Y1 = y, Y2 = y };
                shown[i].ApplyStroke(sample);
                this.LegendCanvas.Children.Add(sample);
                var name = new TextBlock { Text = shown[i].SeriesName };
                name.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                Canvas.SetLeft(name, 10 + SampleWidth);
                Canvas.SetTop(name, y - name.DesiredSize.Height / 2);
                this.LegendCanvas.Children.Add(name);
                width = System.Math.Max(width, name.DesiredSize.Width);
            }

            this.LegendCanvas.Width = width + SampleWidth + 15;
            this.LegendCanvas.Height = shown.Count * RowHeight + 10;
            this.LegendCanvas.Children.Insert(0, new Rectangle { Width = this.LegendCanvas.Width, Height = this.LegendCanvas.Height, Stroke = Brushes.Black, Fill = Brushes.White });
            Canvas.SetLeft(this.LegendCanvas, chartCanvas.Width - this.LegendCanvas.Width - 10);
            Canvas.SetTop(this.LegendCanvas, 10);
            Panel.SetZIndex(this.LegendCanvas, 1);
        }
    }
}
