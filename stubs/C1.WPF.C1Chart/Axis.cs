// Stand-in for the C1 WPF chart (C1.WPF.C1Chart); the real library isn't available here.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace C1.WPF.C1Chart
{
    public enum AxisType { X, Y }

    public enum AxisPosition { Near, Far }

    /// <summary>
    /// An axis of the chart. With AutoMin/AutoMax its range follows the data of the series drawn
    /// on it; Scale below 1 zooms into the middle of the range.
    /// </summary>
    public class Axis : FrameworkElement
    {
        private double _min, _max, _majorUnit, _minorUnit, _scale = 1.0;
        private bool _autoMin = true, _autoMax = true, _isTime, _visible = true;
        private string _annoFormat;
        private object _title;
        private AxisPosition _position;
        private AxisType _axisType;

        internal ChartView View;

        public double Min { get { return _min; } set { _min = value; Changed(); } }
        public double Max { get { return _max; } set { _max = value; Changed(); } }
        public bool AutoMin { get { return _autoMin; } set { _autoMin = value; Changed(); } }
        public bool AutoMax { get { return _autoMax; } set { _autoMax = value; Changed(); } }
        public double MajorUnit { get { return _majorUnit; } set { _majorUnit = value; Changed(); } }
        public double MinorUnit { get { return _minorUnit; } set { _minorUnit = value; Changed(); } }
        public string AnnoFormat { get { return _annoFormat; } set { _annoFormat = value; Changed(); } }
        public object Title { get { return _title; } set { _title = value; Changed(); } }
        public AxisPosition Position { get { return _position; } set { _position = value; Changed(); } }
        public bool IsTime { get { return _isTime; } set { _isTime = value; Changed(); } }
        public AxisType AxisType { get { return _axisType; } set { _axisType = value; Changed(); } }
        public bool Visible { get { return _visible; } set { _visible = value; Changed(); } }
        public double Scale { get { return _scale; } set { _scale = value; Changed(); } }

        /// <summary>The range shown at the last drawing.</summary>
        public double ActualMin { get; internal set; }
        public double ActualMax { get; internal set; }

        /// <summary>Maps a data point into the plot area along this axis; the other coordinate stays.</summary>
        public Point PointFromData(Point data)
        {
            return AxisType == AxisType.X ? new Point(ToPlot(data.X), data.Y) : new Point(data.X, ToPlot(data.Y));
        }

        internal double ToPlot(double value)
        {
            Size plot = View == null || View.Chart == null ? new Size() : View.Chart.PlotSize;
            double range = ActualMax - ActualMin;
            if (range <= 0)
                return 0;
            return AxisType == AxisType.X
                ? (value - ActualMin) * plot.Width / range
                : plot.Height - (value - ActualMin) * plot.Height / range;
        }

        internal void SetRange(double dataMin, double dataMax)
        {
            double min = AutoMin ? dataMin : Min, max = AutoMax ? dataMax : Max;
            if (double.IsInfinity(min) || double.IsInfinity(max) || double.IsNaN(min) || double.IsNaN(max))
            {
                min = 0;
                max = 1;
            }
            if (max <= min)
                max = min + 1;
            double half = (max - min) * (Scale > 0 ? Scale : 1) / 2, middle = (max + min) / 2;
            ActualMin = middle - half;
            ActualMax = middle + half;
        }

        internal string Format(double value)
        {
            // On a time axis this stub ignores AnnoFormat and always uses the long time pattern
            // "T", whereas the C1 chart formats time labels with AnnoFormat too.
            return IsTime ? DateTime.FromOADate(value).ToString("T") : value.ToString(AnnoFormat);
        }

        private void Changed()
        {
            if (View != null && View.Chart != null)
                View.Chart.InvalidateArrange();
        }
    }

    public class AxisCollection : ObservableCollection<Axis>
    {
        public Axis this[string name]
        {
            get { return this.FirstOrDefault(a => a.Name == name); }
        }

        /// <summary>The axis at the index, or null when there is none.</summary>
        public new Axis this[int index]
        {
            // An index out of range gives null here, where the Collection indexer that this hides
            // throws ArgumentOutOfRangeException.
            get { return index >= 0 && index < Count ? base[index] : null; }
        }
    }
}
