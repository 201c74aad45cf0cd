/*
 * Shows a gauge's temperature, pressure, vacuum and weight units as four combo-box lists and
 * writes the chosen units back to it. The constructor builds the tab, its user control and the
 * fixed item lists, and the device and connection state arrive through overridden properties. When
 * the page is connected and selected, FillAllList turns each device unit into a list position;
 * Apply later turns the positions back into units. The _readingData flag keeps the index setters
 * from calling OnValuesChanged while FillAllList runs. The _isThisViewDirty flag decides whether
 * Apply has anything to write.
 */
namespace Obbera.Modules.Instrument.TabPagesConfiguration
{
    using System.Collections.ObjectModel;
    using System.ComponentModel.Composition;
    using System.Windows.Controls;
    using ElnoRex.Interfaces;
    using Obbera.Library.Measurement;
    using Obbera.Modules.Instrument.Interfaces;
    using GalteDor;

    /// <summary>
    /// Exported through MEF as a configuration page with an ID in its metadata; RequiredInterfaces
    /// lists IUnits, the same interface the Device setter casts to.
    /// </summary>
    [Export(typeof(IConfigurationViewModel))]
    [ExportMetadata("ID", "UnitsAlneza")]
    [ExportMetadata("RequiredInterfaces", new[] { typeof(IUnits) })]
    public sealed class UnitsAlnezaViewModel : ConfigurationViewModel
    {
        // The user control takes this instance as its DataContext, so its bindings read the lists
        // and indices set below. Both flags start false, so a fresh page is neither loading nor
        // dirty.
        public UnitsAlnezaViewModel()
            : base(ResourceHandler.GetResourceManager())
        {
            this.ObberaTabItem = new ObberaTabItem { Header = this.localize["Tab.Units.Text"] };

            this._readingData = false;
            this._isThisViewDirty = false;

            var usc = new UnitsAlneza { DataContext = this };

            this.ObberaTabItem.Content = usc;
            // Item order is shared with FillAllList and Apply: position 0 is Celsius and 1 is
            // Fahrenheit. Reordering items here needs the same change in both switches.
            this.TemperatureUnits =
                new ObservableCollection<ComboBoxItem>
                    {
                        new ComboBoxItem { Content = UnitName.GetLocalizedName(Unit.TemperatureCelsius) }, 
                        new ComboBoxItem { Content = UnitName.GetLocalizedName(Unit.TemperatureFahrenheit) }
                    };

            // Pressure positions run bar 0, megapascal 1, psi 2, kilopascal 3, the same numbering
            // the switches use.
            this.PressureUnits =
                new ObservableCollection<ComboBoxItem>
                    {
                        new ComboBoxItem { Content = UnitName.GetLocalizedName(Unit.PressureBar) }, 
                        new ComboBoxItem { Content = UnitName.GetLocalizedName(Unit.PressureMegaPascal) }, 
                        new ComboBoxItem { Content = UnitName.GetLocalizedName(Unit.PressurePsi) }, 
                        new ComboBoxItem { Content = UnitName.GetLocalizedName(Unit.PressureKiloPascal) }
                    };

            // Seven vacuum entries at positions 0 to 6. For example, a device reporting
            // Unit.VacuumMicron selects position 2 in FillAllList, and Apply writes position 2
            // back as VacuumMicron.
            this.VacuumUnits =
                new ObservableCollection<ComboBoxItem>
                    {
                        new ComboBoxItem { Content = UnitName.GetLocalizedName(Unit.VacuumInchHg) }, 
                        new ComboBoxItem { Content = UnitName.GetLocalizedName(Unit.VacuumInchHg20) }, 
                        new ComboBoxItem { Content = UnitName.GetLocalizedName(Unit.VacuumMicron) }, 
                        new ComboBoxItem { Content = UnitName.GetLocalizedName(Unit.VacuumMilliBar) }, 
                        new ComboBoxItem { Content = UnitName.GetLocalizedName(Unit.VacuumMilliTorr) }, 
                        new ComboBoxItem { Content = UnitName.GetLocalizedName(Unit.VacuumPascal) }, 
                        new ComboBoxItem { Content = UnitName.GetLocalizedName(Unit.VacuumTorr) }
                    };

            // Weight positions are grams 0, pounds 1, ounces 2.
            this.WeightUnits =
               new ObservableCollection<ComboBoxItem>
                   {
                       new ComboBoxItem { Content = UnitName.GetLocalizedName(Unit.WeightGrams) }, 
                       new ComboBoxItem { Content = UnitName.GetLocalizedName(Unit.WeightLbs) }, 
                       new ComboBoxItem { Content = UnitName.GetLocalizedName(Unit.WeightOz) }
                   };

            this.InfoText = this.localize["Info.Units.Text"];
        }

        // The device is held only as IUnits. The setter cast throws InvalidCastException for a
        // non-null device that does not implement IUnits, and the getter casts back to Device.
        public override ElnoRex.Device Device
        {
            get
            {
                return (ElnoRex.Device)this._units;
            }

            set
            {
                this._units = (IUnits)value;
            }
        }

