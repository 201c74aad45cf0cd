/*
 * Maps a mouse position on a C1Chart to the point of one series that is nearest along the x axis.
 * Returns null when the series is hidden or no index is found.
 */
using System.Windows;
using System.Windows.Input;
using C1.WPF.C1Chart;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    public class SeriesPointResolver : ISeriesPointResolver
    {
        private readonly C1Chart _view;
        private readonly Series _series;

        public SeriesPointResolver(C1Chart view, Series series)
        {
            _view = view;
            _series = series;
        }

        public SeriesPoint Resolve(MouseEventArgs args)
        {
            if (!_series.ShownInChart) return null;
            var point = _view.View.GetPosition(args);
            double smallestDistance;
            // MeasureOption.X picks the nearest point by horizontal distance alone, and the
            // distance that comes back is ignored.
            var seriesPointIndex = _view.View.DataIndexFromPoint(point, _series.SeriesIndex, MeasureOption.X, out smallestDistance);
            if (seriesPointIndex == -1) return null;
            return _series[seriesPointIndex];
        }
    }
}
