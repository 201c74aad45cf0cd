/*
 * A configuration tab view model that lets the user pick temperature, pressure, humidity and flow
 * units for a device and writes the choices back to it. The constructor builds four fixed lists of
 * units, each with a matching collection of combo box items holding the localized names in the
 * same order, so a combo box index is a position in its list. When the device connects while the
 * tab is selected, or when this tab becomes the selected one, FillAllList reads the device's
 * current units and turns them into indices. Index setters mark the view dirty, and Apply writes
 * the selected units to the device only when the view is dirty and the device is connected.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using System.ComponentModel.Composition;

using Obbera.Base;
using ElnoRex.Interfaces;
using Obbera.Modules.Instrument.Interfaces;
using Obbera.Library.Measurement;
using GalteDor;
using Obbera.DataAccess.Interfaces;


namespace Obbera.Modules.Instrument.TabPagesConfiguration
{
    /// <summary>
    /// Exported through MEF as an IConfigurationViewModel; the metadata names IUnitsVellevia as the
    /// required interface and gives this tab the ID UnitsVellevia.
    /// </summary>
    [Export(typeof(IConfigurationViewModel))]
    [ExportMetadata("RequiredInterfaces", new Type[] { typeof(IUnitsVellevia) })]
    [ExportMetadata("ID", "UnitsVellevia")]
    public sealed class UnitsVelleviaViewModel : BaseConfigurationViewModel
    {
        #region Fields

        // Set only through the Device setter; every read of the current units and every write in
        // Apply goes through this reference.
        private IUnitsVellevia _units             = null;
        private bool           _connected         = false;
        // True only while FillAllList pushes device values into the index properties, so their
        // setters skip OnValuesChanged for values that did not come from the user.
        private bool           _readingData       = false;
        // Set by every index setter and cleared at the end of FillAllList and after a successful
        // Apply; while it is false, Apply writes nothing.
        private bool           _isThisViewDirty   = false;

        // Each list holds the units offered in one combo box, in the same order as its
        // ComboBoxItem collection, so a selected index maps straight to an entry here.
        private List<Unit> _temperatureUnitsList  = null;
        private List<Unit> _pressureUnitsList     = null;
        private List<Unit> _humidityUnitsList     = null;
        private List<Unit> _flowUnitsList         = null;

        private ObservableCollection<ComboBoxItem>  _temperatureUnits     = null;
        // Each index starts at 0, the first entry of its list, until FillAllList reads the device.
        private int                                 _temperatureUnitIndex = 0;
        private ObservableCollection<ComboBoxItem>  _pressureUnits        = null;
        private int                                 _pressureUnitIndex    = 0;
        private ObservableCollection<ComboBoxItem>  _humidityUnits        = null;
        private int                                 _humidityUnitIndex    = 0;
        private ObservableCollection<ComboBoxItem>  _flowUnits            = null;
        private int                                 _flowUnitIndex        = 0;

        #endregion

        #region constructor

        public UnitsVelleviaViewModel()
            : base(ResourceHandler.GetResourceManager())
        {
            ObberaTabItem = new ObberaTabItem()
            {
                Header = localize["Tab.Units.Text"]
            };

            _readingData = false;
            _isThisViewDirty = false;

            // With the view's DataContext set to this instance, the view's bindings resolve
            // against the public properties below.
            UnitsVellevia view = new UnitsVellevia { DataContext = this };
            ObberaTabItem.Content = view;

            // fill the lists for combox box
            TemperatureUnits = new ObservableCollection<ComboBoxItem>();
            PressureUnits = new ObservableCollection<ComboBoxItem>();
            HumidityUnits = new ObservableCollection<ComboBoxItem>();
            FlowUnits = new ObservableCollection<ComboBoxItem>();

            // Celsius sits at index 0 and Fahrenheit at 1, so choosing the second combo box entry
            // makes Apply write Unit.D_Fahrenheit.
            _temperatureUnitsList = new List<Unit>(2) { Unit.D_Celsius, Unit.D_Fahrenheit };
            foreach (Obbera.Library.Measurement.Unit unit in _temperatureUnitsList)
            {
                TemperatureUnits.Add(new ComboBoxItem() { Content = UnitName.GetLocalizedName(unit) });
            }

            // The order of these ten units sets the pressure combo box order, so reordering this
            // list changes which unit each saved index means.
            _pressureUnitsList = new List<Unit>(10) { Unit.D_HPa, Unit.D_mbar, Unit.D_bar, Unit.D_mmHg, Unit.D_InHg, Unit.D_InH20, Unit.D_inH2O60F, Unit.D_InH20Mm, Unit.D_ftH2O60F, Unit.D_Pa };
            foreach (Obbera.Library.Measurement.Unit unit in _pressureUnitsList)
            {
                PressureUnits.Add(new ComboBoxItem() { Content = UnitName.GetLocalizedName(unit) });
            }

            // Twelve humidity units; as with the other lists, a position here is the value that
            // HumidityUnitIndex holds.
            _humidityUnitsList = new List<Unit>(12) { Unit.D_Tdf, Unit.D_Wbt, Unit.D_Dppt, Unit.D_Dpt, Unit.D_Gcm3, Unit.D_Gft3, Unit.D_performancePoint, Unit.D_mixtureRatio, Unit.D_h2o, Unit.D_GrpPoundDryAir, Unit.D_Hr, Unit.D_GW };
            foreach (Obbera.Library.Measurement.Unit unit in _humidityUnitsList)
            {
                HumidityUnits.Add(new ComboBoxItem() { Content = UnitName.GetLocalizedName(unit) });
            }

            _flowUnitsList = new List<Unit>(2) { Unit.D_ms, Unit.D_Fpm };
            foreach (Obbera.Library.Measurement.Unit unit in _flowUnitsList)
            {
                FlowUnits.Add(new ComboBoxItem() { Content = UnitName.GetLocalizedName(unit) });
            }

            // set the text
            InfoText = localize["Info.Units.Text"];
        }

        #endregion

        #region public Properties

        // Stores the flag on every call; a disconnect only clears it, while a connect refreshes
        // the indices only if this tab is currently selected.
        public override bool Connected
        {
            set
            {
                _connected = value;
                if (!value)
                {
                    return;
                }

                // fill actual value if this tab is selected, otherwise the view will be not updated
                if (ObberaTabItem.IsSelected)
                {
                    FillAllList();
                }
            }
        }

        // The getter's as-cast yields null when the stored device is not an IDevice, and the
        // setter's explicit cast throws InvalidCastException for a non-null device that lacks
        // IUnitsVellevia.
        public override IDevice Device
        {
            get
            {
                return _units as IDevice;
            }
            set
            {
                _units = (IUnitsVellevia)value;
            }
        }

        // Refreshes only when the newly selected tab index equals this tab's own TabIndex; any
        // other value is ignored.
        public override int SelectedIndex
        {
            set
            {
                if (value == this.ObberaTabItem.TabIndex)
                {
                    FillAllList();
                }
            }
        }

        // Returns false when no device is set or when its type is obsator, and true for any other
        // device type.
        public bool IsRealDevice
        {
            get
            {
                if (this.Device == null)
                {
                    return false;
                }

                return !(this.Device.DeviceType == ElnoRex.Interfaces.DeviceType.obsator);
            }
        }

        #endregion

        #region [ Private methodes ]

        // Returns at once when not connected; otherwise it maps each device unit to its list
        // position and then marks the view clean.
        private void FillAllList()
        {
            if (!_connected)
            {
                return;
            }

            _readingData = true;
            // IndexOf returns -1 when the device reports a unit that is missing from the list, and
            // a combo box bound to -1 shows no selection.
            TemperatureUnitIndex = _temperatureUnitsList.IndexOf(_units.TemperatureUnit);
            PressureUnitIndex    = _pressureUnitsList.IndexOf(_units.PressureUnit);
            HumidityUnitIndex    = _humidityUnitsList.IndexOf(_units.HumidityUnit);
            FlowUnitIndex        = _flowUnitsList.IndexOf(_units.FlowUnit);

            // The dirty flag is cleared after the four assignments because each index setter above
            // sets it to true.
            _readingData     = false;
            _isThisViewDirty = false;
        }

        #endregion

        #region [ Public Properties for binding view]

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

        public int TemperatureUnitIndex
        {
            get
            {
                return _temperatureUnitIndex;
            }
            set
            {
                // The setter raises PropertyChanged for the binding first, then calls
                // OnValuesChanged only for user edits, and marks the view dirty in both cases.
                _temperatureUnitIndex = value;
                OnPropertyChanged("TemperatureUnitIndex");

                if (!_readingData)
                {
                    OnValuesChanged();
                }

                _isThisViewDirty = true;
            }
        }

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

        public int PressureUnitIndex
        {
            get
            {
                return _pressureUnitIndex;
            }
            set
            {
                // Same pattern as the temperature index: a user change calls OnValuesChanged, and
                // every change marks the view dirty.
                _pressureUnitIndex = value;
                OnPropertyChanged("PressureUnitIndex");

                if (!_readingData)
                {
                    OnValuesChanged();
                }

                _isThisViewDirty = true;
            }
        }

        public ObservableCollection<ComboBoxItem> HumidityUnits
        {
            get
            {
                return _humidityUnits;
            }
            set
            {
                _humidityUnits = value;
                OnPropertyChanged("HumidityUnits");
            }
        }

        public int HumidityUnitIndex
        {
            get
            {
                return _humidityUnitIndex;
            }
            set
            {
                // Same pattern as the temperature index, which lets Apply write the humidity unit
                // later.
                _humidityUnitIndex = value;
                OnPropertyChanged("HumidityUnitIndex");
                
                if (!_readingData)
                {
                    OnValuesChanged();
                }

                _isThisViewDirty = true;
            }
        }

        public ObservableCollection<ComboBoxItem> FlowUnits
        {
            get
            {
                return _flowUnits;
            }
            set
            {
                _flowUnits = value;
                OnPropertyChanged("FlowUnits");
            }
        }

        public int FlowUnitIndex
        {
            get
            {
                return _flowUnitIndex;
            }
            set
            {
                // Same pattern as the other index setters: the view is marked dirty even while
                // FillAllList is reading.
                _flowUnitIndex = value;
                OnPropertyChanged("FlowUnitIndex");
                
                if (!_readingData)
                {
                    OnValuesChanged();
                }

                _isThisViewDirty = true;
            }
        }
        #endregion

        #region [ Public methodes ]

        // Returns true without touching the device when nothing changed. It returns false when
        // changes exist but the device is disconnected, and the dirty flag stays set so a later
        // Apply can write them.
        public override bool Apply()
        {
            if (!_isThisViewDirty)
            {
                return true;
            }

            if (!_connected)
            {
                return false;
            }

            // Each index must be a valid position in its list; for example, PressureUnitIndex 3
            // writes Unit.D_mmHg.
            _units.TemperatureUnit = _temperatureUnitsList[TemperatureUnitIndex];
            _units.PressureUnit = _pressureUnitsList[PressureUnitIndex];
            _units.HumidityUnit = _humidityUnitsList[HumidityUnitIndex];
            _units.FlowUnit = _flowUnitsList[FlowUnitIndex];

            // Cleared only after all four units are assigned, so the next Apply without new edits
            // returns true without writing.
            _isThisViewDirty = false;
            return true;
        }
        #endregion
    }
}
