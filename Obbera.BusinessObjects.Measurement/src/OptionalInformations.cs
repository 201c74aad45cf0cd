/*
 * Holds optional measurement metadata (refrigerant, filling amount, pressure mode, altitude,
 * emissivity and a smoke number) and converts part of it to and from a string dictionary with
 * fixed keys. Each field has a value meaning unset: NaN for the floats, -1 for the pressure mode,
 * float.MinValue for the altitude and empty text for the refrigerant. GetAllValues leaves out
 * unset entries, and SetAllValues writes the fields directly and raises ValuesChanged once at the
 * end. The property setters raise the event on each assignment, except Emissivity, which raises it
 * only when the value changes.
 */
using System.Collections.Generic;
using System.Globalization;
using Obbera.BusinessObjects.Measurement.Interfaces;
using System;

namespace Obbera.BusinessObjects.Measurement
{
    public class OptionalInformations : IOptionalInformations
    {
        private const string RefrigerantAttribute = "Refrigerant";
        private const string RefrigerantFillingAmountAttribute = "RefrigerantFillingAmount";
        private const string PressureModeAttribute = "PressureMode";
        private const string AltitudeAttribute = "Altitude";
        private const string EmissivityAttribute = "Emissivity";
        private float _smokeNumber1;
        private string _refrigerant;
        private float _refrigerantFillingAmount;
        private int _pressureMode;
        private float _altitude;
        private float _emissivity;
        private string _emissivityRange;

        public event EventHandler ValuesChanged;

        public OptionalInformations()
        {
            // These go through the setters, so ValuesChanged fires, but no handler can be attached
            // yet.
            SmokeNumber1 = float.NaN;
            Refrigerant = string.Empty;
            RefrigerantFillingAmount = float.NaN;
            PressureMode = -1;
            Altitude = float.MinValue;
            Emissivity = float.NaN;
            _emissivityRange = string.Empty;
        }

        public IDictionary<string, string> GetAllValues()
        {
            IDictionary<string, string> optionalInformations = new Dictionary<string, string>();

            if (Refrigerant.Length > 0)
            {
                optionalInformations.Add(RefrigerantAttribute, Refrigerant);
            }
            if (!float.IsNaN(RefrigerantFillingAmount))
            {
                // Written with the invariant culture and three decimals, so 1.5 becomes "1.500".
                optionalInformations.Add(RefrigerantFillingAmountAttribute, RefrigerantFillingAmount.ToString("F3", NumberFormatInfo.InvariantInfo));
            }
            if (PressureMode >= 0)
            {
                optionalInformations.Add(PressureModeAttribute, PressureMode.ToString());
            }
            // float.MinValue lies below this threshold. Any altitude at or below -1000, such as
            // -1200, is also left out.
            if (Altitude > -1000)
            {
                // F0 rounds to a whole number, so 123.6 becomes "124".
                optionalInformations.Add(AltitudeAttribute, Altitude.ToString("F0", NumberFormatInfo.InvariantInfo));
            }
            if (!float.IsNaN(Emissivity))
            {
                optionalInformations.Add(EmissivityAttribute, Emissivity.ToString("F2", NumberFormatInfo.InvariantInfo));
            }
            return optionalInformations;
        }

        public void SetAllValues(IDictionary<string, string> optionalInfos)
        {
            var sValue = string.Empty;

            optionalInfos.TryGetValue(RefrigerantAttribute, out sValue);
            // A missing or empty refrigerant keeps the previous value, unlike the other fields,
            // which fall back to their unset value.
            if (!string.IsNullOrEmpty(sValue))
            {
                _refrigerant = sValue;
            }
            optionalInfos.TryGetValue(RefrigerantFillingAmountAttribute, out sValue);
            // A missing key leaves sValue null, which fails the parse and resets the field to NaN.
            if (!float.TryParse(sValue, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out _refrigerantFillingAmount))
                _refrigerantFillingAmount = float.NaN;
            optionalInfos.TryGetValue(PressureModeAttribute, out sValue);
            // Unlike the floats, this parse uses the current culture.
            if (!int.TryParse(sValue, out _pressureMode))
                _pressureMode = -1;
            optionalInfos.TryGetValue(AltitudeAttribute, out sValue);
            if (!float.TryParse(sValue, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out _altitude))
                _altitude = float.MinValue;

            sValue = string.Empty;
            if (optionalInfos.TryGetValue(EmissivityAttribute, out sValue))
            {
                // If the key is present but the text does not parse, TryParse sets the field to 0,
                // not NaN.
                float.TryParse(sValue, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out _emissivity);
            }
            else
            {
                // A missing key resets emissivity to unset.
                _emissivity = float.NaN;
            }

            OnValueChanged();
        }

        private void OnValueChanged()
        {
            if (ValuesChanged != null)
                ValuesChanged(this, EventArgs.Empty);
        }

        public float SmokeNumber1
        {
            get { return _smokeNumber1; }
            set
            {
                _smokeNumber1 = value;
                OnValueChanged();
            }
        }

        public string Refrigerant
        {
            get { return _refrigerant; }
            set
            {
                _refrigerant = value;
                OnValueChanged();
            }
        }

        public float RefrigerantFillingAmount
        {
            get { return _refrigerantFillingAmount; }
            set
            {
                _refrigerantFillingAmount = value;
                OnValueChanged();
            }
        }

        public int PressureMode
        {
            get { return _pressureMode; }
            set
            {
                _pressureMode = value;
                OnValueChanged();
            }
        }

        public float Altitude
        {
            get { return _altitude; }
            set
            {
                _altitude = value;
                OnValueChanged();
            }
        }

        public float Emissivity
        {
            get { return _emissivity; }
            set
            {
                // NaN never equals NaN, so assigning NaN when the value is already NaN still
                // raises the event.
                if (_emissivity == value)
                    return;
                _emissivity = value;
                OnValueChanged();
            }
        }

        public string EmissivityRange
        {
            get
            {
                var mainStr = string.Empty;

                // Explicit range text takes priority. Otherwise emissivity is shown with two
                // decimals in the current culture, such as "0.90" or "0,90", or as empty text when
                // it is NaN.
                if (string.IsNullOrEmpty(_emissivityRange))
                {
                    if (!float.IsNaN(Emissivity))
                    {
                        mainStr = Emissivity.ToString("F2");
                    }
                }
                else
                {
                    mainStr = _emissivityRange;
                }

                return mainStr;
            }
            set { _emissivityRange = value; }
        }
    }
}
