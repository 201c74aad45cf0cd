/*
 * Static lookup tables: four group tables map unit codes to localized names, and ProbeUnits maps
 * each of those units to the physval code of its group. The names are looked up once, when the
 * class is first used, so they follow the language active at that moment.
 */
using System;
using System.Collections.Generic;
using Obbera.Library.Measurement;
using GalteDor;

namespace Obbera.Modules.Instrument.TabPagesConfiguration
{
    public static class UnitListVellevia
    {
        /// <summary>
        /// Keys are the numeric unit codes; values are the display names that UnitName returns for
        /// them.
        /// </summary>
        private static Dictionary<int, string> _Temperatures = new Dictionary<int, string>
        {
            {1, UnitName.GetLocalizedName((Unit)1) },
            {2, UnitName.GetLocalizedName((Unit)2) },
        };
        private static Dictionary<int, string> _Pressures = new Dictionary<int, string>
        {
            {137, UnitName.GetLocalizedName((Unit)137) },
            {24, UnitName.GetLocalizedName((Unit)24) },
            {23, UnitName.GetLocalizedName((Unit)23) },
            {94, UnitName.GetLocalizedName((Unit)94) },
            {133, UnitName.GetLocalizedName((Unit)133) },
            {25, UnitName.GetLocalizedName((Unit)25) },
            {79, UnitName.GetLocalizedName((Unit)79) },
            {82, UnitName.GetLocalizedName((Unit)82) },
            {78, UnitName.GetLocalizedName((Unit)78) },
            {1000, UnitName.GetLocalizedName((Unit)1000) },
        };
        private static Dictionary<int, string> _Humidities = new Dictionary<int, string>
        {
            {3, UnitName.GetLocalizedName((Unit)3) },
        };

        private static Dictionary<int, string> _Flows = new Dictionary<int, string>
        {
            {5, UnitName.GetLocalizedName((Unit)5) },
            {6, UnitName.GetLocalizedName((Unit)6) },
        };

        /// <summary>
        /// Every unit in the four group tables appears here with its group's code; for example,
        /// (Unit)24 from Pressures gives 2313, and (Unit)5 from Flows gives 1024.
        /// </summary>
        private static Dictionary<Unit, UInt32> _ProbeUnits = new Dictionary<Unit, UInt32>
        {
            {(Unit)1,       256},           // Temperature probe -> PhysVal 256
            {(Unit)2,       256},

            {(Unit)137,     2313},          // Pressure probe -> PhysVal 2313
            {(Unit)24,      2313},
            {(Unit)23,      2313},
            {(Unit)94,      2313},
            {(Unit)133,     2313},
            {(Unit)25,      2313},
            {(Unit)79,      2313},
            {(Unit)82,      2313},
            {(Unit)78,      2313},
            {(Unit)1000,    2313},

            {(Unit)3,       512},           // Humidity probe -> PhysVal 512

            {(Unit)5,       1024},          // Flow probe -> PhysVal 1024
            {(Unit)6,       1024}
        };

        /// <summary>
        /// Returns the shared instance, so a caller that edits it changes the table for every other
        /// caller.
        /// </summary>
        public static Dictionary<int, string> Temperatures
        {
            get { return _Temperatures; }
        }

        public static Dictionary<int, string> Pressures
        {
            get { return _Pressures; }
        }

        public static Dictionary<int, string> Humidities
        {
            get { return _Humidities; }
        }

        public static Dictionary<int, string> Flows
        {
            get { return _Flows; }
        }

        public static Dictionary<Unit, UInt32> ProbeUnits
        {
            get
            {
                return _ProbeUnits;
            }
        }
    }
}
