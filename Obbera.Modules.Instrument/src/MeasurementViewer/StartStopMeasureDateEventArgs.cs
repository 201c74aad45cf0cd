/*
 * Carries the y-axis name and the earliest and latest measurement times that a Series reports
 * through StartStopMeasureDateChanged. All three values are set once in the constructor.
 */
namespace Obbera.Modules.Instrument.MeasurementViewer
{
    using System;

    internal sealed class StartStopMeasureDateEventArgs : EventArgs
    {
        public StartStopMeasureDateEventArgs(string yAxis, DateTime start, DateTime stop)
        {
            this.YAxis = yAxis;
            this.Start = start;
            this.Stop = stop;
        }

        public string YAxis { get; private set; }

        public DateTime Start { get; private set; }

        public DateTime Stop { get; private set; }
    }
}
