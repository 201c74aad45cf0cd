#region Using directives.
using System.Collections.ObjectModel;
using Obbera.DataAccess.Interfaces;
using Obbera.DB;
using Obbera.Library.Measurement;
#endregion

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    /// <summary>
    ///    View model for the TabPageUnitRefrigerant tab.
    /// </summary>
    internal class TabPageUnitRefrigerantViewModel : ProgramConfigViewModel
    {
		#region Private member.

		/// <summary>
        ///    The current database instance.
        /// </summary>
        private IDatabase _database;

        /// <summary>
        ///    The current list of units.
        /// </summary>
        private ObservableCollection<string> _Units;

        /// <summary>
        ///    The unit id of the selected unit.
        /// </summary>
        private string _UnitsId;

        /// <summary>
        ///    The current list of altitudes.
        /// </summary>
        private ObservableCollection<string> _Altitudes;

        /// <summary>
        ///    The unit id of the selected altitude.
        /// </summary>
        private string _AltitudesId;

        /// <summary>
        ///    The current list of oil amounts.
        /// </summary>
        private ObservableCollection<string> _OilAmounts;

        /// <summary>
        ///    The unit id of the selected oil amount.
        /// </summary>
        private string _OilAmountsId;

        /// <summary>
        ///    The current list of pressures.
        /// </summary>
        private ObservableCollection<string> _Pressures;

        /// <summary>
        ///    The unit id of the selected pressure.
        /// </summary>
        private string _PressuresId;
        #endregion 

        /// <summary>
        ///    Creates a new instance of the <see cref="TabPageUnitRefrigerantViewModel" /> class.
        /// </summary>
        /// <param name="database">The underlying database instance.</param>
        public TabPageUnitRefrigerantViewModel(IDatabase database) :
            base(ResourceHandler.GetResourceManager())
        {
            this._Units = new ObservableCollection<string>();
            this.Units.Add(UnitName.GetLocalizedName(Unit.Kg));
            this.Units.Add(UnitName.GetLocalizedName(Unit.Gramm));
            this.Units.Add(UnitName.GetLocalizedName(Unit.Oz));
            this.Units.Add(UnitName.GetLocalizedName(Unit.Lb));

            this._Altitudes = new ObservableCollection<string>();
            this.Altitudes.Add(UnitName.GetLocalizedName(Unit.Meter));
            this.Altitudes.Add(UnitName.GetLocalizedName(Unit.Foot));

            this._OilAmounts = new ObservableCollection<string>();
            this.OilAmounts.Add(UnitName.GetLocalizedName(Unit.Milliliter));
            this.OilAmounts.Add(UnitName.GetLocalizedName(Unit.FluidOunce));

            this._Pressures = new ObservableCollection<string>();
            this.Pressures.Add(UnitName.GetLocalizedName(Unit.bar));
            this.Pressures.Add(UnitName.GetLocalizedName(Unit.DruckKPa));
            this.Pressures.Add(UnitName.GetLocalizedName(Unit.micron));
            this.Pressures.Add(UnitName.GetLocalizedName(Unit.mmHg));
            this.Pressures.Add(UnitName.GetLocalizedName(Unit.psi));
            this.Pressures.Add(UnitName.GetLocalizedName(Unit.DruckInHG));
            this.Pressures.Add(UnitName.GetLocalizedName(Unit.DruckInW));
            this.Pressures.Add(UnitName.GetLocalizedName(Unit.hPa));

            this._database = database;
            Config config = new Config(this._database);
            this._UnitsId = config.PreferedRefrigerant;
            this._AltitudesId = config.PreferedAltitude;
            this._OilAmountsId = config.PreferedOilAmount;
            this._PressuresId = config.PreferedPressure;

            this.ObberaTabItem = new TabPageUnitRefrigerant();
            this.ObberaTabItem.DataContext = this;
        }

        #region Implement public properties.
        /// <summary>
        ///    Gets or sets the current list of units.
        /// </summary>
        public ObservableCollection<string> Units
        {
            get
            {
                return this._Units;
            }

            set
            {
                this._Units = value;
                this.OnPropertyChanged("Units");
            }
        }

        /// <summary>
        ///    Gets or sets the unit id of the selected unit.
        /// </summary>
        public string UnitsId
        {
            get
            {
                return this._UnitsId;
            }

            set
            {
                this._UnitsId = value;
                this.OnPropertyChanged("UnitsId");
            }
        }

        /// <summary>
        ///    Gets or sets the current list of altitudes.
        /// </summary>
        public ObservableCollection<string> Altitudes
        {
            get
            {
                return this._Altitudes;
            }

            set
            {
                this._Altitudes = value;
                this.OnPropertyChanged("Altitudes");
            }
        }

        /// <summary>
        ///    Gets or sets the unit id of the selected altitude.
        /// </summary>
        public string AltitudesId
        {
            get
            {
                return this._AltitudesId;
            }

            set
            {
                this._AltitudesId = value;
                this.OnPropertyChanged("AltitudesId");
            }
        }

        /// <summary>
        ///    Gets or sets the current list of oil amounts.
        /// </summary>
        public ObservableCollection<string> OilAmounts
        {
            get
            {
                return this._OilAmounts;
            }

            set
            {
                this._OilAmounts = value;
                this.OnPropertyChanged("OilAmounts");
            }
        }

        /// <summary>
        ///    Gets or sets the unit id of the selected oil amount.
        /// </summary>
        public string OilAmountsId
        {
            get
            {
                return this._OilAmountsId;
            }

            set
            {
                this._OilAmountsId = value;
                this.OnPropertyChanged("OilAmountsId");
            }
        }

        /// <summary>
        ///    Gets or sets the current list of pressures.
        /// </summary>
        public ObservableCollection<string> Pressures
        {
            get
            {
                return this._Pressures;
            }

            set
            {
                this._Pressures = value;
                this.OnPropertyChanged("Pressures");
            }
        }

        /// <summary>
        ///    Gets or sets the unit id of the selected pressure.
        /// </summary>
        public string PressuresId
        {
            get
            {
                return this._PressuresId;
            }

            set
            {
                this._PressuresId = value;
                this.OnPropertyChanged("PressuresId");
            }
        }
        #endregion

        #region Implement public methods.

        /// <summary>
        ///    Occurs when the selected value is changed.
        /// </summary>
        public void OnSelectionChanged()
        {
            this.OnValuesChanged();
        }

        /// <summary>
        ///    Occurs when the apply button is clicked.
        /// </summary>
        /// <returns>True if the settings are successfully changed, false otherwise.</returns>
        public override bool Apply()
        {
            Config config = new Config(this._database);
            config.PreferedRefrigerant = this._UnitsId;
            config.PreferedAltitude = this._AltitudesId;
            config.PreferedOilAmount = this.OilAmountsId;
            config.PreferedPressure = this.PressuresId;
            return true;
        }
        #endregion 
    }
}
