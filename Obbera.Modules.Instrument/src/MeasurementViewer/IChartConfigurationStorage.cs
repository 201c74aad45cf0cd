/*
 * Saves a chart's settings under a key and loads them back. Both shown implementations return null
 * when nothing is stored.
 */
namespace Obbera.Modules.Instrument.MeasurementViewer
{
    public interface IChartConfigurationStorage
    {
        void Save(string storeKey, ChartModel chartModel);
        ChartConfigurationPersistence Load(string storeKey);
    }
}
