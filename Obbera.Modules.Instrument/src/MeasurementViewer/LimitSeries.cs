/*
 * A chart series for a limit line drawn from exactly two measure values, kept in step with a
 * LimitChannelModel. SetLimitChannelModel subscribes to the model's PropertyChanged. A new limit
 * value then sets both points' value, and a new measure start or stop moves the first or last
 * point's time, so the line spans the measurement horizontally.
 */
namespace Obbera.Modules.Instrument.MeasurementViewer
{
    using System;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;

    using Obbera.BusinessObjects.Measurement.Interfaces;
    using Obbera.Modules.Interfaces;

    using C1.WPF.C1Chart;
    using System.ComponentModel;

    internal sealed class LimitSeries : Series
    {
        private LimitChannelModel limitChannelModel;

        public LimitSeries(C1Chart chart, ChannelEventArgs args, ObservableCollection<IMeasureValue> measures, bool currentlyShowingRelative, LocalizerClass localize)
            : base(chart, args, measures, currentlyShowingRelative, localize)
        {
            if (measures == null)
            {
                throw new ArgumentNullException("measures", "There must be limit values!");
            }

            // Two points are required: index 0 carries the start time and the last index the stop
            // time.
            if (measures.Count != 2)
            {
                throw new ArgumentOutOfRangeException("measures", "There must two limit values!");
            }
        }

        public void SetLimitChannelModel(LimitChannelModel model)
        {
            limitChannelModel = model;
            if (limitChannelModel != null)
            {
                limitChannelModel.PropertyChanged += OnLimitChannelModelPropertyChanged;
            }
        }

        private void OnLimitChannelModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // The cases are matched against property name strings, so they must equal the
                // model's property names exactly. Any other name is ignored.
                case "LimitValue":
                    SetLimitValue(limitChannelModel.LimitValue);
                    break;

                case "MeasureStart":
                    this.SetStartMeasureDate(limitChannelModel.MeasureStart);
                    break;
                case "MeasureStop":
                    this.SetStopMeasureDate(limitChannelModel.MeasureStop);
                    break;
            }
        }

        private void SetLimitValue(float value)
        {
            if (Values != null)
            {
                // Every point gets the same value, which keeps the limit line flat.
                Parallel.ForEach(Values, measureValue => measureValue.ValueAsFloat = value);
            }
        }

        public void SetStartMeasureDate(DateTime start)
        {
            if (Values != null && Values.Count > 0)
            {
                Values[0].MeasuredAt = start;
            }
        }

        public void SetStopMeasureDate(DateTime stop)
        {
            // The check is Count > 1 rather than > 0, so with a single point the stop time cannot
            // overwrite the start point.
            if (Values != null && Values.Count > 1)
            {
                Values[Values.Count - 1].MeasuredAt = stop;
            }
        }
    }
}
