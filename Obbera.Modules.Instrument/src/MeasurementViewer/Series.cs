/*
 * Wraps an observable collection of measure values as a C1Chart XY series plotted against either
 * absolute time or offset since start. As items are added, it tracks the value range and time span
 * of valid points and reports changes through MinMaxChanged and StartStopMeasureDateChanged.
 * Comment markers are green ellipses placed on the plot panel at points that have comments. They
 * can be drawn only after PlotElementLoaded supplies that panel, and are rebuilt when
 * CommentUiActive toggles or a point's comment changes. The indexer builds chart-positioned
 * SeriesPoint objects and stays subscribed to their events until they dispose.
 */
namespace Obbera.Modules.Instrument.MeasurementViewer
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Media;
    using System.Windows.Shapes;

    using C1.WPF.C1Chart;

    using Obbera.BusinessObjects.Measurement.Interfaces;
    using Obbera.Modules.Interfaces;

    public class Series
    {
        /// <summary>
        /// Property names of the measure value used as the X binding path, so they must match those
        /// property names.
        /// </summary>
        private const string MeasureValueTimeProperty = "MeasuredAt";
        private const string MeasureValueOffsetProperty = "OffsetSinceStart";
        private const int markerRadius = 5;
        /// <summary>
        /// Markers keep no link to their point, so they are found again by canvas position within
        /// this distance.
        /// </summary>
        private const double positionTolerance = 0.01;

        private readonly C1Chart _chart;
        private readonly List<UIElement> _commentUiChildren = new List<UIElement>();

        private bool _commentUiActive;
        /// <summary>
        /// Start begins at MaxValue and stop at MinValue so the first valid point sets both. Until
        /// then start exceeds stop and no date event is raised.
        /// </summary>
        private DateTime _currentMinStart = DateTime.MaxValue;
        private DateTime _currentMaxStop = DateTime.MinValue;
        private Panel _plotParent;

        internal event MinMaxEventHandler MinMaxChanged;

        internal event EventHandler<StartStopMeasureDateEventArgs> StartStopMeasureDateChanged;

        /// <summary>
        /// Same sentinel scheme as the dates: the first valid non-NaN value becomes both max and
        /// min.
        /// </summary>
        private float _actualMax = float.MinValue;
        private float _actualMin = float.MaxValue;
        private int _precision;

        private readonly LocalizerClass _localize;

        private bool _showingRelative;
        /// <summary>
        /// Chart child index recorded the first time the series is added; -1 until then, and later
        /// re-adds leave it unchanged.
        /// </summary>
        private int _pristineIndex = -1;
        private bool _pristine = true;

        public Series(
            C1Chart chart,
            ChannelEventArgs args,
            ObservableCollection<IMeasureValue> measures,
            bool currentlyShowingRelative,
            LocalizerClass localize)
        {
            _chart = chart;
            _showingRelative = currentlyShowingRelative;
            _localize = localize;

            Values = measures;
            // ItemsSource is the same collection as Values, so additions reach both the chart and
            // OnMeasureValuesChanged.
            ChartData = new XYDataSeries
            {
                AxisX = "X",
                AxisY = args.RelevantAxis,
                ItemsSource = measures,
                XValueBinding = new Binding(_showingRelative ? MeasureValueOffsetProperty : MeasureValueTimeProperty),
                ValueBinding = new Binding("ValueAsFloat"),
                Display = SeriesDisplay.ShowNaNGap
            };
            ChartData.PlotElementLoaded += OnPlotElementLoaded;
            YAxisName = args.RelevantAxis;

            measures.CollectionChanged += OnMeasureValuesChanged;
        }

        public XYDataSeries ChartData { get; private set; }

        public string YAxisName { get; private set; }

        public void SwitchToAbsolute()
        {
            RefreshXBinding(new Binding(MeasureValueTimeProperty));
            _showingRelative = false;
        }

        public void SwitchToRelative()
        {
            RefreshXBinding(new Binding(MeasureValueOffsetProperty));
            _showingRelative = true;
        }

        /// <summary>
        /// The values are copied out, the binding is swapped, then the collection is cleared and
        /// refilled so the chart reads every point through the new binding. Clear carries no
        /// NewItems, and re-adding the same values leaves the tracked range unchanged, so no range
        /// events follow.
        /// </summary>
        private void RefreshXBinding(Binding xValueBinding)
        {
            var queue = new Queue<IMeasureValue>(Values);
            ChartData.XValueBinding = xValueBinding;
            Values.Clear();
            while (queue.Count > 0)
            {
                Values.Add(queue.Dequeue());
            }
        }

        public bool CommentUiActive
        {
            get
            {
                return _commentUiActive;
            }

            set
            {
                // Ignoring an unchanged value avoids needlessly removing and recreating all
                // markers.
                if (value == _commentUiActive)
                {
                    return;
                }

                _commentUiActive = value;
                UpdateCommentUi();
            }
        }

        private void AddCommentUiElements()
        {
            // Clearing first keeps repeated calls from stacking duplicate markers.
            RemoveCommentUiElements();

            var values = (IList<IMeasureValue>)ChartData.ItemsSource;
            for (var i = 0; i < values.Count; ++i)
            {
                var mValue = values[i];
                if (string.IsNullOrWhiteSpace(mValue.Comment))
                {
                    continue;
                }

                // The indexer supplies the chart position and subscribes to the point's comment
                // events.
                CreateCommentUi(this[i]);
            }
        }

        private void CreateCommentUi(SeriesPoint seriesPoint)
        {
            // Without a panel nothing is drawn; OnPlotElementLoaded later calls UpdateCommentUi,
            // which draws the markers.
            if (_plotParent == null)
            {
                return;
            }

            var marker = new Ellipse
            {
                Width = markerRadius * 2, 
                Height = markerRadius * 2, 
                Fill = new SolidColorBrush(Colors.Green)
            };
            // The radius is subtracted to centre the ellipse on the point: a point at (100, 50)
            // gives left 95 and top 45.
            Canvas.SetLeft(marker, seriesPoint.XPosition - markerRadius);
            Canvas.SetTop(marker, seriesPoint.YPosition - markerRadius);
            marker.ToolTip = seriesPoint.Comment;

            _commentUiChildren.Add(marker);
            _plotParent.Children.Add(marker);
        }

        private UIElement GetCorrespondingMarker(SeriesPoint sp)
        {
            // This undoes the centring offset: 95 - 100 + 5 = 0, which is within tolerance, so the
            // marker placed for (100, 50) is matched.
            return _commentUiChildren.FirstOrDefault(
                ui => Math.Abs(Canvas.GetLeft(ui) - sp.XPosition + markerRadius) < positionTolerance && Math.Abs(Canvas.GetTop(ui) - sp.YPosition + markerRadius) < positionTolerance);
        }

        private void RemoveCommentUiElements()
        {
            foreach (var ui in _commentUiChildren)
            {
                _plotParent.Children.Remove(ui);
            }

            _commentUiChildren.Clear();
        }

        private void RemoveCommentUiElement(SeriesPoint sp)
        {
            var correspondingMarker = GetCorrespondingMarker(sp);

            if (correspondingMarker == null)
            {
                return;
            }

            RemoveMarker(correspondingMarker);
        }

        private void RemoveMarker(UIElement correspondingMarker)
        {
            _plotParent.Children.Remove(correspondingMarker);
            _commentUiChildren.Remove(correspondingMarker);
        }

        private void UpdateCommentUi()
        {
            if (_plotParent == null)
            {
                return;
            }

            if (!CommentUiActive)
            {
                RemoveCommentUiElements();
                return;
            }

            AddCommentUiElements();
        }

        private void OnMeasureValuesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Clear and removals carry no NewItems, so the tracked range and time span only ever
            // widen.
            if (e == null || e.NewItems == null)
            {
                return;
            }

            // Old values are snapshotted so a whole batch raises at most one event of each kind.
            var maxOld = _actualMax;
            var minOld = _actualMin;
            var minStartOld = _currentMinStart;
            var maxStopOld = _currentMaxStop;

            foreach (IMeasureValue obj in e.NewItems)
            {
                // Points with a measurement error affect neither range nor time span.
                if (obj.MeasError != MeasError.valid)
                {
                    continue;
                }

                CheckMinMaxValue(obj.ValueAsFloat, obj.Channel.Precision);

                CheckStartStopDate(obj.MeasuredAt);
            }

            RaiseMinMaxChanged(maxOld, minOld);
            RaiseStartStopMeasureDateChanged(minStartOld, maxStopOld);
        }

        private void CheckMinMaxValue(float currentValue, int currentPrecision)
        {
            // NaN points are skipped entirely, including the precision update.
            if (float.IsNaN(currentValue))
            {
                return;
            }

            if (currentValue > _actualMax)
            {
                _actualMax = currentValue;
            }

            if (currentValue < _actualMin)
            {
                _actualMin = currentValue;
            }

            // The precision reported is that of the last valid non-NaN value seen.
            _precision = currentPrecision;
        }

        private void CheckStartStopDate(DateTime measuredAt)
        {
            if (measuredAt < _currentMinStart)
            {
                _currentMinStart = measuredAt;
            }

            if (_currentMaxStop < measuredAt)
            {
                _currentMaxStop = measuredAt;
            }
        }

        private void RaiseMinMaxChanged(float maxOld, float minOld)
        {
            // Nothing is raised unless min or max actually moved.
            if (minOld == _actualMin && maxOld == _actualMax)
            {
                return;
            }

            var handler = MinMaxChanged;
            if (handler == null)
            {
                return;
            }

            var e = new MinMaxEventArgs(YAxisName, _actualMin, _actualMax, _precision);
            handler(this, e);
        }

        private void RaiseStartStopMeasureDateChanged(DateTime minStartOld, DateTime maxStopOld)
        {
            // Start equal to stop is also suppressed. With one point at t1, start and stop are
            // both t1 and nothing is raised. A second point at a later t2 raises an event for t1
            // to t2.
            if (_currentMinStart >= _currentMaxStop || (minStartOld == _currentMinStart && maxStopOld == _currentMaxStop))
            {
                return;
            }

            var handler = StartStopMeasureDateChanged;
            if (handler == null)
            {
                return;
            }

            StartStopMeasureDateEventArgs args = new StartStopMeasureDateEventArgs(YAxisName, _currentMinStart, _currentMaxStop);
            handler(this, args);
        }

        public int PristineIndex
        {
            get
            {
                return _pristineIndex;
            }
        }

        public Color SeriesColor { get; set; }

        /// <summary>
        /// Every access builds a new SeriesPoint with its own event subscriptions, released only
        /// when it raises Disposing. X comes from the chart's placement of this data index, and Y
        /// from mapping the point's value on this series' own axis.
        /// </summary>
        public SeriesPoint this[int dataIndex]
        {
            get
            {
                var value = Values[dataIndex];
                var sp = new SeriesPoint(value, _showingRelative, _localize);
                sp.Disposing += OnSeriesPointDisposing;
                sp.CommentChanged += OnSeriesPointCommentChanged;
                var p0 = _chart.View.DataIndexToPoint(SeriesIndex, dataIndex);
                var p1 = _chart.View.Axes[YAxisName].PointFromData(new Point(0, sp.YValue));
                var pX = new Point(p0.X, p1.Y);
                sp.SetDisplayPosition(pX);
                return sp;
            }
        }

        public bool ShownInChart { get; private set; }

        /// <summary>
        /// -1 while the series is not among the chart's data children.
        /// </summary>
        public int SeriesIndex
        {
            get
            {
                if (ChartData == null)
                {
                    return -1;
                }

                return _chart.Data.Children.IndexOf(ChartData);
            }
        }

        public ObservableCollection<IMeasureValue> Values { get; private set; }

        public void AddSeriesToChart()
        {
            // Adding is skipped when already present, so repeated calls never insert the series
            // twice.
            if (SeriesIndex == -1 && ChartData != null)
            {
                _chart.Data.Children.Add(ChartData);
                if (_pristine)
                {
                    _pristineIndex = SeriesIndex;
                    _pristine = false;
                }
            }

            ShownInChart = true;
        }

        /// <summary>
        /// The pristine index is kept, so a later re-add does not overwrite it.
        /// </summary>
        public void RemoveFromChart()
        {
            _chart.Data.Children.Remove(ChartData);
            ShownInChart = false;
        }

        private void OnPlotElementLoaded(object sender, EventArgs e)
        {
            var pe = (PlotElement)sender;
            // The plot element's parent panel is where the comment markers are placed.
            _plotParent = (Panel)pe.Parent;
            UpdateCommentUi();
        }

        private void OnSeriesPointDisposing(object sender, EventArgs e)
        {
            var sp = (SeriesPoint)sender;
            // Unhooking lets the point be released without keeping this series' handlers attached.
            sp.Disposing -= OnSeriesPointDisposing;
            sp.CommentChanged -= OnSeriesPointCommentChanged;
        }

        private void OnSeriesPointCommentChanged(object sender, EventArgs e)
        {
            var sp = (SeriesPoint)sender;
            if (!CommentUiActive)
            {
                return;
            }

            // An edited comment replaces the marker at that position with a new one carrying the
            // new tooltip. A removed comment only removes the marker.
            if (sp.HasComment)
            {
                RemoveCommentUiElement(sp);
                CreateCommentUi(sp);
            }

            if (sp.CommentWasRemoved)
            {
                RemoveCommentUiElement(sp);
            }
        }
    }
}
