/*
 * Presents a decimal business parameter as editable text. The text typed by the user is kept as
 * typed, even when it is invalid, and is checked for number format and for the number of decimal
 * places against the business Precision. Only text that passes is parsed and written to the
 * business UserValue. The current UI culture is used both to format the value for display and to
 * parse input, including the decimal separator used in the precision check. Business changes
 * reformat the text and raise Value and IsTreeValid notifications.
 */
using System;
using System.Linq;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.VM.Interfaces;
using System.Threading;
using System.Globalization;
using Obbera.Framework.Archive.BL;

namespace Obbera.Framework.Archive.VM
{
    public class FloatParameterVm : ParameterVm, IFloatParameterVm
    {
        #region attributes
        private IFloatParameter m_businessParameter;
        /// <summary>
        /// Raw text as last typed or formatted; it can differ from the business value while it is
        /// invalid.
        /// </summary>
        private string m_strValue;
        #endregion attributes

        #region construction
        public FloatParameterVm(IFloatParameter businessParameter, ILocalizationDispatcher localizationDispatcher,
            IResourceResolver resourcesResolver
            )
            :base(businessParameter, localizationDispatcher, resourcesResolver)
        {
            m_businessParameter = businessParameter;
            if (businessParameter.UserValue == null)
            {
                // No business value shows as an empty box.
                m_strValue = "";
            }
            else
            {
                // Formatted with the same UI culture that is later used for parsing.
                m_strValue = businessParameter.UserValue.Value.ToString(Thread.CurrentThread.CurrentUICulture);
            }
            m_businessParameter.ValueChanged += new ParameterChangedHandler(BusinessParameter_Changed);
        }

        void BusinessParameter_Changed(IParameter parameter)
        {
            // A null business value resets the text to empty.
            if (m_businessParameter == null || m_businessParameter.UserValue == null)
            {
                m_strValue = "";
            }
            else
            {
                m_strValue = m_businessParameter.UserValue.Value.ToString(Thread.CurrentThread.CurrentUICulture);
            }
            RaisePropertyChanged(VALUE_PROPERTY_NAME);
            RaisePropertyChanged(IS_TREE_VALID_PROPERTY_NAME);
        }
        #endregion construction

        #region properties
        //At this moment, we will only work with string
        public string Value
        {
            get 
            {
                return m_strValue;
            }
            set
            {
                // Invalid text is kept for display and for the error message, but the business
                // value keeps its last valid content.
                m_strValue = value;
                if (string.IsNullOrEmpty(value))
                {
                    m_businessParameter.UserValue = null;
                }
                else if (HasDataTypeError(value) == false)
                {
                    m_businessParameter.UserValue = ParseFloatValue(value);
                }
                RaisePropertyChanged(IS_TREE_VALID_PROPERTY_NAME);
            }
        }
        #endregion

        public override ILocalizableString GetDataTypeError()
        {
            return GetDataTypeError(m_strValue);
        }
        private bool HasDataTypeError(string strValue)
        {
            // If an error exists, function GetDataTypeError returns it
            return (GetDataTypeError(strValue) != null);
        }
        /// <summary>
        /// Empty text is accepted. Otherwise the text must parse with NumberStyles.Float, which
        /// allows a sign, decimal point and exponent but not group separators, so "1,000.5" in an
        /// English culture fails with NotANumber. Text that parses is then checked for decimal
        /// places against Precision.
        /// </summary>
        private ILocalizableString GetDataTypeError(string strValue)
        {
            FrameworkString error = null;
            float temp = float.NaN;
            // The parameter's name is wrapped as a message argument so the error text can name the
            // field.
            ILocalizableString parameterName = new ClientString(((IParameter)m_businessParameter).Name);
            if (!string.IsNullOrEmpty(strValue))
            {
                if (!float.TryParse(strValue, System.Globalization.NumberStyles.Float, Thread.CurrentThread.CurrentUICulture, out temp))
                {
                    error = new FrameworkString("FW.ARCHIVE.Error.NotANumber");
                    error.AddParameter(parameterName);
                }
                else if (strValue.Contains(DecimalSeparator) == true)
                {
                    // With Precision 2 and "." as separator, "3.141" splits into "3" and "141", 3
                    // digits > 2, giving PrecisionExceeded; "3.14" passes.
                    string[] splittedValue = strValue.Split(DecimalSeparator);
                    if (splittedValue.Length == 2 && splittedValue[1].Length > m_businessParameter.Precision)
                    {
                        error = new FrameworkString("FW.ARCHIVE.Error.PrecisionExceeded");
                        error.AddParameter(parameterName);
                    }
                }
            }
            return error;

        }
        float ParseFloatValue(string strValue)
        {
            float temp = float.NaN;
            // TryParse sets the out value to 0 when it fails, overwriting the NaN start value.
            float.TryParse(strValue, System.Globalization.NumberStyles.Float, Thread.CurrentThread.CurrentUICulture, out temp);
            return temp;
        }
   
        char DecimalSeparator
        {
            get
            {
                // Only the first character of the culture's separator is used for splitting.
                string strDecimalSeparator = Thread.CurrentThread.CurrentUICulture.NumberFormat.NumberDecimalSeparator;
                char decimalSeparator = strDecimalSeparator[0];
                return decimalSeparator;
            }
        }
    }
}
