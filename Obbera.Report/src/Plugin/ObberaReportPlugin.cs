using System.Collections.Generic;

namespace Obbera.Report.Plugin
{
    /// <summary>
    /// Base class of the report plugins (ReportPlugin*.dll): computes further report values for one measure type.
    /// </summary>
    public abstract class ObberaReportPlugin
    {
        /// <summary>
        /// The measure type the plugin serves.
        /// </summary>
        public abstract int MeasureType { get; }

        /// <summary>
        /// Takes the report's field values (name, value) and returns the values to set or add, or null.
        /// </summary>
        public abstract Dictionary<string, string> GetValues(Dictionary<string, string> values);
    }
}
