/*
 * Wraps a stored float value with its description. Value reads and writes the raw stored number,
 * while UserValue converts through the description and rounds to Precision digits on the way out.
 * Both setters raise the changed event only when the stored value differs. Validation first checks
 * the raw value against Min and Max, then the custom validators in order.
 */
using System;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.BL.Interfaces.Validators;
using Obbera.Framework.Archive.DA.Interfaces;

namespace Obbera.Framework.Archive.BL
{
    public class FloatParameter : Parameter, IFloatParameter
    {
        public FloatParameter(IFloatData data, IFloatParameterDescription description)
        {
            m_data = data;
            m_description = description;
        }

        public float Min
        {
            get { return m_description.Min; }
        }

        public float Max
        {
            get { return m_description.Max; }
        }

        public int Precision
        {
            get { return m_description.Precision; }
        }

        public float? Value
        {
            get { return m_data.Value; }
            set
            {
                // Nullable comparison: setting null over null, or the same number again, raises
                // nothing.
                if (m_data.Value != value)
                {
                    m_data.Value = value;
                    RaiseParameterChanged();
                }
            }
        }

        public float? UserValue
        {
            get
            {
                // Example: Precision 2 and user value 3.14159 give 314.159, rounded to 314, then
                // 3.14. Rounding is to the nearest value with midpoints to even.
                double fPow = Math.Pow(10.0, Precision);
                float? fUserValue = m_description.GetUserValue(m_data.Value);
                if (fUserValue == null)
                {
                    return null;
                }

                float rounded = (float)Math.Round((float)fUserValue * fPow);

                float erg = rounded / (float)fPow;

                return erg;
            }
            set
            {
                // The incoming user value is converted but not rounded to Precision before it is
                // stored.
                var raw = m_description.GetRawValue(value);
                if (m_data.Value != raw)
                {
                    m_data.Value = raw;
                    RaiseParameterChanged();
                }
            }
        }

        public override ILocalizableString GetValidationError()
        {
            // Custom validators run only when the range checks pass.
            ILocalizableString error = GetBuiltInError();
            if (error == null)
            {
                error = GetCustomError();
            }

            return error;
        }

        private ILocalizableString GetBuiltInError()
        {
            FrameworkString error = null;
            // Comparisons with a null value are false, so an empty value passes both range checks.
            if (Value > m_description.Max)
            {
                error = new FrameworkString("FW.ARCHIVE.Error.TooLarge");
                error.AddParameter(new ClientString(m_description.Name));
                error.AddParameter(new AsIsString(m_description.Max));
            }
            // Runs after the upper-bound test and overwrites its result if both hold.
            if (Value < m_description.Min)
            {
                error = new FrameworkString("FW.ARCHIVE.Error.TooSmall");
                error.AddParameter(new ClientString(m_description.Name));
                error.AddParameter(new AsIsString(m_description.Min));
            }

            return error;
        }

        private ILocalizableString GetCustomError()
        {
            ILocalizableString error = null;
            foreach (IFloatValidator validator in m_description.Validators)
            {
                // Validators after the first one that reports an error are not called.
                if (error == null)
                {
                    error = validator.GetError(this);
                }
            }

            return error;
        }

        public IFloatParameterDescription Description
        {
            get { return m_description; }
        }

        protected override IParameterDescription GetDescription()
        {
            return m_description;
        }

        protected override IParameterData GetData()
        {
            return m_data;
        }

        private IFloatParameterDescription m_description;
        private IFloatData m_data;
    }
}
