/*
 * Draws a chart of the curve 100 - 95·exp(-0.03353x⁴ - 0.2179x²) and marks the view model's mean
 * PMV on it. On load the view subscribes to the view model's acquisition-finished event and
 * activates its notifications, and on unload it undoes both. Each finished acquisition and each
 * resize of the grid rebuilds every series from scratch. The list is cleared, then come a
 * full-range red curve, a green curve for -0.5 to 0.5, a dashed guide and a circle marker at the
 * current PMV.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using GalteDor.Controls.LineChart;

namespace Obbera.Modules.Instrument.MeasurementViewer.PMVPPD
{
    /// <summary>
    /// Interaction logic for PmvPpdView.xaml
    /// </summary>
    public partial class PmvPpdView : UserControl
    {
        public PmvPpdView()
        {
            InitializeComponent();
        }

        private void OnUserControlLoaded(object sender, RoutedEventArgs e)
        {
            if (DataContext is PmvPpdViewModel)
            {
                PmvPpdViewModel vm = DataContext as PmvPpdViewModel;
                vm.DataAcquisitionFinished += OnDataAcquisitionFinished;
                vm.ActivateNotification();
            }
        }

        private void OnUserControlUnloaded(object sender, RoutedEventArgs e)
        {
            if (DataContext is PmvPpdViewModel)
            {
                PmvPpdViewModel vm = DataContext as PmvPpdViewModel;
                (DataContext as PmvPpdViewModel).DeactivateNotification();
                vm.DataAcquisitionFinished -= OnDataAcquisitionFinished;
            }
        }

        private void OnDataAcquisitionFinished(object sender, EventArgs e)
        {
            PmvPpdViewModel pmvPpdViewModel = DataContext as PmvPpdViewModel;

            if (pmvPpdViewModel != null)
            {
                lineChart.PMV = pmvPpdViewModel.PmvMeanValue;
            }

            // The chart is rebuilt even when the data context is not a PmvPpdViewModel, using
            // whatever PMV the chart already holds.
            CreateCharacteristic();
        }

        private void ChartGridSizeChanged(object sender, SizeChangedEventArgs e)
        {
            const int MARGIN_X_RIGHT = 80;
            const int MARGIN_Y = 120;
            // The chart takes the grid's size less 80 horizontally and 120 vertically, so a
            // 600×400 grid gives a 520×280 chart, and the series are then rebuilt.
            lineChart.Width = chartGrid.ActualWidth - MARGIN_X_RIGHT;
            lineChart.Height = chartGrid.ActualHeight - MARGIN_Y;
            CreateCharacteristic();
        }

        private void CreateCharacteristic() 
        {
            // The curves must come first because CreateCharacteristicCurve clears the list that
            // the PMV guide and marker are appended to.
            CreateCharacteristicCurve();
            CreateCurrentCharacteristicPoint();
            lineChart.IsLegend = false;
        }

        private void CreateCharacteristicCurve() 
        {
            // Clearing is what stops repeated rebuilds from stacking old series. Red is added
            // before green, so the green segment follows it in the list over the same middle
            // range.
            lineChart.DataCollection.DataList.Clear();
            CreateRedCurve(lineChart.DataCollection);
            CreateGreenCurve(lineChart.DataCollection);
        }

        private void CreateGreenCurve(DataCollection dc)
        {
            DataSeries greenCurve = CreateCurve(Brushes.Green, "Green region", -0.5, 0.5);
            dc.DataList.Add(greenCurve);
        }

        private void CreateRedCurve(DataCollection dc)
        {
            DataSeries redCurve = CreateCurve(Brushes.Red, "Red region", lineChart.Xmin, lineChart.Xmax);
            dc.DataList.Add(redCurve);
        }

        private DataSeries CreateCurve(Brush lineColor, string seriesName, double xMin, double xMax)
        {
            DataSeries curve = new DataSeries() { LineColor = lineColor, SeriesName = seriesName, LineThickness = 2 };

            // Rounding each step to one decimal stops floating-point drift, so points land on
            // exact tenths and xMax itself is reached; -0.5 to 0.5 yields 11 points.
            for (double i = xMin; i <= xMax; i = Math.Round(i + 0.1, 1))
            {
                curve.LineSeries.Points.Add(new Point(i, CalculateY(i)));
            }

            return curve;
        }

        private void CreateCurrentCharacteristicPoint()
        {
            // The PPD is computed from the chart's PMV with the same formula as the curves, so the
            // marker sits on the curve.
            double ppd = CalculateY(lineChart.PMV);
            CreatePmvPpdLines(ppd);
            CreateCharacteristicPoint(ppd);
        }

        private void CreatePmvPpdLines(double ppd)
        {
            DataSeries currentPpdPmvLines = new DataSeries();
            currentPpdPmvLines.IsLegend = false;
            currentPpdPmvLines.LineColor = Brushes.Gray;
            currentPpdPmvLines.LineThickness = 1;
            currentPpdPmvLines.LinePattern = DataSeries.LinePatternEnum.DASH;
            // The three points form an L from the left edge at the PPD height across to the PMV,
            // then down to the bottom of the axis.
            currentPpdPmvLines.LineSeries.Points.Add(new Point(lineChart.Xmin, ppd));
            currentPpdPmvLines.LineSeries.Points.Add(new Point(lineChart.PMV, ppd));
            currentPpdPmvLines.LineSeries.Points.Add(new Point(lineChart.PMV, lineChart.Ymin));
            lineChart.DataCollection.DataList.Add(currentPpdPmvLines);
        }

        private void CreateCharacteristicPoint(double ppd)
        {
            DataSeries pointSeries = new DataSeries();
            pointSeries.Symbols.SymbolType = Symbols.SymbolTypeEnum.CIRCLE;
            pointSeries.Symbols.BorderColor = Brushes.Blue;
            // A transparent line leaves only the circle symbol visible for this single point.
            pointSeries.LineColor = Brushes.Transparent;
            pointSeries.LineThickness = 3;
            pointSeries.SeriesName = "Point";
            pointSeries.LineSeries.Points.Add(new Point(lineChart.PMV, ppd));
            lineChart.DataCollection.DataList.Add(pointSeries);
        }

        private double CalculateY(double valueX)
        {
            // The result is symmetric in x and rounded to one decimal: x = 0 gives 100 - 95 = 5.0,
            // and x = ±0.5 gives 10.2.
            return Math.Round(100 - 95 * Math.Exp(-0.03353 * Math.Pow(valueX, 4) - 0.2179 * Math.Pow(valueX, 2)), 1);
        }
    }
}
