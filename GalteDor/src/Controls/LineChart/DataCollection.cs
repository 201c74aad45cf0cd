namespace GalteDor.Controls.LineChart
{
    using System.Collections.Generic;
    using System.Windows.Shapes;

    /// <summary>
    /// The series of a chart. AddLines draws each as a new polyline mapped into the plot area, with
    /// its symbols, so the series' own data points stay as given.
    /// </summary>
    public class DataCollection
    {
        public DataCollection()
        {
            this.DataList = new List<DataSeries>();
        }

        public List<DataSeries> DataList { get; set; }

        public void AddLines(ChartStyleGridLines cs)
        {
            foreach (DataSeries ds in this.DataList)
            {
                var line = new Polyline();
                ds.ApplyStroke(line);
                foreach (var point in ds.LineSeries.Points)
                {
                    var p = cs.NormalizePoint(point);
                    line.Points.Add(p);
                    ds.Symbols.AddSymbol(cs.ChartCanvas, p);
                }
                cs.ChartCanvas.Children.Add(line);
            }
        }
    }
}
