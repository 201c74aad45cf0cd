// Stand-in for the C1 WPF chart (C1.WPF.C1Chart); the real library isn't available here. The chart
// draws each XYDataSeries as a line (broken at NaN values) in a plot area with the X axis and first
// visible Y axis labelled; it offers no mouse zoom or pan actions, so ActionEnter/ActionLeave are not raised.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;

namespace C1.WPF.C1Chart
{
    public enum SeriesDisplay { ShowNaNGap }

    public enum MeasureOption { X }

    /// <summary>
    /// These three are empty classes in this stub. In the C1 chart they are mouse actions that
    /// scale, zoom and pan the view.
    /// </summary>
    public class ScaleAction { }

    public class ZoomAction { }

    public class TranslateAction { }

    /// <summary>The line drawn for a series.</summary>
    public class PlotElement : Shape
    {
        internal Geometry Geometry = Geometry.Empty;

        protected override Geometry DefiningGeometry
        {
            get { return Geometry; }
        }
    }

    public class DataSeries
    {
        public IEnumerable ItemsSource { get; set; }
    }

    public class XYDataSeries : DataSeries
    {
        public string AxisX { get; set; }
        public string AxisY { get; set; }
        public Binding XValueBinding { get; set; }
        public Binding ValueBinding { get; set; }
        public SeriesDisplay Display { get; set; }

        public event EventHandler PlotElementLoaded;

        internal void OnPlotElementLoaded(PlotElement element)
        {
            var handler = PlotElementLoaded;
            if (handler != null)
                handler(element, EventArgs.Empty);
        }
    }

    public class ChartData
    {
        public ChartData()
        {
            Children = new ObservableCollection<DataSeries>();
        }

        public ObservableCollection<DataSeries> Children { get; private set; }
    }

    [ContentProperty("Axes")]
    public class ChartView : FrameworkElement
    {
        internal C1Chart Chart;

        public ChartView()
        {
            AxisX = new Axis { AxisType = AxisType.X, View = this };
            AxisY = new Axis { AxisType = AxisType.Y, View = this };
            Axes = new AxisCollection();
            Axes.CollectionChanged += (s, e) =>
            {
                foreach (Axis axis in Axes)
                    axis.View = this;
            };
        }

        public Axis AxisX { get; private set; }
        public Axis AxisY { get; private set; }
        public AxisCollection Axes { get; private set; }

        public Point DataIndexToPoint(int seriesIndex, int dataIndex)
        {
            return Chart.PlotPoints[seriesIndex][dataIndex];
        }

        /// <summary>The index of the series' point nearest along X to the plot position, or -1.</summary>
        public int DataIndexFromPoint(Point point, int seriesIndex, MeasureOption option, out double distance)
        {
            // This stub ignores the option argument and always measures distance along X only. The
            // C1 chart can also measure along Y or along both when asked.
            distance = double.MaxValue;
            int found = -1;
            if (seriesIndex < 0 || seriesIndex >= Chart.PlotPoints.Count)
                return found;
            Point[] points = Chart.PlotPoints[seriesIndex];
            for (int i = 0; i < points.Length; i++)
            {
                double d = Math.Abs(points[i].X - point.X);
                if (!double.IsNaN(points[i].Y) && d < distance)
                {
                    distance = d;
                    found = i;
                }
            }
            return found;
        }

        public Point GetPosition(MouseEventArgs args)
        {
            return args.GetPosition(Chart.Plot);
        }

        internal Axis FindAxis(string name, Axis fallback)
        {
            if (name == AxisX.Name)
                return AxisX;
            if (name == AxisY.Name)
                return AxisY;
            return Axes[name] ?? fallback;
        }
    }

    public class C1Chart : Panel
    {
        private const double LeftMargin = 50, BottomMargin = 20;
        private static readonly Brush[] DefaultPalette = { Brushes.Blue, Brushes.Red, Brushes.Green, Brushes.Orange, Brushes.Purple, Brushes.Brown };
        private readonly Border _border;
        private readonly Canvas _labels = new Canvas();
        private ChartView _view;

        internal readonly Canvas Plot = new Canvas { ClipToBounds = true };
        internal readonly List<Point[]> PlotPoints = new List<Point[]>();

        public C1Chart()
        {
            _border = new Border { Child = Plot, BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1) };
            Children.Add(_border);
            Children.Add(_labels);
            Data = new ChartData();
            Data.Children.CollectionChanged += OnSeriesChanged;
            View = new ChartView();
        }

        public event EventHandler ActionEnter;
        public event EventHandler ActionLeave;

        public ChartView View
        {
            get { return _view; }
            set
            {
                _view = value;
                _view.Chart = this;
                InvalidateArrange();
            }
        }

        public ChartData Data { get; private set; }

        public IEnumerable<Brush> CustomPalette { get; set; }

        internal Size PlotSize
        {
            get { return new Size(Plot.ActualWidth, Plot.ActualHeight); }
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            foreach (UIElement child in Children)
                child.Measure(availableSize);
            return new Size(double.IsInfinity(availableSize.Width) ? 0 : availableSize.Width, double.IsInfinity(availableSize.Height) ? 0 : availableSize.Height);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            var plot = new Rect(LeftMargin, 0, Math.Max(0, finalSize.Width - LeftMargin), Math.Max(0, finalSize.Height - BottomMargin));
            _border.Arrange(plot);
            _labels.Arrange(new Rect(finalSize));
            Redraw(new Size(Math.Max(0, plot.Width - 2), Math.Max(0, plot.Height - 2)), plot);
            return finalSize;
        }

