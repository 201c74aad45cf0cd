/*
 * Backs the climate units page. Four dictionaries (temperature, pressure, humidity, flow) hold the
 * offered units, and four integer indices hold the selection as a position in each dictionary's
 * key enumeration. The constructor fills the dictionaries, reads the preferred units from the
 * database config and turns them into indices. The ISO and US commands move each index along the
 * SI-to-US mapping table, and Apply writes the selected keys back to the config. getIndexOfKey and
 * ElementAt both walk the same Keys sequence, so an index only stays meaningful while its
 * dictionary is not replaced or changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obbera.Library.Measurement;
using Obbera.DB;
using System.Windows.Input;
using Obbera.DataAccess.Interfaces;
using Obbera.Base;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    /// <summary>
    /// Represents the view model for <see cref="TabPageUnitClimate"/>
    /// </summary>
    internal class TabPageUnitClimateViewModel : ProgramConfigViewModel
    {
        /// <summary>
        /// Constructor for Climate measurements
        /// </summary>
        public TabPageUnitClimateViewModel(IDatabase database)
            : base(ResourceHandler.GetResourceManager())
        {
            // The order of the Add calls fixes each unit's index, for example GradC 0 and GradF 1.
            // It also decides which unit Apply falls back to when an index is -1.
            _Temperatures = new Dictionary<Unit, string>();
            Temperatures.Add(Unit.GradC, Obbera.Library.Measurement.UnitName.GetLocalizedName(Unit.GradC));
            Temperatures.Add(Unit.GradF, Obbera.Library.Measurement.UnitName.GetLocalizedName(Unit.GradF ));

            _Pressures = new Dictionary<Unit, string>();
            Pressures.Add(Unit.mbar, Obbera.Library.Measurement.UnitName.GetLocalizedName(Unit.mbar));
            Pressures.Add(Unit.hPa, Obbera.Library.Measurement.UnitName.GetLocalizedName(Unit.hPa));
            Pressures.Add(Unit.DruckInHG, Obbera.Library.Measurement.UnitName.GetLocalizedName(Unit.DruckInHG));
            Pressures.Add(Unit.HgFarenheit, Obbera.Library.Measurement.UnitName.GetLocalizedName(Unit.HgFarenheit));
            Pressures.Add(Unit.mmHg, Obbera.Library.Measurement.UnitName.GetLocalizedName(Unit.mmHg));
            Pressures.Add(Unit.MmFarenheit, Obbera.Library.Measurement.UnitName.GetLocalizedName(Unit.MmFarenheit));

            _Humidities = new Dictionary<Unit, string>();
            Humidities.Add(Unit.RelFeuchte, Obbera.Library.Measurement.UnitName.GetLocalizedName(Unit.RelFeuchte));
            Humidities.Add(Unit.Taupunkt, Obbera.Library.Measurement.UnitName.GetLocalizedName(Unit.Taupunkt));

            _Flows = new Dictionary<Unit, string>();
            Flows.Add(Unit.Velocity, Obbera.Library.Measurement.UnitName.GetLocalizedName(Unit.Velocity));
            Flows.Add(Unit.VelocityE, Obbera.Library.Measurement.UnitName.GetLocalizedName(Unit.VelocityE));

            _database = database;
            Obbera.DB.Config cfg = new Obbera.DB.Config(_database);
            // The commands are created before the page exists, so the bindings find them.
            CreateCommandProperties();
            // getIndexOfKey returns -1 when the config holds a unit that is not offered here. The
            // fields are written directly, with no change notification, because no page is bound
            // yet.
            _TemperaturesId = getIndexOfKey(Temperatures, cfg.PreferedTemperature);
            _PressuresId = getIndexOfKey(Pressures, cfg.PreferedClimatePressure);
            _HumiditiesId = getIndexOfKey(Humidities,cfg.PreferedHumidity);
            _FlowsId = getIndexOfKey(Flows,cfg.PreferedFlow);       

            // The page is created last, so its bindings read the finished lists, indices and
            // commands.
            ObberaTabItem = new TabPageUnitClimate();
            ObberaTabItem.DataContext = this;
        }

        /// <summary>
        /// Initializes the commands.
        /// </summary>
        private void CreateCommandProperties()
        {
            _IsoCmd = new RelayCommand(OnIsoCmd);
            _UsCmd = new RelayCommand(OnUsCmd);
        }

        /// <summary>
        /// Action on cmd SI Units.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void OnIsoCmd(object parameter)
        {
            // Unit.Absolut serves as the "no mapping found" marker in the checks below.
            Unit selected = Unit.Absolut;
           

            // Each group has its own try, so a failure, such as ElementAt on an index of -1,
            // leaves only that group's index unchanged and the other groups still run.
            try
            {
                selected = Temperatures.Keys.ElementAt(_TemperaturesId);
                // Reverse lookup: finds the first pair whose US value equals the current unit and
                // takes its SI key. For example, GradF gives GradC, so the index becomes 0. With
                // no match, FirstOrDefault returns a default pair whose Key is the enum's zero
                // value.
                Unit selUnit = _isousTable.FirstOrDefault(x => x.Value == selected).Key;
                 // The index changes only when the key found is not Absolut. The property setter
                 // raises PropertyChanged, so the page selection follows.
                 if(selUnit != Unit.Absolut)
                   TemperaturesId = getIndexOfKey(Temperatures, selUnit);
            }
            catch { }
            try
            {
                selected = Pressures.Keys.ElementAt(_PressuresId);
                // Several keys map to mbar, so from mbar this returns whichever of those pairs is
                // enumerated first. With the listed order that is { mbar, mbar }, which leaves
                // mbar selected.
                Unit selUnit = _isousTable.FirstOrDefault(x => x.Value == selected).Key;
                if (selUnit != Unit.Absolut)
                    PressuresId = getIndexOfKey(Pressures, selUnit);
            }
            catch { }
            try
            {
                selected = Humidities.Keys.ElementAt(_HumiditiesId);
                Unit selUnit = _isousTable.FirstOrDefault(x => x.Value == selected).Key;
                if (selUnit != Unit.Absolut)
                    HumiditiesId = getIndexOfKey(Humidities, selUnit);
            }
            catch { }
            try
            {
                selected = Flows.Keys.ElementAt(_FlowsId);
                Unit selUnit = _isousTable.FirstOrDefault(x => x.Value == selected).Key;
                if(selUnit != Unit.Absolut)
                    FlowsId = getIndexOfKey(Flows, selUnit);
            }
            catch { }
        }

        /// <summary>
        /// Action on cmd US Units.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void OnUsCmd(object parameter)
        {
            // Forward lookup from the current unit to its US counterpart, done for each group in
            // turn.
            Unit unit = Unit.Absolut;
            Unit selected = Unit.Absolut;

            try
            {
                selected = Temperatures.Keys.ElementAt(_TemperaturesId);
                // The indexer throws KeyNotFoundException for a unit that is not in the table. The
                // empty catch then leaves that index as it was. For example, hPa (index 1) maps to
                // mbar, so PressuresId becomes 0.
                unit = _isousTable[selected];
                // If the mapped unit is not offered in this dictionary, getIndexOfKey gives -1,
                // which Apply later treats as 0.
                TemperaturesId = getIndexOfKey(Temperatures, unit);
            }
            catch { }
            try
            {
                selected = Pressures.Keys.ElementAt(_PressuresId);
                unit = _isousTable[selected];
                PressuresId = getIndexOfKey(Pressures, unit);
            }
            catch { }
            try
            {
                selected = Humidities.Keys.ElementAt(_HumiditiesId);
                unit = _isousTable[selected];
                HumiditiesId = getIndexOfKey(Humidities, unit);
            }
            catch { }
            try
            {
                selected = Flows.Keys.ElementAt(_FlowsId);
                unit = _isousTable[selected];
                FlowsId = getIndexOfKey(Flows, unit);
            }
           catch { }                  
        }

        /// <summary>
        /// Gets or sets the iso command.
        /// </summary>
        /// <value>
        /// The iso command.
        /// </value>
        public ICommand IsoCmd
        {
            get { return _IsoCmd; }
            set
            {
                _IsoCmd = value;
                OnPropertyChanged("IsoCmd");
            }
        }

        /// <summary>
        /// Gets or sets the US command.
        /// </summary>
        /// <value>
        /// The US command.
        /// </value>
        public ICommand UsCmd
        {
            get { return _UsCmd; }
            set
            {
                _UsCmd = value;
                OnPropertyChanged("UsCmd");
            }
        }

        /// <summary>
        /// Represents the supported temperature units
        /// </summary>
        public Dictionary<Unit, string> Temperatures
        {
            get { return _Temperatures; }
        }
        /// <summary>
        /// The index is a position in Temperatures.Keys, or -1 when the configured unit is not in
        /// the list.
        /// </summary>
        public int TemperaturesId
        {
            get { return _TemperaturesId; }
            set 
            { 
                _TemperaturesId = value;
                OnPropertyChanged("TemperaturesId");
            }
        }
        

        /// <summary>
        /// Represents the supported climate units
        /// </summary>
        public Dictionary<Unit, string> Pressures
        {
            get { return _Pressures; }           
            set 
            { 
                _Pressures = value;
                OnPropertyChanged("Pressures");
            }
        }
        public int PressuresId
        {
            get { return _PressuresId; }
            set 
            { 
                _PressuresId = value;
                OnPropertyChanged("PressuresId");
            }
        }

        

        /// <summary>
        /// Represents the supported climate humiditie units
        /// </summary>
        public Dictionary<Unit, string> Humidities
        {
            get { return _Humidities; }
            set 
            { 
                _Humidities = value;
                OnPropertyChanged("Humidities");
            }
        }
        public int HumiditiesId
        {
            get { return _HumiditiesId; }
            set 
            { 
                _HumiditiesId = value;
                OnPropertyChanged("HumiditiesId");
            }
        }

        /// <summary>
        /// Represents the supported climate flow units
        /// </summary>
        public Dictionary<Unit, string> Flows
        {
            get { return _Flows; }
            set 
            { 
                _Flows = value;
                OnPropertyChanged("Flows");
            }
        }
        public int FlowsId
        {
            get { return _FlowsId; }
            set 
            { 
                _FlowsId = value;
                OnPropertyChanged("FlowsId");
            }
        }

    
        //***************************************
        // Methods
        //***************************************

        /// <summary>
        /// Called on selection changed.
        /// </summary>
        public void OnSelectionChanged()
        {
            // Selection changes are passed to the base class through OnValuesChangedRestart, not
            // OnValuesChanged.
            OnValuesChangedRestart();
        }


        /// <summary>
        /// Builds a fresh Config and stores the key at each selected position, then always returns
        /// true.
        /// </summary>
        public override bool Apply()
        {
            Obbera.DB.Config cfg = new Obbera.DB.Config(_database);

            // An index of -1 becomes 0 and is stored back in the field without notification, so
            // the first unit of that group is saved. Any other index must be below the
            // dictionary's count, or ElementAt throws here.
            if(_TemperaturesId == -1)
                _TemperaturesId = 0;

            cfg.PreferedTemperature = Temperatures.Keys.ElementAt(_TemperaturesId);

            if (_PressuresId == -1)
                _PressuresId = 0;

            cfg.PreferedClimatePressure = Pressures.Keys.ElementAt(_PressuresId);

            if (_HumiditiesId == -1)
                _HumiditiesId = 0;

            cfg.PreferedHumidity = Humidities.Keys.ElementAt(_HumiditiesId);

            if (_FlowsId == -1)
                _FlowsId = 0;
            
            cfg.PreferedFlow = Flows.Keys.ElementAt(_FlowsId);

            return true;                      
        }

        /// <summary>
        /// Counts positions through the Keys enumeration and returns the first position whose key
        /// equals the argument, or -1 if none does. For example, mmHg in Pressures gives 4.
        /// </summary>
        private static int getIndexOfKey(Dictionary<Unit, string> tempDict, Unit key)
        {
            int i = -1;
            foreach (var k in tempDict.Keys)
            {
                i++;
                if (key == k)
                    return i;
            }

            return -1;
        }

        private IDatabase _database;

        private ICommand _IsoCmd;

        private ICommand _UsCmd;

        private Dictionary<Unit, string> _Temperatures;
        /// <summary>
        /// Each index pairs with the dictionary declared just above it.
        /// </summary>
        private int _TemperaturesId;

        private Dictionary<Unit, string> _Pressures;        
        private int _PressuresId;

        private Dictionary<Unit, string> _Humidities;
        private int _HumiditiesId;

        private Dictionary<Unit, string> _Flows;
        private int _FlowsId;


        /// <summary>
        /// Maps each SI unit to the unit used for the US settings.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<Unit, Unit> _isousTable = new Dictionary<Unit, Unit>()
        {
            { (Unit)64, (Unit)26 },
            { (Unit)131, (Unit)131 },
            { (Unit)129, (Unit)114 },
            { Unit.RelFeuchte, Unit.Taupunkt },
            { (Unit)134, (Unit)159 },
            { (Unit)102, (Unit)103 },
            { Unit.Velocity, Unit.VelocityE },
            { Unit.GradC, Unit.GradF },
            { (Unit)90, (Unit)158 },
            { Unit.mbar, Unit.mbar },
            { Unit.hPa, Unit.mbar },
            { Unit.mmHg, Unit.mbar },
            { Unit.MmFarenheit, Unit.mbar },
            { (Unit)93, Unit.mbar },
            { Unit.HgFarenheit, Unit.mbar },
            { (Unit)7, (Unit)8 },
            { (Unit)160, (Unit)161 },
            { (Unit)33, (Unit)34 }
        };
         

    }
}
