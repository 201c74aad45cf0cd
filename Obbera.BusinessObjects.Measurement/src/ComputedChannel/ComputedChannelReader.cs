/*
 * Loads computed channel definitions from an XML file kept beside a measurement file and adds them
 * to a protocol; it also computes a protocol's computed values for a single row. The file name is
 * the given path with ".computedchannels" appended. A missing or unreadable file yields no
 * channels, and read errors are logged. Each "ComputedCannel" child of the root becomes a
 * ComputedChannel built from its stored formula text and its saved token list, so the formula text
 * is not converted again. A missing Ident or Unit falls back to Invalid or NoUnit. The element
 * names must match those ComputedChannelWriter writes.
 */
namespace Obbera.BusinessObjects.Measurement.ComputedChannel
{
    #region Using

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;

    using Obbera.BusinessObjects.Measurement.Interfaces;
    using Obbera.BusinessObjects.Measurement.Interfaces.ComputedChannel;
    using Obbera.Library.Measurement;

    #endregion

    internal sealed class ComputedChannelReader
    {
        private static readonly Common.Logging.ILog Log = Common.Logging.LogManager.GetCurrentClassLogger();
        
        #region Methods
        #region Public Methods

        public void ReadChannelsIntoProtocol(IProtocol protocol, string pathToFile)
        {
            // A null protocol or a blank path is ignored without reading anything.
            if (protocol == null || string.IsNullOrWhiteSpace(pathToFile))
            {
                return;
            }

            XElement channelsData = this.ReadChannelsFromFile(pathToFile);
            if (channelsData != null)
            {
                IEnumerable<XElement> foundComputedChannelElements =
                    channelsData.Elements().Where(element => element.Name == "ComputedCannel");
                foreach (XElement computedChannelElement in foundComputedChannelElements)
                {
                    AddChannelToProtocol(computedChannelElement, protocol);
                }
            }
        }
        #endregion

        #endregion
        #region Methods

        private void AddChannelToProtocol(XElement channel, IProtocol protocol)
        {
            IComputedChannel channelCreated = null;
            // Elements without children are skipped and add nothing to the protocol.
            if (channel != null && channel.HasElements)
            {
                string formula = FetchStringElementValue(channel, "Formula");
                XElement xElementForRpnFormula = channel.Element("RpnFormula");
                // The token queue is rebuilt from the stored Type/Value pairs in document order,
                // which preserves the postfix order the writer saved.
                Queue<Token> rpnFormula = CreateRpnFormula(xElementForRpnFormula);
                channelCreated = new ComputedChannel(formula, rpnFormula);
                channelCreated.Ident = FetchIdentValue(channel);
                channelCreated.Name = FetchStringElementValue(channel, "Name");
                int channelPrecision;
                // Precision is set only when the text parses as an integer; otherwise the channel
                // keeps its default.
                if (int.TryParse(FetchStringElementValue(channel, "Precision"), out channelPrecision))
                {
                    channelCreated.Precision = channelPrecision;
                }

                channelCreated.UniqueLabel = FetchStringElementValue(channel, "UniqueLabel");
                channelCreated.Unit = FetchUnitValue(channel);
                protocol.AddChannel(channelCreated);
            }
        }

        private Queue<Token> CreateRpnFormula(XElement xElementRpnFormula)
        {
            var rpnFormula = new Queue<Token>();
            IEnumerable<XElement> foundTokenElements =
                xElementRpnFormula.Elements().Where(element => element.Name == "Token");
            foreach (XElement tokenElement in foundTokenElements)
            {
                if (tokenElement != null)
                {
                    var token = new Token();
                    token.TokenValue = tokenElement.Element("Value").Value;
                    // Type is stored as the enum's integer and cast straight back, and a C# enum
                    // cast accepts any integer, including values that no member defines.
                    token.TokenValueType = (TokenType)tokenElement.Element("Type").ValueAsInt();
                    rpnFormula.Enqueue(token);
                }
            }

            return rpnFormula;
        }

        private MeasIdent FetchIdentValue(XElement channel)
        {
            MeasIdent ident;
            XElement identElement = channel.Element("Ident");
            if (identElement != null)
            {
                int identValue = identElement.ValueAsInt();
                ident = (MeasIdent)identValue;
            }
            else
            {
                ident = MeasIdent.Invalid;
            }

            return ident;
        }

        private string FetchStringElementValue(XElement channel, string elementName)
        {
            XElement element = channel.Element(elementName);
            // A missing element reads as an empty string rather than null, so a missing Precision
            // simply fails TryParse.
            return element == null ? string.Empty : element.Value;
        }

        private Unit FetchUnitValue(XElement channel)
        {
            Unit unit;
            XElement unitElement = channel.Element("Unit");
            if (unitElement != null)
            {
                int unitValue = unitElement.ValueAsInt();
                unit = (Unit)unitValue;
            }
            else
            {
                unit = Unit.NoUnit;
            }

            return unit;
        }

        private XElement ReadChannelsFromFile(string pathToFile)
        {
            XElement channelsData = null;
            string fileName = pathToFile + ".computedchannels";
            var fileInfo = new FileInfo(fileName);
            if (fileInfo.Exists)
            {
                try
                {
                    // While loading, DTDs are ignored and no external resources are resolved.
                    var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                    using (XmlReader reader = XmlReader.Create(fileName, settings))
                    {
                        channelsData = XElement.Load(reader);
                    }
                }
                catch (Exception ex)
                {
                    // Any load failure is logged and swallowed, so the method returns null and the
                    // caller adds no channels.
                    Log.ErrorFormat("Computed channels file '{0}' could not be read: {1}", fileName, ex.Message);
                }
            }

            return channelsData;
        }

        /// <summary>
        /// Appends to the row one value per computed channel in the protocol, in the protocol's
        /// channel order, each computed by that channel from the row.
        /// </summary>
        public void AddComputedValues(IProtocol protocol, IMeasureDataRow measureDataRow)
        {
            IEnumerable<IChannel> foundComputedChannels = protocol.Channels.Where(
                channel => channel is IComputedChannel);
            foreach (IChannel foundComputedChannel in foundComputedChannels)
            {
                var casted = foundComputedChannel as IComputedChannel;
                measureDataRow.AddMeasureValue(casted.CreateValue(measureDataRow));
            }
        }
        #endregion
    }
}
