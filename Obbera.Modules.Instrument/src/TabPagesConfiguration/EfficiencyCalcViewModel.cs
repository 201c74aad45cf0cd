/*
 * Edits the four heat-pump efficiency factors as formatted text and sends them to the instrument
 * as one HeatPumpFactors value. FillAllList fetches the whole set from IEfficiencyCalc when
 * Connected turns true on the selected tab or when SelectedIndex reaches this tab. It marks every
 * field valid and raises PropertyChanged so the view re-reads the getters. Each text setter parses
 * and range-checks its number, stores it in the working set, marks the view dirty, and throws when
 * the number is out of range. Apply writes the set only when all four fields are valid and reports
 * device errors through ErrorBox.
 */
using System;
using System.ComponentModel.Composition;

using ElnoRex.Interfaces;
using Obbera.Modules.Instrument.Interfaces;

namespace Obbera.Modules.Instrument.TabPagesConfiguration
{
    [Export(typeof(IConfigurationViewModel))]
    [ExportMetadata("ID", "EfficiencyCalc")]
    [ExportMetadata("RequiredInterfaces", new[] { typeof(IEfficiencyCalc) })]
    public class EfficiencyCalcViewModel : ConfigurationViewModel
    {
        // Working set of factors. It starts empty, is replaced by the device's value on every
        // load, has single fields changed by the text setters, and is sent back as a whole in
        // Apply.
        private HeatPumpFactors _heatPumpFactors;
        private IEfficiencyCalc _efficiencyCalc;

        private bool _connected;
        private bool _readingData;

        // Validity of the last text entered for each factor. A rejected entry sets its flag false,
        // and Apply refuses to write while any flag is false; a load or a valid entry resets it to
        // true.
        private bool _powerConsumptionValid;
        private bool _densityValid;
        private bool _flowValid;
        private bool _heatCapacityValid;

        private bool _isThisViewDirty;


        public EfficiencyCalcViewModel()
            : base(ResourceHandler.GetResourceManager())
        {
            ObberaTabItem = new GalteDor.ObberaTabItem { Header = localize["Tab.Efficiency.Text"] };
            var view = new EfficiencyCalc {DataContext = this};
            ObberaTabItem.Content = view;

            _isThisViewDirty = false; 
            _readingData = false;
            _connected = false;
            _heatPumpFactors = new HeatPumpFactors();
            InfoText = localize["Info.EfficiencyCalc.Text"];
        }

        public override ElnoRex.Device Device
        {
            get { return (ElnoRex.Device)(object)_efficiencyCalc; }
            set { _efficiencyCalc = (IEfficiencyCalc)value; }
        }

        public override bool Connected
        {
            set
            {
                _connected = value;

                if (!value)
                {
                    return;
                }

                if (ObberaTabItem.IsSelected)
                    FillAllList();
            }
        }

        public override int SelectedIndex
        {
            set
            {
                if (value == ObberaTabItem.TabIndex)
                    FillAllList();
            }
        }

        // Unlike the other tabs, no re-entry guard is used. The device's whole factor set is read
        // in one call, all four fields are declared valid, and PropertyChanged tells the view to
        // re-read them through the getters.
        private void FillAllList()
        {
            if (!_connected) 
                return;
         
            _readingData = true;
            _heatPumpFactors = _efficiencyCalc.HeatPumpFactors;
            _powerConsumptionValid = true;
            _densityValid = true;
            _flowValid = true;
            _heatCapacityValid = true;

            OnPropertyChanged("PowerConsumption");
            OnPropertyChanged("Density");
            OnPropertyChanged("Flow");
            OnPropertyChanged("HeatCapacity");

            _isThisViewDirty = false;
            _readingData = false;
        }

