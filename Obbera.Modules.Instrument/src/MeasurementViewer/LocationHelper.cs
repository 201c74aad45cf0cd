using System;
using System.IO;
using System.Linq;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    /// <summary>
    /// Where the viewer keeps its per-protocol settings files, and how a protocol name becomes a file name.
    /// </summary>
    internal static class LocationHelper
    {
        public static string MakeValidFileName(string name)
        {
            var invalid = Path.GetInvalidFileNameChars();
            return new string((name ?? string.Empty).Select(c => invalid.Contains(c) ? '_' : c).ToArray());
        }

        /// <summary>
        /// The settings folder under the user's application data, created if missing, with a trailing separator.
        /// </summary>
        public static string GetSettingsDirectory()
        {
            var directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Obbera", "Settings");
            Directory.CreateDirectory(directory);
            return directory + Path.DirectorySeparatorChar;
        }
    }
}
