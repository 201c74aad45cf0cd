/*
 * Defines the XML shape used to store axis and channel settings for the measurement viewer. The
 * XmlSerializer attributes fix the element and attribute names.
 */
using System.Xml.Serialization;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    public class AxisPersistence
    {
        /// <summary>
        /// XmlElement on an array writes one channel element per item directly inside the axis
        /// element, with no wrapper element.
        /// </summary>
        [XmlElement("channel")]
        public ChannelPersistence[] Channels { get; set; }

        /// <summary>
        /// The attribute names differ from the property names. Renaming a property keeps the XML
        /// format, but changing these strings changes it.
        /// </summary>
        [XmlAttribute("label")]
        public string Name { get; set; }

        [XmlAttribute("shown")]
        public bool IsVisible { get; set; }

        [XmlAttribute("unit")]
        public string SelectedUnit { get; set; }

        [XmlAttribute("scale")]
        public bool AutoScale { get; set; }

        [XmlAttribute("min")]
        public double MinValue { get; set; }

        [XmlAttribute("max")]
        public double MaxValue { get; set; }

        [XmlAttribute("axis")]
        public string AttachedTo { get; set; }

        [XmlAttribute("showLimits")]
        public bool ShowLimits { get; set; }

        [XmlAttribute("lowerLimit")]
        public float LowerLimit { get; set; }

        [XmlAttribute("upperLimit")]
        public float UpperLimit { get; set; }

        [XmlAttribute("selectedColorForLimits")]
        public string SelectedColorForLimits { get; set; }
    }



    public class ChannelPersistence
    {
        [XmlAttribute("shown")]
        public bool Shown { get; set; }

        /// <summary>
        /// The colour is held as text, not as a brush, so it must be converted when the channel is
        /// restored.
        /// </summary>
        [XmlAttribute("color")]
        public string Color { get; set; }

        [XmlAttribute("name")]
        public string ChannelName { get; set; }
    }
}
