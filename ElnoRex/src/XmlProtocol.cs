/*
 * Builds a measurement protocol as an indented XML string in memory. The constructor checks header
 * setting keys against a fixed list, then opens the root element and writes the instrument, start
 * time, end time and settings. AddChannel collects channels in a list. The whole channel block is
 * written once, the first time a row is added or the document is finalized, and after that no
 * channel can be added. Each AddValues call writes one numbered row. When a "Values" setting is
 * present, it caps the rows, and FinalizeString demands exactly that many before it closes the
 * writer and returns the text. Calls must go constructor, AddChannel, AddValues, FinalizeString.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using NValidate.Framework;

namespace ElnoRex
{
    public class XmlProtocol
    {
        /// <summary>
        /// Set only by FinalizeString; once true, AddChannel and the string-based AddValues throw
        /// XmlProtocolException.
        /// </summary>
        private bool m_bIsWriterClosed;
        /// <summary>
        /// True until WriteChannels runs, so it also records that the channel block has not been
        /// written yet; the block is written exactly once.
        /// </summary>
        private bool m_bAreMoreChannelsAllowed;
        /// <summary>
        /// Row counting is active only when the "Values" setting was supplied; otherwise the
        /// counters stay at their defaults and any number of rows is accepted.
        /// </summary>
        private bool m_bCheckValueCount;

        /// <summary>
        /// Parsed from the "Values" setting: with "3", rows M1 to M3 are accepted and a fourth
        /// throws.
        /// </summary>
        private int m_iNumberOfExpectedValueRows;
        private int m_iNumberOfActualValueRows;

        /// <summary>
        /// The XML writer writes into this in-memory buffer; FinalizeString reads the text only
        /// after closing the writer.
        /// </summary>
        private StringWriter m_stringWriter;
        private XmlTextWriter m_Writer;

        private IList<Channel> m_Channels;
        public XmlProtocol(string instrument, DateTime start, DateTime end, IDictionary<string, string> settings)
        {
            Demand.That(instrument, "instrument").IsNotNullOrEmpty();

            // Every key is checked before the writer exists, so an unknown key is rejected before
            // any XML is written; null settings skip both the check and the header elements.
            if (settings != null)
            {
                IList<string> allowedKeys = new List<string>{ "SerialNumber", "Values", "Cycle", "Fuel", "OilDerivate", "HCT", "HCTUnit", "SmokeNumber1", "SmokeNumber2", "SmokeNumber3", "SmokeNumberMean", "SmokePumpNumber", "RequiredPeriod", "Serviceability", "VisualInspection", "CheckPressure", "CheckPressureUnit", "GasType", "PipelineType", "PipelineVolume", "UserFuel", "FuelIsGas", "COLessThan", "LegalRegulation", "Isolation", "Controller", "CirculationOfAir", "CO2max", "O2Ref", "NOxSurcharge" };
                foreach (var key in settings.Keys)
                {
                    Demand.That(allowedKeys.Contains(key), "Measure protocol header setting is allowed (" + key + ")").IsTrue();
                }
            }

            m_Channels = new List<Channel>();

            m_bAreMoreChannelsAllowed = true;

            m_stringWriter = new StringWriter();
            m_bIsWriterClosed = false;

            m_Writer = new XmlTextWriter(m_stringWriter);

            m_Writer.Formatting = Formatting.Indented;

            // The root MeasProtocol element stays open until WriteEndDocument in FinalizeString
            // closes it, together with any other element still open.
            m_Writer.WriteStartDocument();
            m_Writer.WriteStartElement("MeasProtocol");

            m_Writer.WriteElementString("Instrument", instrument);
            m_Writer.WriteElementString("StartTime", ToDateString(start));
            m_Writer.WriteElementString("EndTime", ToDateString(end));

            if (settings != null)
            {
                // Each setting key becomes an element name holding its value as text, in the
                // dictionary's enumeration order.
                foreach (var key in settings.Keys)
                {
                    m_Writer.WriteElementString(key, settings[key]);
                }
            }

            m_bCheckValueCount = false;
            // int.Parse throws on a non-numeric "Values" entry, and by then the header elements
            // are already written.
            if (settings != null && settings.Keys.Contains("Values"))
            {
                m_iNumberOfActualValueRows = 0;
                m_iNumberOfExpectedValueRows = int.Parse(settings["Values"]);
                m_bCheckValueCount = true;
            }
        }

        /// <summary>
        /// Passes 0 as the view ident, which WriteChannels treats as none, so no
        /// ViewIdentObbera330 element is written for this channel.
        /// </summary>
        public void AddChannel(
            string name,
            string unit,
            int exponent)
        {
            AddChannel(name, unit, exponent, 0);
        }

        public void AddChannel(
            string name,
            string unit,
            int exponent,
            uint iViewIdentObbera330)
        {
            Demand.That(name, "name").IsNotNullOrEmpty();

            // The closed-writer check comes first, then the check that rows have not started; both
            // throw XmlProtocolException.
            if (!m_bIsWriterClosed)
            {
                if (m_bAreMoreChannelsAllowed)
                {
                    Channel channel;

                    channel.Name = name;
                    channel.Unit = unit;
                    channel.Exponent = exponent;

                    channel.Format = "F0";
                    channel.ViewIdentObbera330 = iViewIdentObbera330;

                    // Precision is 10 to the power of the exponent, and a negative exponent sets
                    // that many decimals. Exponent -2 gives format F2 and precision "0.01";
                    // exponent 1 gives F0 and "10", so values are formatted as whole numbers.
                    double d1 = Math.Pow(10, exponent);

                    if (exponent < 0)
                        channel.Format = "F" + Math.Abs(exponent);

                    // Invariant culture keeps the decimal separator a period, whatever the
                    // machine's locale.
                    channel.Precision = d1.ToString(CultureInfo.InvariantCulture);

                    m_Channels.Add(channel);
                }
                else
                {
                    throw new XmlProtocolException("no more channels allowed, since adding values has already started");
                }
            }
            else
            {
                throw new XmlProtocolException("writer was already closed");
            }
        }

        /// <summary>
        /// Writes the channel count and then one ChannelInfoN element per channel, numbered from 1
        /// in the order added. It must run before the first row so that channel data comes before
        /// the M elements.
        /// </summary>
        private void WriteChannels()
        {
            m_Writer.WriteElementString("Channels", m_Channels.Count.ToString());

            for (int i = 0; i < m_Channels.Count; i++)
            {
                Channel channel = m_Channels[i];

                m_Writer.WriteStartElement("ChannelInfo" + (i + 1));
                m_Writer.WriteElementString("Name", channel.Name);
                m_Writer.WriteElementString("Unit", channel.Unit);

                m_Writer.WriteElementString("Precision", channel.Precision);

                // A view ident of 0 means none, so the element appears only for non-zero values.
                if (channel.ViewIdentObbera330 > 0)
                    m_Writer.WriteElementString("ViewIdentObbera330", channel.ViewIdentObbera330.ToString());

                m_Writer.WriteEndElement();
            }

            m_bAreMoreChannelsAllowed = false;
        }

        /// <summary>
        /// Passes no dilution flags, so none of this row's values gets a Diluted attribute.
        /// </summary>
        public void AddValues(
            DateTime timestamp,
            float[] fValues)
        {
            Demand.That(fValues.Length, "amount of values").IsEqualTo(m_Channels.Count);

            AddValues(timestamp, fValues, null);
        }

        public void AddValues(
            DateTime timestamp,
            float[] fValues,
            bool[] fAreDiluted)
        {
            Demand.That(fValues.Length, "amount of values").IsEqualTo(m_Channels.Count);

            // After FinalizeString the flag is already false, so the channel block is never
            // written twice.
            if (m_bAreMoreChannelsAllowed)
                WriteChannels();

            var sValues = new string[fValues.Length];

            for (int i = 0; i < fValues.Length; i++)
            {
                // Each value uses its own channel's format: with F2, 3.14159f becomes "3.14", and
                // with F0 it becomes "3".
                sValues[i] = fValues[i].ToString(m_Channels[i].Format, CultureInfo.InvariantCulture);
            }

            AddValues(timestamp, sValues, fAreDiluted);
        }

        public void AddValues(
            DateTime timestamp,
            string[] values)
        {
            Demand.That(values.Length, "amount of values").IsEqualTo(m_Channels.Count);

            AddValues(timestamp, values, null);
        }

        public void AddValues(
            DateTime timestamp,
            string[] values,
            bool[] bAreDiluted)
        {
            bool bHasDilutedInformation = false;

            // The number of values must equal the number of channels, so a row with fewer or more
            // values is rejected before anything is written.
            Demand.That(values.Length, "amount of values").IsEqualTo(m_Channels.Count);

            if (bAreDiluted != null)
            {
                Demand.That(bAreDiluted.Length, "length of bAreDiluted").IsEqualTo(m_Channels.Count);
                bHasDilutedInformation = true;
            }

            if (!m_bIsWriterClosed)
            {
                if (m_bAreMoreChannelsAllowed)
                    WriteChannels();

                // The limit is checked before the counter is incremented: with 3 expected rows,
                // the fourth call sees 4 > 3 and throws, and the count stays at 3.
                if (!m_bCheckValueCount || (m_iNumberOfActualValueRows + 1) <= m_iNumberOfExpectedValueRows)
                {
                    m_iNumberOfActualValueRows++;

                    // Row elements are named from the running count (M1, M2, and so on), and the
                    // channel elements inside are named by position (Ch1, Ch2, and so on).
                    m_Writer.WriteStartElement("M" + (m_iNumberOfActualValueRows));
                    m_Writer.WriteElementString("Time", ToDateString(timestamp));

                    for (int i = 0; i < values.Length; i++)
                    {
                        m_Writer.WriteStartElement("Ch" + (i + 1));

                        // A dilution flag is written as Diluted="1" only when the value is not the
                        // placeholder "-".
                        if (bHasDilutedInformation
                            &&
                            bAreDiluted[i]
                            &&
                            values[i] != "-")
                        {
                            m_Writer.WriteAttributeString("Diluted", "1");
                        }

                        m_Writer.WriteString(values[i]);
                        m_Writer.WriteEndElement();
                    }

                    m_Writer.WriteEndElement();
                }
                else
                {
                    throw new XmlProtocolException("no value rows left to add. expected: " + m_iNumberOfExpectedValueRows + " actual: " + m_iNumberOfActualValueRows);
                }
            }
            else
            {
                throw new XmlProtocolException("writer was already closed");
            }
        }

        public string FinalizeString()
        {
            // Writes the channel block if no row has written it yet, so a protocol with channels
            // but no rows still lists them.
            if (m_bAreMoreChannelsAllowed)
                WriteChannels();

            // This check throws before the writer is closed, so the caller can still add the
            // missing rows and call FinalizeString again.
            if (m_bCheckValueCount && m_iNumberOfExpectedValueRows != m_iNumberOfActualValueRows)
            {
                throw new XmlProtocolException("not all value rows were added. expected: " + m_iNumberOfExpectedValueRows + " actual: " + m_iNumberOfActualValueRows);
            }

            m_Writer.WriteEndDocument();
            m_Writer.Close();

            m_bIsWriterClosed = true;

            // The text is read only after Close has flushed the writer into the buffer.
            string toReturn = m_stringWriter.ToString();
            m_stringWriter.Close();

            return toReturn;
        }

        /// <summary>
        /// Formats the date as month/day/year hour:minute:second on a 24-hour clock, each part
        /// padded to two digits and independent of culture. D2 on the year pads only years below
        /// 10, so ordinary years keep four digits; month 3, day 7 becomes "03/07/…".
        /// </summary>
        private string ToDateString(DateTime date)
        {
            return date.Month.ToString("D2") + "/" + date.Day.ToString("D2") + "/" + date.Year.ToString("D2") + " " +
                   date.Hour.ToString("D2") + ":" + date.Minute.ToString("D2") + ":" + date.Second.ToString("D2");
        }
    }

    /// <summary>
    /// Because it derives from XmlException, callers that catch XmlException also catch the
    /// protocol's ordering and row-count errors.
    /// </summary>
    public class XmlProtocolException : XmlException
    {
        public XmlProtocolException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// AddChannel derives Format and Precision from Exponent once. Since this is a struct, the list
    /// holds copies, so changing a local Channel afterwards does not change m_Channels.
    /// </summary>
    internal struct Channel
    {
        public string Name;
        public string Unit;
        public int Exponent;
        public string Format;
        public string Precision;
        public uint ViewIdentObbera330;
    }
}