        public string PowerConsumption
        {
            // Shown with three decimals in the current culture, so 2.5 displays as "2.500" or
            // "2,500" depending on the decimal separator.
            get { return _heatPumpFactors.fPowerConsumption.ToString("F3"); }
            set
            {
                float fConvert = float.MinValue;
                // TryParse always assigns its out value and sets 0 on failure. Empty or
                // non-numeric text therefore falls into the range check below and is rejected. The
                // float.MinValue start value is never used.
                Single.TryParse(value, out fConvert);
                // The range is exclusive: 0 < value < 10. Example: "9.999" is stored, while "10",
                // "0" and "-1" are rejected.
                if (fConvert <= 0 || fConvert >= 10)
                {
                    _powerConsumptionValid = false;
                    // On rejection the stored factor keeps its previous value, the view is not
                    // marked dirty, and the exception carries the localized message back to the
                    // caller.
                    throw new Exception(localize["Label.InvalidNumber.Text"]);
                }
                _heatPumpFactors.fPowerConsumption = fConvert;
                if (!_readingData)
                    OnValuesChanged();
                _isThisViewDirty = true;
                _powerConsumptionValid = true;
            }
        }

        public string Density
        {
            // Density is shown with one decimal, so 998.2 displays as "998.2".
            get { return _heatPumpFactors.fDensityMedium.ToString("F1"); }
            set
            {
                float fConvert = float.MinValue;
                Single.TryParse(value, out fConvert);
                // Accepts 0 < value < 10000; for example "998.2" passes and "10000" fails.
                if (fConvert <= 0 || fConvert >= 10000)
                {
                    _densityValid = false;
                    throw new Exception(localize["Label.InvalidNumber.Text"]);
                }
                _heatPumpFactors.fDensityMedium = fConvert;
                if (!_readingData)
                    OnValuesChanged();
                _isThisViewDirty = true;
                _densityValid = true;
            }
        }

        public string Flow
        {
            get { return _heatPumpFactors.fVolumeFlow.ToString("F1"); }
            set
            {
                float fConvert = float.MinValue;
                Single.TryParse(value, out fConvert);
                // Accepts 0 < value < 100; for example "99.9" passes and "100" fails. The display
                // uses one decimal.
                if (fConvert <= 0 || fConvert >= 100)
                {
                    _flowValid = false;
                    throw new Exception(localize["Label.InvalidNumber.Text"]);
                }
                _heatPumpFactors.fVolumeFlow = fConvert;
                if (!_readingData) 
                    OnValuesChanged();
                _isThisViewDirty = true;
                _flowValid = true;
            }
        }

        public string HeatCapacity
        {
            get { return _heatPumpFactors.fSpecificHeatCapacity.ToString("F3"); }
            set
            {
                float fConvert = float.MinValue;
                Single.TryParse(value, out fConvert);
                // Accepts 0 < value < 10; for example "4.186" passes and "10" fails. The display
                // uses three decimals.
                if (fConvert <= 0 || fConvert >= 10)
                {
                    _heatCapacityValid = false;
                    throw new Exception(localize["Label.InvalidNumber.Text"]);
                }
                _heatPumpFactors.fSpecificHeatCapacity = fConvert;
                if (!_readingData)
                    OnValuesChanged();
                _isThisViewDirty = true;
                _heatCapacityValid = true;
            }
        }

        public override bool Apply()
        {
            // An unchanged view returns true without a device call; the connection state is not
            // checked here.
            if (!_isThisViewDirty) 
                return true;
            bool result = true;

            // Any field whose last entry was rejected blocks the write and shows error 24001. The
            // view stays dirty, so the user can correct the field and apply again.
            if (!_powerConsumptionValid || !_flowValid || !_densityValid || !_heatCapacityValid)
            {
                ErrorBox.ShowError(localize.ResourceManager, 24001);
                return false;
            }

            try
            {
                // All four factors reach the device in one assignment, never one at a time.
                _efficiencyCalc.HeatPumpFactors = _heatPumpFactors;
            }
            catch (ElnoRex.DeviceException devEx)
            {
                result = false;
                // A DeviceException is shown as error 24017 with its message, and Apply returns
                // false. Other exception types are not caught here.
                ErrorBox.ShowError(localize.ResourceManager, 24017, devEx.Message);
            }

            // Cleared only after a successful write, so a repeated Apply after a failure resends
            // the factors.
            if (result)
                _isThisViewDirty = false;
            return result;
        }
    }
}
