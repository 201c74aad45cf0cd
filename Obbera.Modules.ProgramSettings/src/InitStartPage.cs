using System.Resources;
using Obbera.Base;
using Obbera.DataAccess.Interfaces;
using Obbera.DB;

namespace Obbera.Modules.ProgramSettings
{
    /// <summary>
    /// Default favourites of the home page (FavoriteIndexN / FavoriteDescriptionN).
    /// </summary>
    public static class InitStartPage
    {
        /// <summary>
        /// Pages every product has: instruments (1000), archive (2000), program settings (9000).
        /// </summary>
        private static readonly int[] DefaultFavorites = { 1000, 2000, 9000 };

        /// <summary>
        /// The most favourites stored (the settings tab reads and clears this many).
        /// </summary>
        private const int MaxFavorites = 32;

        /// <summary>
        /// Stores the default favourites when none is stored yet.
        /// </summary>
        public static void SetDefault(ProgramType programType, IDatabase database, ResourceManager rm)
        {
            var config = new Config(database);
            if (config.getValue("FavoriteIndex1", "0") != "0")
            {
                return;
            }
            Restore(config);
        }

        /// <summary>
        /// Stores the default favourites in place of the stored ones.
        /// </summary>
        public static void Restore(IKeyValueStore config)
        {
            for (int i = 1; i <= MaxFavorites; i++)
            {
                bool isDefault = i <= DefaultFavorites.Length;
                if (isDefault || config.getValue("FavoriteIndex" + i, "0") != "0")
                {
                    config.setValue("FavoriteIndex" + i, isDefault ? DefaultFavorites[i - 1].ToString() : "0");
                    config.setValue("FavoriteDescription" + i, string.Empty);
                }
            }
        }
    }
}
