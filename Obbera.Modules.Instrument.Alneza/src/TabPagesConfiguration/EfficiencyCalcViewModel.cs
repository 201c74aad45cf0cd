/*
 * Exposes a heat pump's four efficiency factors as text properties on a configuration tab, checks
 * each entry against a fixed range and writes the whole set to the device on Apply. MEF discovers
 * the class through its export metadata and sets Device. After that, Connected and SelectedIndex
 * trigger FillAllList, which loads the device's factors into _heatPumpFactors. The property
 * setters edit that same object and mark the view dirty, while four validity flags record whether
 * the last entry for each factor passed its range check. Apply reads the dirty and validity flags
 * to decide whether to write, refuse or do nothing.
 */
using System;
using System.ComponentModel.Composition;
using ElnoRex.Interfaces;
using Obbera.Modules.Instrument.Interfaces;
using GalteDor;


namespace Obbera.Modules.Instrument.Alneza.TabPagesConfiguration
{
    /// <summary>export this EfficiencyCalcViewModel to the parrent config manager</summary>
    [Export(typeof(IConfigurationViewModel))]
    /// <summary>Settings for the EfficiencyCalcViewModel defining the device, that needs this functionality</summary>
    [ExportMetadata("ID", "EfficiencyCalc")]
    ///<summary>settings for the EfficiencyCalcViewModel defining the interface, that needs this functionality</summary>
    [ExportMetadata("RequiredInterfaces", new Type[] { typeof(IEfficiencyCalc) })]
    public class EfficiencyCalcViewModel : BaseConfigurationViewModel
    {
        // Working copy of the factors: filled from the device by FillAllList, edited by the
        // setters, and sent back whole by Apply.
        private HeatPumpFactors _heatPumpFactors;
        private IEfficiencyCalc _efficiencyCalc;
        private bool _connected;
        private bool _readingData;
        // The four validity flags start false and become true only through FillAllList or an
        // accepted entry, so Apply refuses to write until every factor has been read or entered
        // successfully.
        private bool _powerConsumptionValid = false;
        private bool _densityValid = false;
        private bool _flowValid = false;
        private bool _heatCapacityValid = false;
        // Set by any accepted entry and cleared after a load or a successful Apply; Apply does no
        // work while it is false.
        private bool _isThisViewDirty;

        public EfficiencyCalcViewModel()
            : base(ResourceHandler.GetResourceManager())
        {
            ObberaTabItem = new ObberaTabItem() { Header = localize["Tab.Efficiency.Text"] };

            // The view binds to this instance, so its fields read and write the four string
            // properties below.
            EfficiencyCalc efficiencyCalc = new EfficiencyCalc() { DataContext = this };
            ObberaTabItem.Content = efficiencyCalc;

            // at start nothing on dialog is changed
            _isThisViewDirty = false;
            _readingData = false;
            _connected = false;
            _heatPumpFactors = new HeatPumpFactors();

            InfoText = localize["Info.EfficiencyCalc.Text"];
        }

        public override IDevice Device
        {
            get { return _efficiencyCalc as IDevice; }
            // Uses a hard cast, so a device that does not implement IEfficiencyCalc throws
            // InvalidCastException here instead of leaving the field null as the getter's as-cast
            // would.
            set { _efficiencyCalc = (IEfficiencyCalc)value; }
        }

        public override bool Connected
        {
            set
            {
                _connected = value;
                // A disconnect only records the state; the displayed values stay as last loaded.
                if (!value)
                {
                    return;
                }
                // Loads only while this tab is showing; otherwise loading waits until
                // SelectedIndex reports this tab.
                if (ObberaTabItem.IsSelected)
                {
                    FillAllList();
                }
            }
        }

        public override int SelectedIndex
        {
            set
            {
                // Every switch to this tab reloads from the device, which replaces unsaved entries
                // and clears the dirty flag.
                if (value == ObberaTabItem.TabIndex)
                {
                    FillAllList();
                }
            }
        }

        /// <summary>
        /// Fill all lists with data from device
        /// </summary>
        private void FillAllList()
        {
            // Without a connection the device is not queried and the current values remain.
            if (!_connected)
            {
                return;
            }

            _readingData = true;
            _heatPumpFactors = _efficiencyCalc.HeatPumpFactors;
            // Values from the device are taken as valid without a range check.
            _powerConsumptionValid = true;
            _densityValid = true;
            _flowValid = true;
            _heatCapacityValid = true;
            // The notifications make the view re-read the formatted getters.
            OnPropertyChanged("PowerConsumption");
            OnPropertyChanged("Density");
            OnPropertyChanged("Flow");
            OnPropertyChanged("HeatCapacity");
            // Clearing dirty after the load means a later Apply does nothing unless the user edits
            // a field.
            _isThisViewDirty = false;
            _readingData = false;
        }

        #region Databinding Functions

