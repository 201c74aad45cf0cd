/*
 * Serializes the computed channels of a protocol into an XML file stored beside the data file.
 * WriteComputedChannels keeps only the channels that implement IComputedChannel and builds a root
 * element holding a header with the data file path. It then appends one element per channel
 * through Write and CreateChannelsData, and saves the document. Each channel element carries its
 * name, ident, labels, formula text, the RPN token sequence built by CreateRpnData, its precision
 * and its unit.
 */
namespace Obbera.BusinessObjects.Measurement.T480.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using Interfaces.ComputedChannel;
    using Interfaces;

    internal sealed class ComputedChannelWriter
    {
        public void WriteComputedChannels(IProtocol protocolToWrite, string pathToFile)
        {
            // The query is deferred, so the protocol's channel list is read only when the foreach
            // below enumerates it.
            var computedChannels = from channel in protocolToWrite.Channels
                                   where channel is IComputedChannel
                                   select channel;

            var rootElement = new XElement("ComputedChannels");
            var headerElement = CreateHeader(pathToFile);
            rootElement.Add(headerElement);

            foreach (var computedChannel in computedChannels)
            {
                // The filter above guarantees the cast succeeds, so Write always receives a
                // non-null computed channel here.
                Write(computedChannel as IComputedChannel, rootElement);
            }

            // The output name appends to the full path rather than replacing the extension, so
            // "run.arg" becomes "run.arg.computedchannels", while the header records the path as
            // passed in.
            rootElement.Save(pathToFile + ".computedchannels");
        }

        private void Write(IComputedChannel computedChannel, XElement channelsData)
        {
            if (computedChannel != null)
            {
                CreateChannelsData(computedChannel, channelsData);
            }
        }

        private XElement CreateHeader(string fileName)
        {
            return new XElement("Header", new XElement("DataFile", fileName));
        }

        private void CreateChannelsData(IComputedChannel computedChannel, XElement channelsData)
        {
            // Ident and Unit are cast to int, so they are stored as numbers rather than names, and
            // Precision is written through its ToString.
            channelsData.Add(new XElement("ComputedCannel", new XElement("Name", computedChannel.Name),
                                                            new XElement("Ident", (int)computedChannel.Ident),
                                                            new XElement("UniqueLabel", computedChannel.UniqueLabel),
                                                            new XElement("UniqueName", computedChannel.UniqueName),
                                                            new XElement("Formula", computedChannel.Formula),
                                                            CreateRpnData(computedChannel.RpnFormula),
                                                            new XElement("Precision", computedChannel.Precision.ToString()),
                                                            new XElement("Unit", (int) computedChannel.Unit)));
        }

        private XElement CreateRpnData(Queue<Token> rpnFormula)
        {
            XElement element = new XElement("RpnFormula");
            XElement token;
            // A foreach over a Queue enumerates front to back without dequeuing, so the channel's
            // RPN queue is left intact and the tokens are written in evaluation order.
            foreach (var item in rpnFormula)
            {
                // Each token stores its value type as an integer next to its value.
                token = new XElement("Token", new XElement("Type", (int) item.TokenValueType),
                                              new XElement("Value", item.TokenValue));
                element.Add(token);
            }

            return element;
        }
    }
}
