using System;
using System.Globalization;
using System.Resources;

namespace Obbera.Base
{
    /// <summary>
    /// Reads localized texts from a resource manager; a missing text shows its key.
    /// </summary>
    public static class Localize
    {
        /// <summary>
        /// Culture names (upper case) the product offers as user language.
        /// </summary>
        public static string[] AllowedCultures { get; set; } = new string[0];

        public static string GetText(ResourceManager rm, string key)
        {
            return Read(rm, key, null);
        }

        /// <summary>
        /// The text in the neutral (default) language of the resources.
        /// </summary>
        public static string GetNeutralText(ResourceManager rm, string key)
        {
            return Read(rm, key, CultureInfo.InvariantCulture);
        }

        private static string Read(ResourceManager rm, string key, CultureInfo culture)
        {
            try
            {
                return rm.GetString(key, culture) ?? key;
            }
            catch (MissingManifestResourceException)
            {
                return key;
            }
        }
    }
}
