/*
 * Prepends numbering channels to a list of protocols. One section channel is shared by all of
 * them, and its value in every row is the protocol's 1-based position in the list. When some
 * protocol already contains a section channel, each protocol lacking one also gets its own point
 * channel, filled with 0 and flagged as no reading, disregarded and rejected.
 * CreateSectionChannels inserts each channel at index 0 of the protocol, then inserts a matching
 * measure value at index 0 of every data row, so values stay in channel order.
 */
using System.Collections.Generic;
using System.Linq;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces.SectionChannel;
using System.Threading.Tasks;
using Obbera.Base;

namespace Obbera.BusinessObjects.Measurement.SectionChannel
{
    /// <summary>
    /// This model is used to create measurement sections from an section identifier.
    /// </summary>
    internal class SectionChannelModel : ISectionChannelModel
    {
        private string _pointName;
        private string _sectionName;

        public SectionChannelModel(string sectionName, string pointName)
        {
            _sectionName = sectionName;
            _pointName = pointName;
        }

        private bool ProtocolHasSectionChannel(IProtocol protocol)
        {
            return protocol.Channels.Any(ch => ch.GetType() == typeof(SectionChannel));
        }

        /// <summary>
        /// Returns true if any protocol already holds a channel whose exact type is SectionChannel.
        /// </summary>
        private bool AnyProtocolHasPointChannel(List<IProtocol> protocols)
        {
            foreach (var protocol in protocols)
            {
                if (ProtocolHasSectionChannel(protocol))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Example: P1 already has a section channel and P2 does not. P1 gets only the shared
        /// section channel, valued 1. P2 first gets a new point channel valued 0, then the section
        /// channel valued 2. The same section channel instance is inserted into every protocol.
        /// </summary>
        public void CreateSectionChannels(List<IProtocol> protocols)
        {
            int curProtocolNumber = 0;
            ISectionChannel sectionChannel = CreateSectionChannel(_sectionName, SectionChannelLabels.UniqueSectionLabel);
            // Computed once before the loop, so the section channels inserted below do not change
            // it.
            bool checkForSectionPointChannel = AnyProtocolHasPointChannel(protocols);

            foreach (var protocol in protocols)
            {
                if (!ProtocolHasSectionChannel(protocol))
                {
                    if (checkForSectionPointChannel)
                    {
                        ISectionChannel sectionPointChannel = CreateSectionChannel(_pointName, SectionChannelLabels.UniquePointLabel);
                        protocol.InsertChannel(0, sectionPointChannel);
                        FillSectionChannel(protocol, sectionPointChannel, 0);
                    }
                }

                // This is inserted after the point channel at the same index, so the section
                // channel ends up first and the point channel second, matching the order of the
                // measure values that FillSectionChannel prepends to each row.
                protocol.InsertChannel(0, sectionChannel);
                FillSectionChannel(protocol, sectionChannel, ++curProtocolNumber);
            }
        }

        private void FillSectionChannel(IProtocol protocol, ISectionChannel channel, int protocolNumber)
        {
            // Rows are processed in parallel, and each row receives its own new measure value at
            // index 0.
            Parallel.ForEach(protocol.MeasureDataRows, (IMeasureDataRow measureDataRow) =>
            {
                var measureValue = CreateMeasureValue(measureDataRow, protocolNumber, channel);
                measureDataRow.InsertMeasureValue(0, measureValue);
            });
        }

        private ISectionChannel CreateSectionChannel(string channelName, string uniqueLabel)
        {
            return new SectionChannel
            {
                Name = channelName,
                Precision = 0,
                Unit = Library.Measurement.Unit.measUnitNA,
                UniqueLabel = uniqueLabel,
            };
        }

        private IMeasureValue CreateMeasureValue(IMeasureDataRow measureDataRow, int pointNumber, IChannel pointedChannel)
        {
            IMeasureValue measureValue = new MeasureValue();
            measureValue.Channel = pointedChannel;
            // Protocol number 0 is used only for point channels, so their values are marked
            // invalid; section values are numbered from 1 and are valid.
            measureValue.MeasError = pointNumber > 0 ? MeasError.valid :
                MeasError.measNoReading | MeasError.measDisregarded | MeasError.measRejected;
            measureValue.MeasuredAt = measureDataRow.DateTime;
            measureValue.ValueAsFloat = pointNumber;
            return measureValue;
        }
    }
}
