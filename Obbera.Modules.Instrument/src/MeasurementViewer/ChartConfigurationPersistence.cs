using System;
using System.Xml.Serialization;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    /// <summary>
    /// Persistence for chart configuration restore
    /// </summary>
    [XmlRoot("root")]
    [Serializable]
    public class ChartConfigurationPersistence
    {
        /// <summary>
        /// Gets or sets a configuration of axes
        /// </summary>
        [XmlElement("axes")]
        public AxisPersistence[] Axes { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether X axe shows a time.
        /// </summary>
        [XmlAttribute("time")]
        public bool ShowsTimeOnX { get; set; }
    }
}
