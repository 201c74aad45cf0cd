/*
 * Keeps chart configurations in memory, keyed by store key. Save turns the chart model into a
 * persist string and replaces any earlier entry under that key. Load inflates the stored string
 * back into settings, or returns null for a key that was never saved.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    public class DebugChartStorage : IChartConfigurationStorage
    {
        /// <summary>
        /// Static, so every instance of the storage shares the same entries for the lifetime of the
        /// process.
        /// </summary>
        static readonly Dictionary<string, string> storage = new Dictionary<string, string>();

        public void Save(string storeKey, ChartModel chartModel)
        {
            var watch = Stopwatch.StartNew();
            var xml = ChartModelPersistence.GetPersistString(chartModel);
            storage[storeKey] = xml;
        }

        public ChartConfigurationPersistence Load(string storeKey)
        {
            string xml;
            if (!storage.TryGetValue(storeKey, out xml))
            {
                return null;
            }

            var settings = ChartModelPersistence.Inflate(xml);
            return settings;
        }
    }
}
