/*
 * Presents a whole-number business parameter as editable text. Text is kept exactly as typed and
 * checked before anything is written: empty text counts as a missing value, and text that does not
 * parse as an int counts as not a whole number. Only text that passes is parsed and stored in the
 * business UserValue. Business changes reformat the text with the UI culture and raise Value and
 * IsTreeValid notifications.
 */
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.VM.Interfaces;
using System.Threading;
using Obbera.Framework.Archive.BL;

namespace Obbera.Framework.Archive.VM
{
    public class IntParameterVm : ParameterVm, IIntParameterVm
    {
        #region attributes
        private IIntParameter m_businessParameter;
        /// <summary>
        /// Raw text as last typed or formatted; it can differ from the business value while it is
        /// invalid.
        /// </summary>
        private string m_strValue;
        #endregion attributes

        #region construction
        public IntParameterVm(IIntParameter businessParameter, ILocalizationDispatcher localizationDispatcher,
            IResourceResolver resourcesResolver
            )
            :base(businessParameter, localizationDispatcher, resourcesResolver)
        {
            m_businessParameter = businessParameter;
            // Empty unless the business parameter already holds a value.
            m_strValue = "";
            if (businessParameter.UserValue != null)
            {
                m_strValue = businessParameter.UserValue.Value.ToString(Thread.CurrentThread.CurrentUICulture);
            }
            m_businessParameter.ValueChanged += new ParameterChangedHandler(BusinessParameter_Changed);
        }

        void BusinessParameter_Changed(IParameter parameter)
        {
            m_strValue = "";
            if (m_businessParameter.UserValue != null)
            {
                m_strValue = m_businessParameter.UserValue.Value.ToString(Thread.CurrentThread.CurrentUICulture);
            }
            RaisePropertyChanged(VALUE_PROPERTY_NAME);
            RaisePropertyChanged(IS_TREE_VALID_PROPERTY_NAME);
        }
        #endregion construction

        #region properties
        public string Value
        {
            get
            {
                return m_strValue;
            }
            set
            {
                // Invalid or empty text is kept for display, and the business value keeps its last
                // valid content.
                m_strValue = value;
                if (HasDataTypeError(value) == false)
                {
                    m_businessParameter.UserValue = ParseIntValue(value);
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
        /// Unlike the decimal parameter, empty text is an error here. int.TryParse without a format
        /// provider allows surrounding whitespace and a sign but not group separators or decimals,
        /// so "1,000", "2.5" and "2147483648" (overflow) all give NoWholeNumber.
        /// </summary>
        private ILocalizableString GetDataTypeError(string strValue)
        {
            FrameworkString error = null;
            int temp = int.MinValue;
            // The parameter's name is wrapped as a message argument so the error text can name the
            // field.
            ILocalizableString parameterName = new ClientString(((IParameter)m_businessParameter).Name);
            // Missing
            if (string.IsNullOrEmpty(strValue))
            {
                error = new FrameworkString("FW.ARCHIVE.Error.ParameterMissing");
                error.AddParameter(parameterName);
            }
            else if (int.TryParse(strValue, out temp) == false)
            {
                error = new FrameworkString("FW.ARCHIVE.Error.NoWholeNumber");
                error.AddParameter(parameterName);
            }
            return error;

        }
        private int? ParseIntValue(string strValue)
        {
            // Empty text maps to no value rather than to a number.
            if (string.IsNullOrEmpty(strValue))
            {
                return null;
            }
            int temp = int.MinValue;
            int.TryParse(strValue, out temp);
            return temp;
        }
 
 
    }
}
