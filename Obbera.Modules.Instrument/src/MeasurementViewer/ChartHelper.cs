using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using C1.WPF.C1Chart;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    /// <summary>
    /// Chart Helper works with C1Chart 
    /// </summary>
    public class ChartHelper
    {
        private readonly C1Chart _chart;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChartHelper"/> class.
        /// </summary>
        /// <param name="chart">The chart.</param>
        public ChartHelper(C1Chart chart)
        {
            _chart = chart;
            chart.ActionEnter += OnActionEnter;
            chart.ActionLeave += OnActionLeave;
            chart.Loaded += OnChartLoaded;
            ChartPalette = new Brush[] { };
            SetupAxes();
        }

        private void OnChartLoaded(object sender, RoutedEventArgs e)
        {
            if (_chart.Children.Count == 0)
                return;

            _chart.ClearValue(C1Chart.WidthProperty);
            _chart.ClearValue(C1Chart.HeightProperty);
            _chart.View.ClearValue(C1Chart.WidthProperty);
            _chart.View.ClearValue(C1Chart.HeightProperty);
            var border = _chart.Children[0] as Border;
            if (border != null)
            {
                border.Child.ClearValue(FrameworkElement.WidthProperty);
                border.Child.ClearValue(FrameworkElement.HeightProperty);
            }
            _chart.InvalidateVisual();
            _chart.UpdateLayout();
        }

        /// <summary>
        /// Occurs when zoom mode is changed
        /// </summary>
        public event EventHandler ZoomModeChanged;

        /// <summary>
        /// Gets all Y axes.
        /// </summary>
        public IEnumerable<Axis> AllYAxes
        {
            get
            {
                yield return _chart.View.AxisY;
                foreach (var axis in _chart.View.Axes.Where(x => x.Name.StartsWith("Y")))
                    yield return axis;
            }
        }

        /// <summary>
        /// Gets all X axes.
        /// </summary>
        public IEnumerable<Axis> AllXAxes
        {
            get { yield return _chart.View.AxisX; }
        }

        /// <summary>
        /// Gets all axes of the chart.
        /// </summary>
        public IEnumerable<Axis> AllAxes
        {
            get
            {
                foreach (var ax in AllXAxes)
                    yield return ax;
                foreach (var ax in AllYAxes)
                    yield return ax;
            }
        }

        /// <summary>
        /// Gets or sets the chart color palette.
        /// </summary>
        /// <value>
        /// The chart color palette.
        /// </value>
        public Brush[] ChartPalette
        {
            get
            {
                return (Brush[])_chart.CustomPalette;
            }
            set
            {
                _chart.CustomPalette = value;
            }
        }

        /// <summary>
        /// Resets all the scales of every axis of the chart
        /// </summary>
        public void ResetAllScales()
        {
            foreach (var a in AllAxes)
                a.Scale = 1.0;
        }

        /// <summary>
        /// Gets a value indicating whether chart is in zoom mode.
        /// </summary>
        /// <value>
        ///   <c>true</c> if chart is in zoom mode; otherwise, <c>false</c>.
        /// </value>
        public bool InZoomMode
        {
            get
            {
                return AllAxes.Any(x => Math.Round(x.Scale, 1) != 1.0);
            }
        }

        /// <summary>
        /// Updates the color palette.
        /// </summary>
        /// <param name="indicesAndColors">The indices and colors.</param>
        public void UpdateColorPalette(IEnumerable<Tuple<int, Color>> indicesAndColors)
        {
            var lastIndex = 0;
            var res = new List<Brush>();
            foreach (var item in indicesAndColors)
            {
                for (; lastIndex < item.Item1; lastIndex++)
                {
                    res.Add(Brushes.Transparent);
                }
                res.Add(new SolidColorBrush(item.Item2));
                lastIndex++;
            }
            ChartPalette = res.ToArray();
        }

        /// <summary>
        /// Switches the is time of X axis.
        /// </summary>
        /// <param name="isTime">if set to <c>true</c> [is time].</param>
        public void SwitchIsTimeOfXAxis(bool isTime)
        {
            _chart.View.AxisX.IsTime = isTime;
            _chart.UpdateLayout();
        }

        /// <summary>
        /// Setups the axes of the chart.
        /// </summary>
        private void SetupAxes()
        {
            var axisX = _chart.View.AxisX;
            axisX.Name = "X";
            axisX.AxisType = AxisType.X;
            axisX.IsTime = true;
            axisX.AutoMin = true;
            axisX.AutoMax = true;
            var axisY = _chart.View.AxisY;
            axisY.Visible = false;
            axisY.AxisType = AxisType.Y;
        }

        private void OnActionLeave(object sender, EventArgs e)
        {
            _chart.Cursor = Cursors.Arrow;
            if (sender is ScaleAction || sender is ZoomAction)
            {
                if (ZoomModeChanged != null)
                    ZoomModeChanged(this, EventArgs.Empty);
            }
        }

        private void OnActionEnter(object sender, EventArgs e)
        {
            if (sender is TranslateAction)
            {
                _chart.Cursor = Cursors.SizeAll;
            }
        }
    }
}
