/*
 * Presents a yes/no business parameter as a bindable bool. Business ValueChanged events become
 * Value and IsTreeValid notifications. Writes go straight to the business parameter. A bool can
 * never fail a type check, so only business validation can mark it invalid.
 */
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.VM.Interfaces;

namespace Obbera.Framework.Archive.VM
{
    public class BoolParameterVm : ParameterVm, IBoolParameterVm
    {
        #region attributes
        /// <summary>
        /// Same object as the base class's parameter, held under its typed interface to reach
        /// Value.
        /// </summary>
        private IBoolParameter m_businessParameter;
        #endregion attributes

        #region construction
        public BoolParameterVm(IBoolParameter businessParameter, ILocalizationDispatcher localizationDispatcher, IResourceResolver resourcesResolver)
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
        public bool Value
        {
            get
            {
                return m_businessParameter.Value;
            }
            set
            {
                m_businessParameter.Value = value;
                // Only validity is raised here; a Value notification comes back through the
                // ValueChanged handler if the business parameter raises that event.
                RaisePropertyChanged(IS_TREE_VALID_PROPERTY_NAME);
            }
        }
        #endregion

        public override ILocalizableString GetDataTypeError()
        {
            return null;
        }
    }
}
