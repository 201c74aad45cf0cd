/*
 * View model for the measurement-position parameter group that exposes selected parameters as
 * named, typed properties. The constructor scans the group's parameters once and assigns each one
 * to a property by its Order, and only when its runtime type is the expected one. Measured values
 * such as temperature, humidity and absolute pressure come in pairs of a bool status parameter and
 * a float value parameter. If the group is not the measurement-position group, or a matching
 * parameter is absent, the property stays null.
 */
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.VM;
using Obbera.Framework.Archive.VM.Interfaces;

namespace Obbera.Modules.EasyClimateSpecialParameterLists
{
    public class MeasuringPointParamListVM : ParameterGroupVm
    {
        /// <summary>
        /// Initializes a new instance of the MeasuringPointParamListVM class.
        /// </summary>
        public MeasuringPointParamListVM(IParameterGroup parameterGroup, ILocalizationDispatcher localizationDispatcher,
                                    IResourceResolver resourceResolver)
            : base(parameterGroup, localizationDispatcher, resourceResolver)
        {
            // Other groups skip the scan, so every property below remains null.
            if (parameterGroup.Order != (int)ParameterGroupId.MeasurementPosition)
                return;

            // Each parameter goes to the first clause whose Order and type both fit; a parameter
            // with a known Order but a different type is skipped, and a repeated Order replaces
            // the earlier match.
            foreach (IParameterVm parameter in AllParameters)
            {
                if (parameter.Order == (int)ParameterId.MeasurementPositionTemperaturMeasuredStatus && parameter is BoolParameterVm)
                    TemperaturMeasured = parameter as BoolParameterVm;
                else if (parameter.Order == (int)ParameterId.MeasurementPositionTemperatur && parameter is FloatParameterVm)
                    Temperatur = parameter as FloatParameterVm;
                else if (parameter.Order == (int)ParameterId.MeasurementPositionHumidityMeasuredStatus && parameter is BoolParameterVm)
                    HumidityMeasured = parameter as BoolParameterVm;
                else if (parameter.Order == (int)ParameterId.MeasurementPositionHumidity && parameter is FloatParameterVm)
                    Humidity = parameter as FloatParameterVm;
                else if (parameter.Order == (int)ParameterId.MeasurementPositionAbsPressureMeasuredStatus && parameter is BoolParameterVm)
                    AbsPressureMeasured = parameter as BoolParameterVm;
                else if (parameter.Order == (int)ParameterId.MeasurementPositionAbsPressure && parameter is FloatParameterVm)
                    AbsPressure = parameter as FloatParameterVm;
                else if (parameter.Order == (int)ParameterId.MeasurementPositionFlowRateCorrectionFactor && parameter is FloatParameterVm)
                    FlowRateCorrectionFactor = parameter as FloatParameterVm;
                else if (parameter.Order == (int)ParameterId.MeasurementPositionPitotFactor && parameter is FloatParameterVm)
                    PitotFactor = parameter as FloatParameterVm;
                else if (parameter.Order == (int)ParameterId.MeasurementPositionElectricPower && parameter is FloatParameterVm)
                    ElectricPower = parameter as FloatParameterVm;
            }
        }

        /// <summary>
        /// These three floats have no matching status bool in the scan.
        /// </summary>
        public FloatParameterVm FlowRateCorrectionFactor { get; set; }
        public FloatParameterVm PitotFactor { get; set; }
        public FloatParameterVm ElectricPower { get; set; }
        /// <summary>
        /// Status bool paired with the Humidity value below.
        /// </summary>
        public BoolParameterVm HumidityMeasured { get; set; }
        public FloatParameterVm Humidity { get; set; }
        /// <summary>
        /// Status bool paired with the Temperatur value below.
        /// </summary>
        public BoolParameterVm TemperaturMeasured { get; set; }
        public FloatParameterVm Temperatur { get; set; }
        /// <summary>
        /// Status bool paired with the AbsPressure value below.
        /// </summary>
        public BoolParameterVm AbsPressureMeasured { get; set; }
        public FloatParameterVm AbsPressure { get; set; }
    }
}
