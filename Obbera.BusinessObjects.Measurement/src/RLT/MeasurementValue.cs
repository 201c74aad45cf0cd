/*
 * Holds one measured reading as a value with its uncertainty, unit and signed exponent, all fixed
 * by the constructor because the setters are private. The exponent is only used to build the text
 * forms of value and uncertainty, through the library's measurement helper.
 */
namespace Obbera.BusinessObjects.Measurement.RLT
{
    using global::System;

    using Interfaces.RLT;

    using Obbera.Library.Measurement;

    internal sealed class MeasurementValue : IMeasurementValue
    {
        #region Construction and Destruction

        public MeasurementValue(
            sbyte exp,
            float uncertainty,
            Unit unit,
            float value)
        {
            this.Exp = exp;
            this.Uncertainty = uncertainty;
            this.UnitOfValue = unit;
            this.Value = value;
        }

        #endregion

        #region Implementation of IMeasurementValue

        public sbyte Exp { get; private set; }

        public float Uncertainty { get; private set; }

        public Unit UnitOfValue { get; private set; }

        public float Value { get; private set; }

        public string ValueAsString
        {
            get
            {
                // The same Exp-derived format string is used in UncertaintyAsString, so for one
                // reading the value and its uncertainty are shown at the same precision.
                return this.Value.ToString(MeasurementHelper.GetStringFormatPrecision(this.Exp));
            }
        }
        public string UncertaintyAsString
        {
            get
            {
                return this.Uncertainty.ToString(MeasurementHelper.GetStringFormatPrecision(this.Exp));
            }
        }
        
        #endregion
    }
}
