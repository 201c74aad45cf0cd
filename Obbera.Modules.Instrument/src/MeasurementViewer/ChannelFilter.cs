/*
 * Selects values from one measure data row by matching each channel's unique label against a held
 * list of labels. The result follows the order of that list, not the order of the row.
 */
namespace Obbera.Modules.Instrument.MeasurementViewer
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    using Obbera.BusinessObjects.Measurement.Interfaces;

    internal class ChannelFilter
    {
        private readonly ObservableCollection<string> _channelInformation;

        public ChannelFilter(ObservableCollection<string> channelInformation)
        {
            // The collection is kept by reference, so later edits to it change what later Apply
            // calls return.
            _channelInformation = channelInformation;
        }

        public IEnumerable<IMeasureValue> Apply(IMeasureDataRow value)
        {
            IList<IMeasureValue> result = new List<IMeasureValue>();
            foreach (var channelInfo in _channelInformation)
            {
                foreach (var measureValue in value.MeasureValues)
                {
                    // Only the first value matching a label is taken. A label with no match adds
                    // nothing, and a label listed twice adds its value twice.
                    if (measureValue.Channel.GetUniqueLabel() != channelInfo)
                    {
                        continue;
                    }

                    result.Add(measureValue);
                    break;
                }
            }

            return result;
        }
    }
}
