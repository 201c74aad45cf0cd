using Obbera.DataAccess.Interfaces;
using Obbera.DB;
using Obbera.Library.Measurement;

namespace Obbera.BusinessObjects.Refrigerants
{
    /// <summary>
    /// The refrigerant settings of the database configuration.
    /// </summary>
    public class RefrigerantsConfig
    {
        /// <summary>
        /// Units in the order of the settings tab's refrigerant unit list (its stored index).
        /// </summary>
        private static readonly Unit[] Units = { Unit.Kg, Unit.Gramm, Unit.Oz, Unit.Lb };

        private readonly Config _config;

        public RefrigerantsConfig(IDatabase database)
        {
            _config = new Config(database);
        }

        /// <summary>
        /// Name of the unit chosen for refrigerant amounts (Config.PreferedRefrigerant).
        /// </summary>
        public string PreferedUnit
        {
            get
            {
                int index;
                if (!int.TryParse(_config.PreferedRefrigerant, out index) || index < 0 || index >= Units.Length)
                {
                    index = 0;
                }
                return UnitName.GetLocalizedName(Units[index]);
            }
        }

        public string DefaultRefrigerant
        {
            get { return _config.RefrigerantDefault; }
            set { _config.RefrigerantDefault = value; }
        }
    }
}