        private void OnSeriesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (DataSeries series in e.NewItems ?? new DataSeries[0])
            {
                var items = series.ItemsSource as INotifyCollectionChanged;
                if (items != null)
                    items.CollectionChanged += (s, a) => InvalidateArrange();
            }
            InvalidateArrange();
        }

        private void Redraw(Size plotSize, Rect plotRect)
        {
            Plot.Children.Clear();
            _labels.Children.Clear();
            PlotPoints.Clear();
            var series = Data.Children.OfType<XYDataSeries>().ToList();
            var values = series.Select(s => (s.ItemsSource ?? new object[0]).Cast<object>()
                .Select(item => new Point(ValueOf(item, s.XValueBinding), ValueOf(item, s.ValueBinding))).ToArray()).ToList();

            foreach (Axis axis in new[] { View.AxisX, View.AxisY }.Concat(View.Axes))
            {
                Axis current = axis;
                var data = series.SelectMany((s, i) => current == View.AxisX ? (View.FindAxis(s.AxisX, View.AxisX) == current ? values[i].Select(p => p.X) : new double[0])
                                                                            : (View.FindAxis(s.AxisY, View.AxisY) == current ? values[i].Select(p => p.Y) : new double[0]))
                    .Where(v => !double.IsNaN(v)).ToList();
                current.SetRange(data.Count > 0 ? data.Min() : double.NaN, data.Count > 0 ? data.Max() : double.NaN);
            }

            Brush[] palette = (CustomPalette ?? DefaultPalette).ToArray();
            for (int i = 0; i < series.Count; i++)
            {
                Axis x = View.FindAxis(series[i].AxisX, View.AxisX), y = View.FindAxis(series[i].AxisY, View.AxisY);
                Point[] points = values[i].Select(p => new Point(ToPlot(x, p.X, plotSize), ToPlot(y, p.Y, plotSize))).ToArray();
                PlotPoints.Add(points);
                var geometry = new StreamGeometry();
                using (StreamGeometryContext context = geometry.Open())
                {
                    bool drawing = false;
                    foreach (Point p in points)
                    {
                        if (double.IsNaN(p.X) || double.IsNaN(p.Y))
                            drawing = false;
                        else if (drawing)
                            context.LineTo(p, true, false);
                        else
                        {
                            context.BeginFigure(p, false, false);
                            drawing = true;
                        }
                    }
                }
                var element = new PlotElement { Geometry = geometry, StrokeThickness = 1, Stroke = palette.Length > 0 ? palette[i % palette.Length] : Brushes.Black };
                Plot.Children.Add(element);
                series[i].OnPlotElementLoaded(element);
            }

            AddLabels(View.AxisX, plotSize, plotRect);
            Axis shownY = new[] { View.AxisY }.Concat(View.Axes).FirstOrDefault(a => a.Visible && a.AxisType == AxisType.Y);
            if (shownY != null)
                AddLabels(shownY, plotSize, plotRect);
        }

        private static double ToPlot(Axis axis, double value, Size plotSize)
        {
            double range = axis.ActualMax - axis.ActualMin;
            if (double.IsNaN(value) || range <= 0)
                return double.NaN;
            return axis.AxisType == AxisType.X ? (value - axis.ActualMin) * plotSize.Width / range : plotSize.Height - (value - axis.ActualMin) * plotSize.Height / range;
        }

        private void AddLabels(Axis axis, Size plotSize, Rect plotRect)
        {
            double range = axis.ActualMax - axis.ActualMin;
            double step = axis.MajorUnit > 0 && range / axis.MajorUnit <= 50 ? axis.MajorUnit : range / 5;
            for (double v = axis.ActualMin; step > 0 && v <= axis.ActualMax + step / 1000; v += step)
            {
                var text = new TextBlock { Text = axis.Format(v), FontSize = 10 };
                double position = ToPlot(axis, v, plotSize);
                if (axis.AxisType == AxisType.X)
                {
                    Canvas.SetLeft(text, plotRect.Left + position);
                    Canvas.SetTop(text, plotRect.Bottom + 2);
                }
                else
                {
                    Canvas.SetLeft(text, 2);
                    Canvas.SetTop(text, plotRect.Top + position - 6);
                }
                _labels.Children.Add(text);
            }
        }

        /// <summary>The item's value at the binding's property path as a number: dates as OLE automation dates, time spans in days, anything else not numeric as NaN.</summary>
        private static double ValueOf(object item, Binding binding)
        {
            if (item == null || binding == null || binding.Path == null)
                return double.NaN;
            object value = item;
            foreach (string part in binding.Path.Path.Split('.'))
            {
                var property = value == null ? null : value.GetType().GetProperty(part);
                value = property == null ? null : property.GetValue(value, null);
            }
            if (value is DateTime)
                return ((DateTime)value).ToOADate();
            if (value is TimeSpan)
                return ((TimeSpan)value).TotalDays;
            return value is IConvertible && !(value is string) ? Convert.ToDouble(value) : double.NaN;
        }
    }
}
