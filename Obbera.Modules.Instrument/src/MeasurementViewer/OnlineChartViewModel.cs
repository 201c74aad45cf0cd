/*
 * Builds the chart tab for a measurement protocol and renders the chart and its legend to PNG
 * streams. The constructor creates an OnlineChart control and places it in a tab item. Its
 * DataContext is a ChartModel built from the chart, its crosshair, the protocol, the localisation
 * resources and the config. Activate and Deactivate forward to that model. Chart images come from
 * the C1Chart kept at construction, and a default layout is forced when the chart has never been
 * measured.
 */
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.DB;
using Obbera.Modules.Instrument.MeasurementViewer;
using GalteDor;
using IProtocol = Obbera.BusinessObjects.Measurement.Interfaces.IProtocol;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    public class OnlineChartViewModel : OnlineViewModel, IReportRequirements
    {
        private readonly C1.WPF.C1Chart.C1Chart _chart;
        private ChartModel _chartModel;

        public OnlineChartViewModel(IProtocol protocol, Config config)
            : base(ResourceHandler.GetResourceManager())
        {
            ObberaTabItem = new ObberaTabItem {Header = localize["Tab.Chart.Text"]};
            var onlineChart = CreateOnlineChart(protocol, config);
            ObberaTabItem.Content = onlineChart;
            _chart = onlineChart.Chart;
        }

        private OnlineChart CreateOnlineChart(IProtocol protocol, Config config)
        {
            var onlineChart = new OnlineChart();
            _chartModel = new ChartModel(onlineChart.Chart, 
                                         onlineChart.CrossHair,
                                         protocol, 
                                         localize.ResourceManager, 
                                         config);
            onlineChart.DataContext = _chartModel;
            return onlineChart;
        }

        public void Activate()
        {
            _chartModel.Activate();
        }

        public void Deactivate()
        {
            _chartModel.Deactivate();
        }

        /// <summary>
        /// Returns a MemoryStream positioned at the end of the PNG data, so a reader must seek back
        /// to 0 before reading.
        /// </summary>
        public Stream GetChartImage()
        {
            var stream = new MemoryStream();
            var pngEncoder = new PngBitmapEncoder();
            var frame = FetchBitmapFrameFromElement(_chart);
            pngEncoder.Frames.Add(frame);
            pngEncoder.Save(stream);
            return stream;
        }

        public Stream GetLegendImage()
        {
            var chartModel = FetchChartModel();
            var currentLegend = chartModel.CurrentLegend;
            var legend = new LegendBuilder(currentLegend);

            // This stream is also left positioned at the end of the written data.
            var stream = new MemoryStream();
            var encoder = new PngBitmapEncoder
            {
                Frames = { BitmapFrame.Create(legend.Source)}
            };
            encoder.Save(stream);
            return stream;
        }

        /// <summary>
        /// Reads the model back through the tab content's DataContext, which is the ChartModel set
        /// in CreateOnlineChart. The cast throws if DataContext holds anything else.
        /// </summary>
        private ChartModel FetchChartModel()
        {
            var chartModel = (ChartModel)((FrameworkElement)ObberaTabItem.Content).DataContext;
            return chartModel;
        }

        private BitmapFrame FetchBitmapFrameFromElement(FrameworkElement chart)
        {
            // Only the width is tested. A chart that was never laid out has ActualWidth 0, and
            // RenderTargetBitmap needs a positive pixel size.
            var noSize = chart.ActualWidth <= 0;
            var actualWidth = noSize ? 800 : chart.ActualWidth;
            var actualHeight = noSize ? 600 : chart.ActualHeight;
            if (noSize)
            {
                // Fixes Width and Height at 800 by 600 and runs measure and arrange by hand, so
                // the chart has a size to render. These sizes stay set on the chart afterwards.
                chart.BeginInit();
                chart.Width = actualWidth;
                chart.Height = actualHeight;
                chart.Measure(new Size(actualWidth, actualHeight));
                chart.Arrange(new Rect(0, 0, actualWidth, actualHeight));
                chart.EndInit();
                chart.UpdateLayout();
            }
            // Sizes are truncated to whole pixels, so 812.6 becomes 812. At 96 DPI one pixel
            // equals one device-independent unit.
            var renderTargetBitmap = new RenderTargetBitmap((int)actualWidth,
                                                            (int)actualHeight,
                                                            96.0,
                                                            96.0,
                                                            PixelFormats.Default);
            renderTargetBitmap.Render(chart);
            return BitmapFrame.Create(renderTargetBitmap);
        }
    }
}