        // Write-only. It stores the connection state and, on connecting, reads the units at once
        // only if this tab is already selected; otherwise reading waits until SelectedIndex points
        // at this tab. Going offline leaves the shown indices unchanged.
        public override bool Connected
        {
            set
            {
                this._connected = value;
                if (value)
                {
                    if (this.ObberaTabItem.IsSelected)
                    {
                        this.FillAllList();
                    }
                }
            }
        }

        // Write-only. It receives the index of the newly selected tab and refreshes the lists when
        // that index equals this tab's TabIndex, so showing the page reloads the device units
        // whenever it is connected.
        public override int SelectedIndex
        {
            set
            {
                if (value == this.ObberaTabItem.TabIndex)
                {
                    this.FillAllList();
                }
            }
        }

        // Copies the device's four units into the index properties. Without a connection it
        // returns at once and changes nothing.
        private void FillAllList()
        {
            if (!this._connected)
            {
                return;
            }

            // Set before the index setters run so they skip OnValuesChanged, since values loaded
            // from the device are not user edits.
            this._readingData = true;

            // A unit not covered by a case leaves its index at the previous value.
            switch (this._units.TemperatureUnit)
            {
                case Unit.TemperatureCelsius: this.TemperatureUnitIndex = 0;
                    break;
                case Unit.TemperatureFahrenheit: this.TemperatureUnitIndex = 1;
                    break;
            }

            switch (this._units.PressureUnit)
            {
                case Unit.PressureBar: this.PressureUnitIndex = 0;
                    break;
                case Unit.PressureMegaPascal: this.PressureUnitIndex = 1;
                    break;
                case Unit.PressurePsi: this.PressureUnitIndex = 2;
                    break;
                case Unit.PressureKiloPascal: this.PressureUnitIndex = 3;
                    break;
            }

            switch (this._units.VacuumUnit)
            {
                case Unit.VacuumInchHg: this.VacuumUnitIndex = 0;
                    break;
                case Unit.VacuumInchHg20: this.VacuumUnitIndex = 1;
                    break;
                case Unit.VacuumMicron: this.VacuumUnitIndex = 2;
                    break;
                case Unit.VacuumMilliBar: this.VacuumUnitIndex = 3;
                    break;
                case Unit.VacuumMilliTorr: this.VacuumUnitIndex = 4;
                    break;
                case Unit.VacuumPascal: this.VacuumUnitIndex = 5;
                    break;
                case Unit.VacuumTorr: this.VacuumUnitIndex = 6;
                    break;
            }

            switch (this._units.WeightUnit)
            {
                case Unit.WeightGrams: this.WeightUnitIndex = 0;
                    break;
                case Unit.WeightLbs: this.WeightUnitIndex = 1;
                    break;
                case Unit.WeightOz: this.WeightUnitIndex = 2;
                    break;
            }

            // The setters above marked the view dirty even while loading. Resetting the flag here
            // means a page that was only loaded gives Apply nothing to write.
            this._readingData = false;
            this._isThisViewDirty = false;
        }

        #pragma warning disable 169
        // _units is the device seen through IUnits. _connected gates reading and writing.
        // _readingData suppresses OnValuesChanged while loading. _isThisViewDirty records an edit
        // since the last load or apply.
        private IUnits _units;
        private bool _connected;
        private bool _readingData;
        private bool _isThisViewDirty;
        #pragma warning restore 169

        #region attributes

        /// <summary>
        /// gets or sets attribute
        /// </summary>
        private ObservableCollection<ComboBoxItem> _temperatureUnits;
        public ObservableCollection<ComboBoxItem> TemperatureUnits
        {
            get
            {
                return this._temperatureUnits;
            }

            set
            {
                this._temperatureUnits = value;
                this.OnPropertyChanged("TemperatureUnits");
            }
        }

        /// <summary>
        /// gets or sets attribute
        /// </summary>
        private int _temperatureUnitIndex;
        public int TemperatureUnitIndex
        {
            get
            {
                return this._temperatureUnitIndex;
            }

            // Every set marks the view dirty, and outside FillAllList it also calls
            // OnValuesChanged. The other index setters repeat this pattern.
            set
            {
                this._temperatureUnitIndex = value;
                this.OnPropertyChanged("TemperatureUnitIndex");
                if (!this._readingData)
                {
                    this.OnValuesChanged();
                }

                this._isThisViewDirty = true;
            }
        }

        /// <summary>
        /// gets or sets attribute
        /// </summary>
        private ObservableCollection<ComboBoxItem> _pressureUnits;
        public ObservableCollection<ComboBoxItem> PressureUnits
        {
            get
            {
                return this._pressureUnits;
            }

            set
            {
                this._pressureUnits = value;
                this.OnPropertyChanged("PressureUnits");
            }
        }