        /// <summary>
        /// Function for Databinding EfficiencyCalc.PowerConsumption property
        /// </summary>
        public string PowerConsumption
        {
            get
            {
                // F3 formats to three decimals in the current culture, e.g. 1.5 becomes 1.500.
                return _heatPumpFactors.fPowerConsumption.ToString("F3");
            }
            set
            {
                float fPowConsumption = float.MinValue;
                // Parses with the current culture, so the decimal separator must match the system
                // setting.
                bool parsed = float.TryParse(value, out fPowConsumption);
                // Accepted range is 0 up to but not including 10: 9.999 passes, while 10 and -0.1
                // throw.
                if (!parsed || fPowConsumption < 0.0f || fPowConsumption >= 10.0f)
                {
                    _powerConsumptionValid = false;
                    // The stored factor keeps its previous value, and the cleared flag makes Apply
                    // refuse to write.
                    throw new Exception(localize["Label.InvalidNumber.Text"]);
                }
                _heatPumpFactors.fPowerConsumption = fPowConsumption;
                // if nothing is read, it is means, it is change by user. That is needed to add this config to notify to save later
                if (!_readingData)
                {
                    OnValuesChanged();
                }
                _isThisViewDirty = true;
                _powerConsumptionValid = true;
            }
        }

        /// <summary>
        /// Function for Databinding EfficiencyCalc.Dencity property
        /// </summary>
        public string Density
        {
            get
            {
                // F1 shows one decimal, e.g. 998.2.
                return _heatPumpFactors.fDensityMedium.ToString("F1");
            }
            set
            {
                float fDensity = float.MinValue;
                bool parsed = float.TryParse(value, out fDensity);
                // Range is 0 to below 10000: 998.2 passes, 10000 throws.
                if (!parsed || fDensity < 0.0f || fDensity >= 10000.0f)
                {
                    _densityValid = false;
                    throw new Exception(localize["Label.InvalidNumber.Text"]);
                }
                _heatPumpFactors.fDensityMedium = fDensity;
                // if nothing is read, it is means, it is change by user. That is needed to add this config to notify to save later
                if (!_readingData)
                {
                    OnValuesChanged();
                }
                _isThisViewDirty = true;
                _densityValid = true;
            }
        }

        /// <summary>
        /// Function for Databinding EfficiencyCalc.Flow property
        /// </summary>
        public string Flow
        {
            get
            {
                return _heatPumpFactors.fVolumeFlow.ToString("F1");
            }
            set
            {
                float fVolumeFlow = float.MinValue;
                bool parsed = float.TryParse(value, out fVolumeFlow);
                // Range is 0 to below 100; rejection follows the same path as PowerConsumption.
                if (!parsed || fVolumeFlow < 0.0f || fVolumeFlow >= 100.0f)
                {
                    _flowValid = false;
                    throw new Exception(localize["Label.InvalidNumber.Text"]);
                }
                _heatPumpFactors.fVolumeFlow = fVolumeFlow;
                // if nothing is read, it is means, it is change by user. That is needed to add this config to notify to save later
                if (!_readingData)
                {
                    OnValuesChanged();
                }
                _isThisViewDirty = true;
                _flowValid = true;
            }
        }

        /// <summary>
        /// Function for Databinding EfficiencyCalc.HeatCapacity property
        /// </summary>
        public string HeatCapacity
        {
            get
            {
                return _heatPumpFactors.fSpecificHeatCapacity.ToString("F3");
            }
            set
            {
                float fSpecificHeat = float.MinValue;
                bool parsed = float.TryParse(value, out fSpecificHeat);
                // Same 0 to below 10 range as PowerConsumption.
                if (!parsed || fSpecificHeat < 0.0f || fSpecificHeat >= 10.0f)
                {
                    _heatCapacityValid = false;
                    throw new Exception(localize["Label.InvalidNumber.Text"]);
                }
                _heatPumpFactors.fSpecificHeatCapacity = fSpecificHeat;
                // if nothing is read, it is means, it is change by user. That is needed to add this config to notify to save later
                if (!_readingData)
                {
                    OnValuesChanged();
                }
                _isThisViewDirty = true;
                _heatCapacityValid = true;
            }
        }
        #endregion Databinding Functions

        /// <summary>
        /// save the TabItem-Page settings to the device
        /// </summary>
        public override bool Apply()
        {
            // If this Tab is not changed return
            if (!_isThisViewDirty)
            {
                return true;
            }

            bool succeed = true;

            // This check runs only after the dirty test, so an invalid entry blocks the write and
            // leaves the view dirty for another attempt.
            if (!_powerConsumptionValid || !_flowValid || !_densityValid || !_heatCapacityValid)
            {
                ErrorBox.ShowError(localize.ResourceManager, 24001);
                return false;
            }
            try
            {
                // Writes all four factors in one assignment; a DeviceException is shown as error
                // 24017 and makes the result false.
                _efficiencyCalc.HeatPumpFactors = _heatPumpFactors;
            }
            catch (ElnoRex.DeviceException ex)
            {
                succeed = false;
                ErrorBox.ShowError(localize.ResourceManager, 24017, ex.Message);
            }
            // Dirty is cleared only when the write succeeded, so a failed write can be retried.
            _isThisViewDirty = !succeed;

            return succeed;
        }
    }
}
