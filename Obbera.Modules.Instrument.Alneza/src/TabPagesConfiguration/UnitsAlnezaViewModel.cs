/*
 * Backs the units tab of the meter's configuration dialog by moving unit choices between the
 * device and four combo-box lists of localized unit names. Each list's position is the index the
 * view binds to. FillAllList turns the device's current units into those indexes, and Apply turns
 * the indexes back into units written to the device. The _readingData flag keeps loading from
 * counting as a user change, and _isThisViewDirty lets Apply skip writing when nothing was edited.
 * Device must be set before Connected or SelectedIndex trigger a read, because FillAllList reads
 * through _units.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using Obbera.Base;
using System.Collections.ObjectModel;
using Obbera.Library.Measurement;
using Obbera.Modules.Instrument.Interfaces;
using GalteDor;

namespace Obbera.Modules.Instrument.Alneza.TabPagesConfiguration
{
    /// <summary>
    /// Represents the data and view-logic of the units configuration for the instrument 'Obbera 570'.
    /// This class cannot be derived.
    /// </summary>
    [Export(typeof(IConfigurationViewModel))]
    [ExportMetadata("ID", "UnitsAlneza")]
    [ExportMetadata("RequiredInterfaces", new[] { typeof(ElnoRex.Interfaces.IUnits) })]
    public sealed class UnitsAlnezaViewModel : BaseConfigurationViewModel
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="UnitsAlnezaViewModel"/> class.
        /// </summary>
        public UnitsAlnezaViewModel()
            : base(ResourceHandler.GetResourceManager())
        {
            // The tab item is created first because the view is placed into its Content below, and
            // Connected and SelectedIndex later read its IsSelected and TabIndex.
            ObberaTabItem = new ObberaTabItem() { Header = localize["Tab.Units.Text"] };

            // Both flags start cleared, so a fresh page counts as clean and Apply writes nothing
            // until the user changes a selection or a read takes place.
            _readingData = false;
            _isThisViewDirty = false;

            // The view binds to this instance, so its combo boxes read the lists below and read
            // and write the *UnitIndex properties.
            var newView = new UnitsAlneza(); // instantiating the view object 
            newView.DataContext = this; // setup the contextual info of this viewpart: the viewmodel
            ObberaTabItem.Content = newView;

            // The order of items in each list is an index contract: position 0 here must be the
            // unit that FillAllList maps to index 0 and that Apply writes for case 0, and the same
            // holds for every other position and list. Reordering or inserting an item without
            // updating both switches makes the page show one unit and write another.
            TemperatureUnits = new ObservableCollection<ComboBoxItem>()
                {
                    new ComboBoxItem() { Content = UnitName.GetLocalizedName(Unit.GradC)},
                    new ComboBoxItem() { Content = UnitName.GetLocalizedName(Unit.GradF)}
                };

            // Positions 0 to 3 are Mbar, Hpa, PordInhg and PordPSI, the same order FillAllList and
            // Apply use.
            PressureUnits = new ObservableCollection<ComboBoxItem>()
                {
                    new ComboBoxItem() { Content = UnitName.GetLocalizedName(Unit.mbar)},
                    new ComboBoxItem() { Content = UnitName.GetLocalizedName(Unit.hPa)},
                    new ComboBoxItem() { Content = UnitName.GetLocalizedName(Unit.DruckInHG)},
                    new ComboBoxItem() { Content = UnitName.GetLocalizedName(Unit.psi)}
                };

            // Seven vacuum units at positions 0 to 6. VacuumPSIA is last, and it is index 6 in
            // both switches.
            VacuumUnits = new ObservableCollection<ComboBoxItem>()
                {
                    new ComboBoxItem() { Content = UnitName.GetLocalizedName(Unit.micron)},
                    new ComboBoxItem() { Content = UnitName.GetLocalizedName(Unit.VacuumMilliTorr)},
                    new ComboBoxItem() { Content = UnitName.GetLocalizedName(Unit.MicronHg)},
                    new ComboBoxItem() { Content = UnitName.GetLocalizedName(Unit.mmHg)},
                    new ComboBoxItem() { Content = UnitName.GetLocalizedName(Unit.DruckTorr)},
                    new ComboBoxItem() { Content = UnitName.GetLocalizedName(Unit.DruckInHG)},
                    new ComboBoxItem() { Content = UnitName.GetLocalizedName(Unit.VacuumPSIA) }
                };

            // Kilogram, Ounce and Pound take indexes 0, 1 and 2.
            WeightUnits = new ObservableCollection<ComboBoxItem>()
                {
                    new ComboBoxItem() { Content = UnitName.GetLocalizedName(Unit.Kg)},
                    new ComboBoxItem() { Content = UnitName.GetLocalizedName(Unit.Oz)},
                    new ComboBoxItem() { Content = UnitName.GetLocalizedName(Unit.Lb)}
                };

            InfoText = localize["Info.Units.Text"];
        }

        #endregion

        #region Override

        /// <summary>
        /// This property is view-specific. It is just a reference to the instrument driver object.
        /// </summary>
        public override ElnoRex.Interfaces.IDevice Device
        {
            // The `as` cast gives null rather than throwing when the stored units object does not
            // also implement IDevice.
            get { return _units as ElnoRex.Interfaces.IDevice; }
            // The hard cast throws InvalidCastException if the assigned device does not implement
            // IUnits. A null value is stored as null.
            set { _units = (ElnoRex.Interfaces.IUnits)value; }
        }

        /// <summary>
        /// Sets a value indicating whether this <see cref="UnitsAlnezaViewModel"/> is connected.
        /// </summary>
        public override bool Connected
        {
            set
            {
                // The flag is stored before the early return, so a disconnect is recorded and
                // later reads and writes are blocked.
                _connected = value;
                if (!value)
                    return;
                // On connect, the device is read only while this tab is visible. A hidden tab
                // reads later, when it is selected through SelectedIndex.
                if (ObberaTabItem.IsSelected)
                    FillAllList();
            }
        }

        /// <summary>
        /// View-specific: Updates the controls for a selected ObberaTabItem.
        /// </summary>
        /// <value>The index of the selected ObberaTabitem.</value>
        public override int SelectedIndex
        {
            set
            {
                // The value is compared with this tab's own TabIndex, so selecting any other tab
                // leaves these controls alone. FillAllList still returns without reading when the
                // meter is disconnected.
                if (value == ObberaTabItem.TabIndex)
                {
                    FillAllList();
                }
            }
        }

        #endregion

        #region Helper

        /// <summary>
        /// Updates the controls' data.
        /// </summary>
        private void FillAllList()
        {
            // Without a connection, _units is not read and the indexes keep their previous values.
            if (!_connected)
                return;

            // While this flag is set, the index setters skip OnValuesChanged, so values loaded
            // from the meter are not reported as edits.
            _readingData = true;

            // A device unit not listed in a switch leaves that index unchanged. For example, a
            // temperature unit other than Celsius or Fahrenheit keeps the last selection shown.
            switch (_units.TemperatureUnit)
            {
                case Unit.GradC:
                    TemperatureUnitIndex = 0;
                    break;
                case Unit.GradF:
                    TemperatureUnitIndex = 1;
                    break;
            }
            switch (_units.PressureUnit)
            {
                case Unit.mbar:
                    PressureUnitIndex = 0;
                    break;
                case Unit.hPa:
                    PressureUnitIndex = 1;
                    break;
                case Unit.DruckInHG:
                    PressureUnitIndex = 2;
                    break;
                case Unit.psi:
                    PressureUnitIndex = 3;
                    break;
            }
            switch (_units.VacuumUnit)
            {
                case Unit.micron:
                    VacuumUnitIndex = 0;
                    break;
                case Unit.VacuumMilliTorr:
                    VacuumUnitIndex = 1;
                    break;
                case Unit.MicronHg:
                    VacuumUnitIndex = 2;
                    break;
                case Unit.mmHg:
                    VacuumUnitIndex = 3;
                    break;
                case Unit.DruckTorr:
                    VacuumUnitIndex = 4;
                    break;
                case Unit.DruckInHG:
                    VacuumUnitIndex = 5;
                    break;
                case Unit.VacuumPSIA:
                    VacuumUnitIndex = 6;
                    break;
            }
            switch (_units.WeightUnit)
            {
                case Unit.Kg:
                    WeightUnitIndex = 0;
                    break;
                case Unit.Oz:
                    WeightUnitIndex = 1;
                    break;
                case Unit.Lb:
                    WeightUnitIndex = 2;
                    break;
            }
            
            // The flag is cleared only after all four assignments. An exception thrown while
            // reading _units would leave it set and keep suppressing OnValuesChanged.
            _readingData = false;
            // Each setter above marked the page dirty, so the flag is cleared here. A page that
            // has only been loaded from the meter is then not written back by Apply.
            _isThisViewDirty = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Temperaturen units list
        /// </summary>
        public ObservableCollection<ComboBoxItem> TemperatureUnits
        {
            get
            {
                return _temperatureUnits;
            }
            set
            {
                _temperatureUnits = value;
                OnPropertyChanged("TemperatureUnits");
            }
        }

        /// <summary>
        /// Selected temperatureUnit's  index.
        /// </summary>
        public int TemperatureUnitIndex
        {
            get
            {
                return _temperatureUnitIndex;
            }
            set
            {
                // The field is stored before the notification, so a bound view that reads the
                // property back sees the new value.
                _temperatureUnitIndex = value;
                OnPropertyChanged("TemperatureUnitIndex");
                if (!_readingData)
                    OnValuesChanged();
                // The page is marked dirty even during a read. FillAllList resets the flag when
                // the read ends.
                _isThisViewDirty = true;
            }
        }

        /// <summary>
        /// Pressure units list
        /// </summary>
        public ObservableCollection<ComboBoxItem> PressureUnits
        {
            get
            {
                return _pressureUnits;
            }
            set
            {
                _pressureUnits = value;
                OnPropertyChanged("PressureUnits");
            }
        }

        /// <summary>
        /// Selected pressureUnit's  index.
        /// </summary>
        public int PressureUnitIndex
        {
            get
            {
                return _pressureUnitIndex;
            }
            set
            {
                _pressureUnitIndex = value;
                OnPropertyChanged("PressureUnitIndex");
                if (!_readingData)
                    OnValuesChanged();
                // Same pattern as TemperatureUnitIndex: notify, report user changes only, then
                // mark dirty.
                _isThisViewDirty = true;
            }
        }

        /// <summary>
        /// Vacuum units list
        /// </summary>
        public ObservableCollection<ComboBoxItem> VacuumUnits
        {
            get
            {
                return _vacuumUnits;
            }
            set
            {
                _vacuumUnits = value;
                OnPropertyChanged("VacuumUnits");
            }
        }

        /// <summary>
        /// Selected vacuumUnit's  index.
        /// </summary>
        public int VacuumUnitIndex
        {
            get
            {
                return _vacuumUnitIndex;
            }
            set
            {
                _vacuumUnitIndex = value;
                OnPropertyChanged("VacuumUnitIndex");
                if (!_readingData)
                    OnValuesChanged();
                // Index 6 here later becomes VacuumPSIA in Apply.
                _isThisViewDirty = true;
            }
        }

        /// <summary>
        /// Weight units list
        /// </summary>
        public ObservableCollection<ComboBoxItem> WeightUnits
        {
            get
            {
                return _weightUnits;
            }
            set
            {
                _weightUnits = value;
                OnPropertyChanged("WeightUnits");
            }
        }

        /// <summary>
        /// Selected weightUnit's  index.
        /// </summary>
        public int WeightUnitIndex
        {
            get
            {
                return _weightUnitIndex;
            }
            set
            {
                _weightUnitIndex = value;
                OnPropertyChanged("WeightUnitIndex");
                // Pound, at index 2, is the highest value the Apply switch handles for weight.
                if (!_readingData)
                    OnValuesChanged();
                _isThisViewDirty = true;
            }
        }

        /// <summary>
        /// Selected vacuumMode's index.
        /// </summary>
        public int VacuumModeIndex
        {
            get
            {
                return _vacuumModeIndex;
            }
            // Setting this index follows the same steps as the unit indexes. It marks the page
            // dirty and, outside a read, calls OnValuesChanged.
            set
            {
                _vacuumModeIndex = value;
                OnPropertyChanged("VacuumModeIndex");
                if (!_readingData)
                    OnValuesChanged();
                _isThisViewDirty = true;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes data of current UI-Layout to the actually connected Instrument.
        /// </summary>
        /// <returns>True if data was written, false if not.</returns>
        public override bool Apply()
        {
            // An unedited page reports success even when disconnected. False is returned only when
            // there are edits and no meter to write them to.
            if (!_isThisViewDirty)
                return true;

            // When disconnected, the dirty flag stays set, so the edits are attempted again on a
            // later Apply.
            if (!_connected)
                return false;

            // All four units are written whenever the page is dirty, not only the one that
            // changed. For example, after the user picks Fahrenheit (index 1), the pressure,
            // vacuum and weight units are also written back with their current values. An index
            // outside a switch's cases, such as -1, skips that write.
            switch (TemperatureUnitIndex)
            {
                case 0:
                    _units.TemperatureUnit = Unit.GradC;
                    break;
                case 1:
                    _units.TemperatureUnit = Unit.GradF;
                    break;
            }
            switch (PressureUnitIndex)
            {
                case 0:
                    _units.PressureUnit = Unit.mbar;
                    break;
                case 1:
                    _units.PressureUnit = Unit.hPa;
                    break;
                case 2:
                    _units.PressureUnit = Unit.DruckInHG;
                    break;
                case 3:
                    _units.PressureUnit = Unit.psi;
                    break;
            }
            switch (VacuumUnitIndex)
            {
                case 0:
                    _units.VacuumUnit = Unit.micron;
                    break;
                case 1:
                    _units.VacuumUnit = Unit.VacuumMilliTorr;
                    break;
                case 2:
                    _units.VacuumUnit = Unit.MicronHg;
                    break;
                case 3:
                    _units.VacuumUnit = Unit.mmHg;
                    break;
                case 4:
                    _units.VacuumUnit = Unit.DruckTorr;
                    break;
                case 5:
                    _units.VacuumUnit = Unit.DruckInHG;
                    break;
                case 6:
                    _units.VacuumUnit = Unit.VacuumPSIA;
                    break;
            }
            switch (WeightUnitIndex)
            {
                case 0:
                    _units.WeightUnit = Unit.Kg;
                    break;
                case 1:
                    _units.WeightUnit = Unit.Oz;
                    break;
                case 2:
                    _units.WeightUnit = Unit.Lb;
                    break;    
            }

            // The page is marked clean only after every write, so an exception from a device
            // setter leaves it dirty and the write is retried on the next Apply.
            _isThisViewDirty = false;
            return true;
        }

        #endregion
        #region Private Members 

        // Set through Device and read by FillAllList and Apply. It is used only while _connected
        // is true.
        private ElnoRex.Interfaces.IUnits _units;
        // Written only by the Connected setter. It guards both reading from and writing to the
        // meter.
        private bool _connected;
        // This flag is true only while FillAllList is assigning indexes.
        private bool _readingData;
        // Set by any index setter and cleared after a completed read or write. Apply writes to the
        // meter only while it is set.
        private bool _isThisViewDirty;
        private ObservableCollection<ComboBoxItem> _temperatureUnits;
        private int _temperatureUnitIndex;
        private ObservableCollection<ComboBoxItem> _pressureUnits;
        private int _pressureUnitIndex;
        private ObservableCollection<ComboBoxItem> _vacuumUnits;
        private int _vacuumUnitIndex;
        private ObservableCollection<ComboBoxItem> _weightUnits;
        private int _weightUnitIndex;
        private int _vacuumModeIndex;

        #endregion
    }
}
