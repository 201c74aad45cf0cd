/*
 * Pairs a channel with a checked flag that notifies bound controls when it changes, and exposes
 * the channel's unique label for display.
 */
using System.Linq.Expressions;
using Obbera.Base;
using Obbera.BusinessObjects.Measurement;
using Obbera.BusinessObjects.Measurement.Interfaces;

namespace Obbera.Modules.Instrument.MeasurementViewer.Table.ComputedChannel
{
    internal sealed class CheckableComputedChannel : PropertyChangedNotifierObject
    {
        private bool isChecked;
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                // Raises IsChecked only on an actual change.
                if (isChecked != value)
                {
                    isChecked = value;
                    OnPropertyChanged(() => IsChecked);
                }
            }
        }

        public string UniqueLabel
        {
            get { return ComputedChannel.UniqueLabel; }
        }

        /// <summary>
        /// Set only by the constructor; UniqueLabel reads through to it on each access.
        /// </summary>
        public IChannel ComputedChannel { get; private set; }

        public CheckableComputedChannel(IChannel channel)
        {
            ComputedChannel = channel;
        }
    }
}
