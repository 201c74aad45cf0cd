/*
 * Shows the PMV/PPD result of a measurement protocol on a tab with a line chart. The constructor
 * builds the view and keeps its chart. ActivateNotification subscribes to the protocol's start and
 * stop events. Each stop, and an activation while no measurement runs, calls ProcessProtocolData.
 * It reads the extra measurement parameters into bindable properties, raises
 * DataAcquisitionFinished, and renders a fresh chart snapshot. The report methods encode that
 * cached snapshot as PNG, so the stored image matches the last processed data rather than the
 * chart's current size.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces.PMV;
using Obbera.DataAccess.Interfaces;
using Obbera.Library.Measurement;
using GalteDor;
using GalteDor.Controls.LineChart;

namespace Obbera.Modules.Instrument.MeasurementViewer.PMVPPD
{
    internal class PmvPpdViewModel : OnlineViewModel, IReportRequirements
    {
        /// <summary>
        /// Cached chart snapshot. ProcessProtocolData clears it and renders it again, and the
        /// report methods reuse it.
        /// </summary>
        private BitmapFrame _chartBitmapBeforeResizing;
        /// <summary>
        /// Guards ActivateNotification so repeated calls do not subscribe the handlers twice.
        /// </summary>
        private volatile bool isNotificationActivated;
        /// <summary>
        /// Tolerance for the axis setters: changes of 0.01 or less are ignored.
        /// </summary>
        private readonly double epsilon = 0.01;
        private readonly ObberaLineChart lineChart;
        private readonly IProtocol protocol;

        /// <summary>
        /// The view is created with this instance as DataContext so its bindings resolve here. Its
        /// named chart is kept for later rendering, and the view becomes the tab content. The
        /// database argument is not stored.
        /// </summary>
        public PmvPpdViewModel(IProtocol protocol, IDatabase database)
            : base(ResourceHandler.GetResourceManager())
        {
            this.protocol = protocol;

            ObberaTabItem = new ObberaTabItem
            {
                Header = localize["Tab.PmvPpd.Text"]
            };
            var view = new PmvPpdView { DataContext = this };
            lineChart = view.lineChart;
            ObberaTabItem.Content = view;
        }

        /// <summary>
        /// Subscribing only once matters because C# events would otherwise call each handler once
        /// per subscription. If the protocol already finished, its data is shown at once instead of
        /// waiting for a Stopped event.
        /// </summary>
        public void ActivateNotification()
        {
            if (!isNotificationActivated)
            {
                isNotificationActivated = true;
                if (protocol != null)
                {
                    protocol.Started += OnProtocolStarted;
                    protocol.Stopped += OnProtocolStopped;
                    if (!protocol.IsMeasuring) ProcessProtocolData();
                }
            }
        }

        /// <summary>
        /// Unsubscribes whether or not activation happened; removing a handler that was never added
        /// has no effect for C# events.
        /// </summary>
        public void DeactivateNotification()
        {
            if (protocol != null)
            {
                protocol.Stopped -= OnProtocolStopped;
                protocol.Started -= OnProtocolStarted;
            }
            isNotificationActivated = false;
        }

        public event EventHandler DataAcquisitionFinished;

        private void OnProtocolStarted(object sender, EventArgs eventArgs) { }

        private void OnProtocolStopped(object sender, EventArgs eventArgs) => ProcessProtocolData();

        /// <summary>
        /// Order matters: the properties are filled before DataAcquisitionFinished is raised, so
        /// subscribers see the new values. The cache is cleared before rendering so the snapshot
        /// reflects the newly processed data.
        /// </summary>
        private void ProcessProtocolData()
        {
            if (protocol != null)
            {
                ProcessExtraMeasurementParameters();
                DataAcquisitionFinished?.Invoke(this, EventArgs.Empty);
                _chartBitmapBeforeResizing = null;
                FetchBitmapFrameFromElement(lineChart);
            }
        }

        /// <summary>
        /// The cast to dynamic makes the runtime type of the stored value pick the GetLocalizedName
        /// overload.
        /// </summary>
        private string DetermineUnit(string unitKey)
        {
            object value = TryGetExtraMeasurementValue(unitKey);
            return UnitName.GetLocalizedName((dynamic)value);
        }

        /// <summary>
        /// A missing key yields 0.0. Each number is rounded to two decimals away from zero, so
        /// 1.125 becomes 1.13 and -0.125 becomes -0.13. The units are looked up by their own keys.
        /// </summary>
        private void ProcessExtraMeasurementParameters()
        {
            object activityValue = TryGetExtraMeasurementValue(PmvParameterKeys.Activity) ?? 0.0;
            Activity = Math.Round((dynamic)activityValue, 2, MidpointRounding.AwayFromZero);

            object clothIsolationValue = TryGetExtraMeasurementValue(PmvParameterKeys.ClothIsolation) ?? 0.0;
            ClothIsolation = Math.Round((dynamic)clothIsolationValue, 2, MidpointRounding.AwayFromZero);

            /// Process PMV parameters.
            object pmvValue = TryGetExtraMeasurementValue(PmvParameterKeys.PmvValue) ?? 0.0;
            PmvMeanValue = Math.Round((dynamic)pmvValue, 2, MidpointRounding.AwayFromZero);

            PmvUnit = DetermineUnit(PmvParameterKeys.PmvUnit);

            /// Process Ppd parameters.
            object ppdValue = TryGetExtraMeasurementValue(PmvParameterKeys.PpdValue) ?? 0.0;
            PpdMeanValue = Math.Round((dynamic)ppdValue, 2, MidpointRounding.AwayFromZero);

            PpdUnit = DetermineUnit(PmvParameterKeys.PpdUnit);
        }

        /// <summary>
        /// Returns null when the key is absent, because TryGetValue leaves the out value at its
        /// default. Callers reach this only after ProcessProtocolData has checked that protocol is
        /// not null.
        /// </summary>
        private object TryGetExtraMeasurementValue(string key)
        {
            protocol.ExtraMeasurementParameters.TryGetValue(key, out object value);
            return value;
        }

        /// <summary>
        /// The label and chart properties are backed by the base class store. Each getter's second
        /// argument is the value returned until a setter runs.
        /// </summary>
        public string ActivityLabel
        {
            get { return Get(() => ActivityLabel, "Tätigkeit"); }
            set { Set(() => ActivityLabel, value); }
        }

        public double Activity
        {
            get { return Get(() => Activity); }
            set { Set(() => Activity, value); }
        }

        public string ClothIsolationLabel
        {
            get { return Get(() => ClothIsolationLabel, "Isolierung Kleidung"); }
            set { Set(() => ClothIsolationLabel, value); }
        }

        public double ClothIsolation
        {
            get { return Get(() => ClothIsolation); }
            set { Set(() => ClothIsolation, value); }
        }

        public string PpdValueLabel
        {
            get { return Get(() => PpdValueLabel, "PPD: "); }
            set { Set(() => PpdValueLabel, value); }
        }

        public double PpdMeanValue
        {
            get { return Get(() => PpdMeanValue, 0.0); }
            set { Set(() => PpdMeanValue, value); }
        }

        public string PpdUnit
        {
            // Until a measurement is processed, both units show the localized name of Unit.NoUnit.
            get { return Get(() => PpdUnit, UnitName.GetLocalizedName(Unit.NoUnit)); }
            set { Set(() => PpdUnit, value); }
        }

        public string PmvValueLabel
        {
            get { return Get(() => PmvValueLabel, "PMV: "); }
            set { Set(() => PmvValueLabel, value); }
        }

        public double PmvMeanValue
        {
            get { return Get(() => PmvMeanValue, 0.0); }
            set { Set(() => PmvMeanValue, value); }
        }

        public string PmvUnit
        {
            get { return Get(() => PmvUnit, UnitName.GetLocalizedName(Unit.NoUnit)); }
            set { Set(() => PmvUnit, value); }
        }

        public Brush GridLineColor
        {
            get { return Get(() => GridLineColor, (Brush)Brushes.Gray); }
            set { Set(() => GridLineColor, value); }
        }
        
        public ChartStyleGridLines.GridLinePatternEnum GridLinePattern
        {
            get { return Get(() => GridLinePattern, ChartStyleGridLines.GridLinePatternEnum.Line); }
            set { Set(() => GridLinePattern, value); }
        }

        public bool IsXGrid
        {
            get { return Get(() => IsXGrid, true); }
            set { Set(() => IsXGrid, value); }
        }

        public bool IsYGrid
        {
            get { return Get(() => IsYGrid, false); }
            set { Set(() => IsYGrid, value); }
        }

        public string XLabel
        {
            get { return Get(() => XLabel, "PMV (predicted mean vote)"); }
            set { Set(() => XLabel, value); }
        }

        /// <summary>
        /// With XMax at 3.0, setting 3.005 keeps 3.0 and raises no change, while 3.02 is stored.
        /// The other axis setters below behave the same way.
        /// </summary>
        public double XMax
        {
            get { return Get(() => XMax, 3.0); }
            set
            {
                if (Math.Abs(XMax - value) > epsilon) Set(() => XMax, value);
            }
        }

        public double XMin
        {
            get { return Get(() => XMin, -3.0); }
            set
            {
                if (Math.Abs(XMin - value) > epsilon) Set(() => XMin, value);
            }
        }

        public string YLabel
        {
            get { return Get(() => YLabel, "PPD (predicted percentage of dissatisfied, [%])"); }
            set { Set(() => YLabel, value); }
        }

        public double YMax
        {
            get { return Get(() => YMax, 110.0); }
            set
            {
                if (Math.Abs(YMax - value) > epsilon) Set(() => YMax, value);
            }
        }

        public double YMin
        {
            get { return Get(() => YMin, 0.0); }
            set
            {
                if (Math.Abs(YMin - value) > epsilon) Set(() => YMin, value);
            }
        }

        public double YTick
        {
            get { return Get(() => YTick, 10.0); }
            set
            {
                if (Math.Abs(YTick - value) > epsilon) Set(() => YTick, value);
            }
        }

        public string Title
        {
            get { return Get(() => Title, "Graphic View PMV-PPD"); }
            set { Set(() => Title, value); }
        }

        /// <summary>
        /// Encodes the cached snapshot, rendering it first if none exists yet. The MemoryStream is
        /// returned with its position after the written PNG data.
        /// </summary>
        public Stream GetChartImage()
        {
            Stream stream = new MemoryStream();
            var encoder = new PngBitmapEncoder();
            BitmapFrame frame = FetchBitmapFrameFromElement(lineChart);
            encoder.Frames.Add(frame);
            encoder.Save(stream);
            return stream;
        }

        public Stream GetLegendImage()
        {
            Stream stream = new MemoryStream();
            var encoder = new PngBitmapEncoder();
            // the legend is drawn inside the chart image: a blank frame, as an encoder without frames cannot save
            encoder.Frames.Add(BitmapFrame.Create(BitmapSource.Create(1, 1, 96, 96, System.Windows.Media.PixelFormats.Pbgra32, null, new byte[4], 4)));
            encoder.Save(stream);
            return null;
        }

        /// <summary>
        /// Renders once and then returns the cache until ProcessProtocolData clears it. If the
        /// chart has never been laid out (ActualWidth 0, for example because the tab was not shown
        /// yet), it is measured and arranged at 800 by 600. A chart that is 0 wide gives 800x600
        /// pixels at 96 dpi. A shown 640x480 chart is captured at its actual size.
        /// </summary>
        private BitmapFrame FetchBitmapFrameFromElement(FrameworkElement chart)
        {
            if (_chartBitmapBeforeResizing == null)
            {
                var isChartResized = chart.ActualWidth <= 0;
                var inputWidth = isChartResized ? 800 : chart.ActualWidth;
                var inputHeight = isChartResized ? 600 : chart.ActualHeight;
                if (isChartResized)
                {
                    chart.BeginInit();
                    chart.Width = inputWidth;
                    chart.Height = inputHeight;
                    chart.Measure(new Size(inputWidth, inputHeight));
                    chart.Arrange(new Rect(0, 0, inputWidth, inputHeight));
                    chart.EndInit();
                    chart.UpdateLayout();
                }
                var renderBitmap = new RenderTargetBitmap((int)inputWidth,
                    (int)inputHeight, 96.0, 96.0, PixelFormats.Default);
                renderBitmap.Render(chart);
                _chartBitmapBeforeResizing = BitmapFrame.Create(renderBitmap);
            }
            return _chartBitmapBeforeResizing;
        }
    }
}
