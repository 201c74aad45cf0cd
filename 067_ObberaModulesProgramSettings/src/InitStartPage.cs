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
        /// Stores the default favourites when none is stored yet.
        /// </summary>
        public static void SetDefault(ProgramType programType, IDatabase database, ResourceManager rm)
        {
            var config = new Config(database);
            if (config.getValue("FavoriteIndex1", "0") != "0")
            {
                return;
            }
            for (int i = 0; i < DefaultFavorites.Length; i++)
            {
                config.setValue("FavoriteIndex" + (i + 1), DefaultFavorites[i].ToString());
                config.setValue("FavoriteDescription" + (i + 1), string.Empty);
            }
        }
    }
}
