/*
 * Reports validation state to WPF through IDataErrorInfo, giving one message that applies to every
 * property name. RawErrorMessage first asks the subclass for a data-type error on the raw input,
 * and only when there is none does it ask the business parameter for its own validation error.
 * LocalizedErrorMessage turns that error into text through the localization dispatcher.
 * IsTreeValid is true exactly when that text is null or empty.
 */
using System.ComponentModel;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.VM.Interfaces;
using Obbera.Framework.Archive.BL;

namespace Obbera.Framework.Archive.VM
{
    public abstract partial class ParameterVm : IDataErrorInfo
    {
        public bool IsTreeValid 
        { 
            get 
            { 
                // The indexer ignores the name, so this is just "no error text at all".
                return string.IsNullOrEmpty(this[VALUE_PROPERTY_NAME]); 
            } 
        }

        public string this[string propertyName]
        {
            // Every bound property gets the same message, whatever name WPF asks for.
            get 
            {
                return LocalizedErrorMessage; 
            }
        }

        public string LocalizedErrorMessage
        {
            get
            {
                string strLocalizedErrorMessage = null;
                ILocalizableString rawErrorMessage = RawErrorMessage;
                if (rawErrorMessage != null)
                {
                    strLocalizedErrorMessage = rawErrorMessage.GetLocalizedText(m_localizationDispatcher);
                }
                return strLocalizedErrorMessage;
            }
        }

        public ILocalizableString RawErrorMessage
        {
            get
            {
                // Input that cannot be parsed is reported first, so the business rules never see
                // it: an unparsable "abc" yields a format error even if the business value is also
                // invalid.
                ILocalizableString rawErrorMessage = GetDataTypeError();
                if (rawErrorMessage == null)
                {
                    rawErrorMessage = GetValidationError(m_businessParameter);
                }
                return rawErrorMessage;
            }
        }

        protected ILocalizableString GetValidationError(IParameter businessParameter)
        {
            ILocalizableString validationError = businessParameter.GetValidationError();
            return validationError;
        }

        public string Error
        {
            // Always null; object-level errors are not used, only the per-property indexer.
            get { return null; }
        }

        public abstract ILocalizableString GetDataTypeError();
        
    }
}
