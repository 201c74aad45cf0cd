/*
 * Saves a protocol as one XML element tree and reads it back into a given or new Protocol. Only
 * measured channels and their values go into the XML; the computed channels are stored by
 * ComputedChannelWriter and rebuilt on reading by ComputedChannelReader, which also computes their
 * values for each row. Dates are written round-trip ("o") and floats round-trip ("R") in invariant
 * culture, so a file reads the same under any culture. Reading depends on the measured channels
 * coming first in Channels, in saved order, because values are matched to channels by position.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Obbera.BusinessObjects.Measurement.ComputedChannel;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces.ComputedChannel;
using Obbera.DataAccess.Interfaces;
using Obbera.Library.Measurement;

namespace Obbera.BusinessObjects.Measurement
{
    /// <summary>
    /// Saves a protocol as XML (header, channels, rows) and reads it back; computed channels are kept in the
    /// .computedchannels file beside it and computed again when read.
    /// </summary>
    public sealed class ProtocolReaderWriterXml : IProtocolReaderWriter
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public void SaveProtocolIntoFile(IProtocol protocol, string fileName)
        {
            // Each measured channel keeps its original position i, which is the column read from
            // every row when its values are written.
            var measured = protocol.Channels.Select((c, i) => new { c, i }).Where(x => !(x.c is IComputedChannel)).ToList();
            var root = new XElement("Protocol",
                new XAttribute("Name", protocol.Name ?? string.Empty),
                new XAttribute("Instrument", protocol.Instrument ?? string.Empty),
                new XAttribute("SerialNumber", protocol.SerialNumber ?? string.Empty),
                new XAttribute("StartTime", protocol.StartTime.ToString("o", Inv)),
                new XAttribute("EndTime", protocol.EndTime.ToString("o", Inv)),
                new XAttribute("Cycle", protocol.Cycle),
                new XElement("Comment", protocol.Comment ?? string.Empty),
                new XElement("OptionalInformations", protocol.OptionalInformations.GetAllValues().Select(p => new XElement("Item", new XAttribute("Key", p.Key), new XAttribute("Value", p.Value)))),
                measured.Select(x => new XElement("Channel",
                    new XAttribute("Name", x.c.Name ?? string.Empty),
                    new XAttribute("UniqueLabel", x.c.UniqueLabel ?? string.Empty),
                    new XAttribute("Unit", (int)x.c.Unit),
                    new XAttribute("Ident", (int)x.c.Ident),
                    new XAttribute("Precision", x.c.Precision),
                    new XAttribute("Index", x.c.Index),
                    new XAttribute("AlarmUpperLimit", x.c.AlarmUpperLimit.ToString("R", Inv)),
                    new XAttribute("AlarmLowerLimit", x.c.AlarmLowerLimit.ToString("R", Inv)))),
                protocol.MeasureDataRows.Select(r => new XElement("Row",
                    new XAttribute("DateTime", r.DateTime.ToString("o", Inv)),
                    new XAttribute("SecondsSinceStarted", r.SecondsSinceStarted),
                    new XAttribute("Comment", r.Comment ?? string.Empty),
                    measured.Select(x => WriteValue(r[x.i])))));
            root.Save(fileName);
            // The computed channels go into their own file beside the XML after the main file is
            // saved.
            new ComputedChannelWriter().WriteComputedChannels(protocol, fileName);
        }

        public IProtocol ReadProtocolFromFile(IProtocol protocol, IUnitConfig config, string fileName)
        {
            // A null protocol is replaced by a new Protocol, and any given protocol is cleared of
            // channels, rows and time span before loading.
            protocol = protocol ?? new Protocol();
            protocol.Clear();
            var root = XElement.Load(fileName);
            protocol.Name = (string)root.Attribute("Name");
            protocol.Instrument = (string)root.Attribute("Instrument");
            protocol.SerialNumber = (string)root.Attribute("SerialNumber");
            protocol.StartTime = DateTime.Parse((string)root.Attribute("StartTime"), Inv, DateTimeStyles.RoundtripKind);
            protocol.EndTime = DateTime.Parse((string)root.Attribute("EndTime"), Inv, DateTimeStyles.RoundtripKind);
            protocol.Cycle = (int)root.Attribute("Cycle");
            protocol.Comment = (string)root.Element("Comment");
            protocol.OptionalInformations.SetAllValues(root.Element("OptionalInformations").Elements("Item").ToDictionary(e => (string)e.Attribute("Key"), e => (string)e.Attribute("Value")));
            foreach (var c in root.Elements("Channel"))
            {
                // AddChannel does not add a second channel equal to one already present.
                protocol.AddChannel(new Channel
                {
                    Name = (string)c.Attribute("Name"),
                    UniqueLabel = (string)c.Attribute("UniqueLabel"),
                    Unit = (Unit)(int)c.Attribute("Unit"),
                    Ident = (MeasIdent)(int)c.Attribute("Ident"),
                    Precision = (int)c.Attribute("Precision"),
                    Index = (int)c.Attribute("Index"),
                    AlarmUpperLimit = float.Parse((string)c.Attribute("AlarmUpperLimit"), Inv),
                    AlarmLowerLimit = float.Parse((string)c.Attribute("AlarmLowerLimit"), Inv)
                });
            }
            int measuredCount = protocol.Channels.Count;
            var computedChannelReader = new ComputedChannelReader();
            // The computed channels are added after the measured ones, so positions 0 to n-1 stay
            // the measured channels that the Value elements refer to.
            computedChannelReader.ReadChannelsIntoProtocol(protocol, fileName);
            // Replay mode: rows are added without setting IsMeasuring, and disposing the recorder
            // at the end of the block raises Stopped.
            using (var recorder = protocol.StartRecording(true))
            {
                foreach (var r in root.Elements("Row"))
                {
                    var row = recorder.GetNewMeasureDataRow();
                    row.DateTime = DateTime.Parse((string)r.Attribute("DateTime"), Inv, DateTimeStyles.RoundtripKind);
                    row.SecondsSinceStarted = (int)r.Attribute("SecondsSinceStarted");
                    row.Comment = (string)r.Attribute("Comment");
                    int col = 0;
                    // The n-th Value element belongs to Channels[n], the same order in which
                    // SaveProtocolIntoFile wrote them.
                    foreach (var v in r.Elements("Value"))
                    {
                        row.AddMeasureValue(ReadValue(v, protocol.Channels[col++], recorder.GetNewMeasureValue()));
                    }
                    // The computed values are added after the measured values of the row, filling
                    // the remaining columns before the row is recorded.
                    computedChannelReader.AddComputedValues(protocol, row);
                    recorder.AddMeasureDataRow(row);
                }
            }
            return protocol;
        }

        private static XElement WriteValue(IMeasureValue value)
        {
            // A missing value is written as an empty element without attributes, which ReadValue
            // recognizes by the missing Error attribute.
            if (value == null) return new XElement("Value");
            return new XElement("Value",
                new XAttribute("Error", (int)value.MeasError),
                new XAttribute("Type", (int)value.MeasValueType),
                new XAttribute("Comment", value.Comment ?? string.Empty),
                value.MeasValueType == MeasValueType.IsString ? value.ValueAsString : value.ValueAsFloat.ToString("R", Inv));
        }

        private static IMeasureValue ReadValue(XElement element, IChannel channel, IMeasureValue value)
        {
            value.Channel = channel;
            // An element without Error comes back as a value that has only its channel set, not as
            // null.
            if (element.Attribute("Error") == null) return value;
            value.MeasError = (MeasError)(int)element.Attribute("Error");
            var type = (MeasValueType)(int)element.Attribute("Type");
            // Only string and float types carry content; for other types the text is not read.
            if (type == MeasValueType.IsString) value.ValueAsString = element.Value;
            else if (type == MeasValueType.IsFloat) value.ValueAsFloat = float.Parse(element.Value, Inv);
            value.Comment = (string)element.Attribute("Comment");
            return value;
        }
    }
}
