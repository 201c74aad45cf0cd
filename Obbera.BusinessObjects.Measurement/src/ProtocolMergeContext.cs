/*
 * Gathers the protocols for a merge, given as objects or as files read into new Protocol instances
 * through the injected reader and unit configuration. Sorting and adding section channels act on
 * the gathered list in place. Nothing is merged until Dispose, which passes the list in its
 * current order to CompositeProtocol.MergeProtocols, so callers use the context in a using block
 * and sort inside it.
 */
using System.Collections.Generic;
using System.Linq;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.BusinessObjects.Measurement.SectionChannel;
using Obbera.DataAccess.Interfaces;

namespace Obbera.BusinessObjects.Measurement
{
    /// <summary>
    /// Collects the protocols to merge; on Dispose they are merged into the composite protocol.
    /// </summary>
    public sealed class ProtocolMergeContext : IProtocolMergeContext
    {
        private readonly CompositeProtocol _compositeProtocol;
        private readonly IProtocolReaderWriter _readerWriter;
        private readonly IUnitConfig _unitConfig;
        private List<IProtocol> _protocols = new List<IProtocol>();

        public ProtocolMergeContext(CompositeProtocol compositeProtocol, IProtocolReaderWriter readerWriter, IUnitConfig unitConfig)
        {
            _compositeProtocol = compositeProtocol;
            _readerWriter = readerWriter;
            _unitConfig = unitConfig;
        }

        public void MergeProtocol(IProtocol protocol)
        {
            _protocols.Add(protocol);
        }

        public void MergeProtocol(string pathToFile)
        {
            // The file is read into a fresh Protocol, so each merged file gets its own object.
            _protocols.Add(_readerWriter.ReadProtocolFromFile(new Protocol(), _unitConfig, pathToFile));
        }

        public void SortMergedProtocolsByDateTime()
        {
            // Replaces the list with a copy ordered by StartTime; protocols with the same start
            // time keep the order in which they were added.
            _protocols = _protocols.OrderBy(p => p.StartTime).ToList();
        }

        public void SortMergedProtocolsAndAddSectionChannel(string sectionName, string pointName)
        {
            SortMergedProtocolsByDateTime();
            // Sorts first, so the section channels are created over the protocols in time order.
            new SectionChannelModel(sectionName, pointName).CreateSectionChannels(_protocols);
        }

        public void Dispose()
        {
            // The merge happens here, so protocols added after Dispose are not merged.
            _compositeProtocol.MergeProtocols(_protocols.ToArray());
        }
    }
}