        /// <summary>
        /// gets or sets attribute
        /// </summary>
        private int _pressureUnitIndex;
        public int PressureUnitIndex
        {
            get
            {
                return this._pressureUnitIndex;
            }

            set
            {
                this._pressureUnitIndex = value;
                this.OnPropertyChanged("PressureUnitIndex");
                if (!this._readingData)
                {
                    this.OnValuesChanged();
                }

                this._isThisViewDirty = true;
            }
        }

        /// <summary>
        /// gets or sets attribute
        /// </summary>
        private ObservableCollection<ComboBoxItem> _vacuumUnits;
        public ObservableCollection<ComboBoxItem> VacuumUnits
        {
            get
            {
                return this._vacuumUnits;
            }

            set
            {
                this._vacuumUnits = value;
                this.OnPropertyChanged("VacuumUnits");
            }
        }

        /// <summary>
        /// gets or sets attribute
        /// </summary>
        private int _vacuumUnitIndex;
        public int VacuumUnitIndex
        {
            get
            {
                return this._vacuumUnitIndex;
            }

            set
            {
                this._vacuumUnitIndex = value;
                this.OnPropertyChanged("VacuumUnitIndex");
                if (!this._readingData)
                {
                    this.OnValuesChanged();
                }

                this._isThisViewDirty = true;
            }
        }

        /// <summary>
        /// gets or sets attribute
        /// </summary>
        private ObservableCollection<ComboBoxItem> _weightUnits;
        public ObservableCollection<ComboBoxItem> WeightUnits
        {
            get
            {
                return this._weightUnits;
            }

            set
            {
                this._weightUnits = value;
                this.OnPropertyChanged("WeightUnits");
            }
        }

        /// <summary>
        /// gets or sets attribute
        /// </summary>
        private int _weightUnitIndex;
        public int WeightUnitIndex
        {
            get
            {
                return this._weightUnitIndex;
            }

            set
            {
                this._weightUnitIndex = value;
                this.OnPropertyChanged("WeightUnitIndex");
                if (!this._readingData)
                {
                    this.OnValuesChanged();
                }

                this._isThisViewDirty = true;
            }
        }

        /// <summary>
        /// gets or sets attribute
        /// </summary>
        private int _vacuumModeIndex;
        public int VacuumModeIndex
        {
            get
            {
                return this._vacuumModeIndex;
            }

            set
            {
                this._vacuumModeIndex = value;
                this.OnPropertyChanged("VacuumModeIndex");
                if (!this._readingData)
                {
                    this.OnValuesChanged();
                }

                this._isThisViewDirty = true;
            }
        }
        #endregion

        #region apply changes
        /// <summary>
        /// Applies the changes.
        /// </summary>
        public override bool Apply()
        {
            // When nothing was edited since the last load or apply, it returns true without
            // touching the device. This check comes before the connection test, so an unedited
            // page succeeds even when offline.
            if (!this._isThisViewDirty)
            {
                return true;
            }

            // With edits pending but no connection, it returns false and keeps the view dirty, so
            // a later Apply can still write them.
            if (!this._connected)
            {
                return false;
            }

            // Each switch writes the unit at the chosen position, and all four units are written,
            // including ones the user left unchanged. An index outside the listed cases, such as
            // -1, writes nothing for that unit.
            switch (this.TemperatureUnitIndex)
            {
                case 0:
                    this._units.TemperatureUnit = Unit.TemperatureCelsius;
                    break;
                case 1:
                    this._units.TemperatureUnit = Unit.TemperatureFahrenheit;
                    break;
            }

            switch (this.PressureUnitIndex)
            {
                case 0:
                    this._units.PressureUnit = Unit.PressureBar;
                    break;
                case 1:
                    this._units.PressureUnit = Unit.PressureMegaPascal;
                    break;
                case 2:
                    this._units.PressureUnit = Unit.PressurePsi;
                    break;
                case 3:
                    this._units.PressureUnit = Unit.PressureKiloPascal;
                    break;
            }

            switch (this.VacuumUnitIndex)
            {
                case 0:
                    this._units.VacuumUnit = Unit.VacuumInchHg;
                    break;
                case 1:
                    this._units.VacuumUnit = Unit.VacuumInchHg20;
                    break;
                case 2:
                    this._units.VacuumUnit = Unit.VacuumMicron;
                    break;
                case 3:
                    this._units.VacuumUnit = Unit.VacuumMilliBar;
                    break;
                case 4:
                    this._units.VacuumUnit = Unit.VacuumMilliTorr;
                    break;
                case 5:
                    this._units.VacuumUnit = Unit.VacuumPascal;
                    break;
                case 6:
                    this._units.VacuumUnit = Unit.VacuumTorr;
                    break;
            }
          
            switch (this.WeightUnitIndex)
            {
                case 0:
                    this._units.WeightUnit = Unit.WeightGrams;
                    break;
                case 1:
                    this._units.WeightUnit = Unit.WeightLbs;
                    break;
                case 2:
                    this._units.WeightUnit = Unit.WeightOz;
                    break;
            }

            // Cleared only after all four writes; the true result tells the caller the values were
            // written.
            this._isThisViewDirty = false;
            return true;
        }
        #endregion

    }
}
