/*
 * Presents a date/time business parameter as a bindable DateTime together with the display mode
 * the view should use. Changes to the business value are passed on as Value and IsTreeValid
 * notifications. Writes go straight through, since a DateTime cannot hold unparsable text.
 * Validity therefore depends only on the business parameter's own validation.
 */
using System;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.VM.Interfaces;

namespace Obbera.Framework.Archive.VM
{
    public class DateTimeParameterVm : ParameterVm, IDateTimeParameterVm
    {
        #region assignments
        private IDateTimeParameter m_businessParameter;
        #endregion assignments

        #region construction
        public DateTimeParameterVm(IDateTimeParameter businessParameter, ILocalizationDispatcher localizationDispatcher,
            IResourceResolver resourcesResolver
            )
            :base(businessParameter, localizationDispatcher, resourcesResolver)
        {
            m_businessParameter = businessParameter;
            businessParameter.ValueChanged += new ParameterChangedHandler(BusinessParameter_Changed);
        }

        void BusinessParameter_Changed(IParameter parameter)
        {
            RaisePropertyChanged(VALUE_PROPERTY_NAME);
            RaisePropertyChanged(IS_TREE_VALID_PROPERTY_NAME);
        }
        #endregion construction

        #region properties
        public DateTime Value
        {
            get
            {
                return m_businessParameter.Value;
            }
            set
            {
                m_businessParameter.Value = value;
                // Only validity is raised here; the Value notification comes back through
                // ValueChanged if the business parameter raises it.
                RaisePropertyChanged(IS_TREE_VALID_PROPERTY_NAME);
            }
        }

        /// <summary>
        /// Read-only pass-through; no notification is raised for it, so a later change in the
        /// business parameter is not pushed to bindings.
        /// </summary>
        public DateTimeDisplayMode DisplayMode
        {
            get
            {
                return m_businessParameter.DisplayMode;
            }
        }
        #endregion properties

        public override  ILocalizableString GetDataTypeError()
        {
            return null;
        }
    }
}
