/*
 * Switches every active series and the chart's x axis between absolute and relative values.
 * AbsoluteX and RelativeX act as a radio pair. Each setter stores its value, and only when that
 * value is true does it switch all series in the shared dictionary and the axis. It then raises
 * the change notification. Absolute is the starting state.
 */
using System.Collections.Generic;
using System.Resources;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    public class XAxisConfiguration : OnlineViewModel
    {
        private readonly ChartHelper _chartHelp;
        /// <summary>
        /// The dictionary is held by reference, so the series switched are whatever its owner holds
        /// at that moment.
        /// </summary>
        private readonly Dictionary<SeriesKey, Series> _activeSeries;

        private bool _relativeX;
        private bool _absoluteX = true;

        public XAxisConfiguration(ChartHelper chartHelp, 
                                  Dictionary<SeriesKey, Series> activeSeries,
                                  ResourceManager rm) 
            : base(rm)
        {
            _chartHelp = chartHelp;
            _activeSeries = activeSeries;
        }

        public bool AbsoluteX
        {
            get { return _absoluteX; }
            set
            {
                _absoluteX = value;
                SwitchSeriesToAbsolute();
                OnPropertyChanged("AbsoluteX");
            }
        }

        public bool RelativeX
        {
            get { return _relativeX; }
            set
            {
                _relativeX = value;
                SwitchSeriesToRelative();
                OnPropertyChanged("RelativeX");
            }
        }

        public bool IsShowingRelative
        {
            get { return _relativeX; }
        }

        private void SwitchSeriesToAbsolute()
        {
            // Setting AbsoluteX to false changes nothing in the chart. The switch happens when
            // RelativeX is set to true.
            if (!_absoluteX) return;

            foreach (var serie in _activeSeries.Values)
            {
                serie.SwitchToAbsolute();
            }

            _chartHelp.SwitchIsTimeOfXAxis(true);
        }

        private void SwitchSeriesToRelative()
        {
            if (!_relativeX) return;

            foreach (var serie in _activeSeries.Values)
            {
                serie.SwitchToRelative();
            }

            // Passing false marks the x axis as not time-based while relative values are shown.
            _chartHelp.SwitchIsTimeOfXAxis(false);
        }
    }
}
