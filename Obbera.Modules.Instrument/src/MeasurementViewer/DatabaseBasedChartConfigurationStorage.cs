/*
 * Keeps chart settings XML in the application Config under a key of "chart:" plus the store key,
 * using the long-value accessors. A missing or empty entry loads as null.
 */
using Obbera.DB;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    public class DatabaseBasedChartConfigurationStorage : IChartConfigurationStorage
    {
        private const string ChartKeyPrefix = "chart:";

        private readonly Config _config;

        public DatabaseBasedChartConfigurationStorage(Config config)
        {
            _config = config;
        }

        public void Save(string storeKey, ChartModel chartModel)
        {
            _config.setValueLong(ChartKeyPrefix + storeKey, chartModel.GetPersistString());
        }

        public ChartConfigurationPersistence Load(string storeKey)
        {
            var persistString = _config.getValueLong(ChartKeyPrefix + storeKey, string.Empty);
            // An empty default stands for nothing stored, and it maps to null instead of being
            // handed to the XML deserializer.
            return !string.IsNullOrEmpty(persistString) ? persistString.Inflate() : null;
        }
    }
}
