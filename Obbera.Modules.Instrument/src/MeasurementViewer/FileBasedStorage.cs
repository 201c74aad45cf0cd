/*
 * Saves chart settings XML to a file named after the store key plus ".txt" and reads it back. Load
 * returns null when the file is absent, the same contract as the database storage.
 */
using System.IO;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    public class FileBasedStorage : IChartConfigurationStorage
    {
        public void Save(string storeKey, ChartModel chartModel)
        {
            var persistString = chartModel.GetPersistString();
            // FileMode.Create overwrites any existing file. The key is used as a path, so a bare
            // key ends up relative to the working directory.
            using (var fileStream = File.Open(storeKey + ".txt", FileMode.Create))
            {
                using (var writer = new StreamWriter(fileStream))
                {
                    writer.Write(persistString);
                }
            }
        }

        public ChartConfigurationPersistence Load(string storeKey)
        {
            var inputFileName = storeKey + ".txt";
            if (!File.Exists(inputFileName))
            {
                // A missing file means no saved settings, not an error.
                return null;
            }

            using (var fileReader = File.OpenText(inputFileName))
            {
                var persistString = fileReader.ReadToEnd();
                return persistString.Inflate();
            }
        }
    }
}
