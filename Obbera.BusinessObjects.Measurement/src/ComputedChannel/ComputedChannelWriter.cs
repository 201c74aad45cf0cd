/*
 * Saves every computed channel of a protocol to an XML file named by the given path plus
 * ".computedchannels", overwriting any file of that name. The root holds a Header recording the
 * path, followed by one element per computed channel. Each element contains the name, ident,
 * labels, formula text, token queue, precision and unit, with enums written as integers. This
 * layout is what ComputedChannelReader expects when loading.
 */
namespace Obbera.BusinessObjects.Measurement.ComputedChannel
{
    #region Using

    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    using Obbera.BusinessObjects.Measurement.Interfaces;
    using Obbera.BusinessObjects.Measurement.Interfaces.ComputedChannel;
    using Obbera.Library.Measurement;

    #endregion

    internal sealed class ComputedChannelWriter
    {
        
        #region Methods
        #region Public Methods

        public void WriteComputedChannels(IProtocol protocolToWrite, string pathToFile)
        {
            IEnumerable<IChannel> foundComputedChannels = protocolToWrite.Channels.Where(
                channel => channel is IComputedChannel);

            var channelsData = new XElement("ComputedChannels");
            // The header records pathToFile as given, without the appended extension.
            XElement header = this.CreateHeader(pathToFile);
            channelsData.Add(header);
            foreach (IChannel computedChannel in foundComputedChannels)
            {
                this.Write(computedChannel as IComputedChannel, channelsData);
            }

            // Exceptions from saving are not caught here and propagate to the caller.
            channelsData.Save(pathToFile + ".computedchannels");
        }

        private void Write(IComputedChannel computedChannel, XElement channelsData)
        {
            if (computedChannel != null)
            {
                this.CreateChannelsData(computedChannel, channelsData);
            }
        }
        #endregion

        #endregion
        #region Methods

        private XElement CreateHeader(string fileName)
        {
            return new XElement("Header", new XElement("DataFile", fileName));
        }

        private void CreateChannelsData(IComputedChannel computedChannel, XElement channelsData)
        {
            channelsData.Add(
                new XElement(
                    "ComputedCannel", 
                    new XElement("Name", computedChannel.Name), 
                    new XElement("Ident", (int)computedChannel.Ident), 
                    new XElement("UniqueLabel", computedChannel.UniqueLabel), 
                    new XElement("UniqueName", computedChannel.UniqueName), 
                    new XElement("Formula", computedChannel.Formula), 
                    this.CreateRpnData(computedChannel.RpnFormula), 
                    new XElement("Precision", computedChannel.Precision.ToString()), 
                    new XElement("Unit", (int)computedChannel.Unit)));
        }

        private XElement CreateRpnData(Queue<Token> rpnFormula)
        {
            var rpnFormulaElement = new XElement("RpnFormula");
            // Enumerating a Queue does not dequeue, so tokens are written in postfix order without
            // consuming the channel's formula.
            foreach (Token token in rpnFormula)
            {
                XElement tokenElement = new XElement(
                    "Token", 
                    new XElement("Type", (int)token.TokenValueType), 
                    new XElement("Value", token.TokenValue));
                rpnFormulaElement.Add(tokenElement);
            }

            return rpnFormulaElement;
        }
        #endregion
    }
}
