/*
 * Wraps a business-layer parameter for display, reading its name, trailing text, image, order,
 * activity, visibility, choice-group membership and read-only state through localization and
 * resource lookups. The constructor subscribes to the parameter's IsActiveChanged and
 * IsVisibleChanged events and turns them into PropertyChanged notifications for the derived
 * properties that depend on them, so bindings refresh without polling. Typed subclasses supply the
 * Value property and a data-type check. The validation half of this partial class supplies error
 * reporting. CompareTo orders view-models by the business Order value.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Windows.Media;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.VM.Interfaces;

namespace Obbera.Framework.Archive.VM
{
    public abstract partial class ParameterVm : IParameterVm
    {
        #region consts

        public const string IS_TREE_VALID_PROPERTY_NAME = "IsTreeValid";
        /// <summary>
        /// Also used as the indexer key when IsTreeValid asks for the Value error.
        /// </summary>
        protected const string VALUE_PROPERTY_NAME = "Value";
        private const string IS_ENABLED_PROPERTY_NAME = "IsEnabled";
        private const string IS_VISIBLE_PROPERTY_NAME = "IsVisible";       
        private const string IS_CHOICE_BUTTON_VISIBLE_PROPERTY_NAME = "IsChoiceButtonVisible";
        #endregion consts

        #region fields
        protected ILocalizationDispatcher m_localizationDispatcher;
        protected IResourceResolver m_resourceResolver;
        private IParameter m_businessParameter;
        #endregion fields

        #region events/delegates

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region ctor
        /// <summary>
        /// Subscribing to the business events gives the business parameter a reference to this
        /// view-model for as long as it keeps the handlers.
        /// </summary>
        public ParameterVm(IParameter businessParameter, ILocalizationDispatcher localizationDispatcher, IResourceResolver resourcesResolver)
        {
            m_businessParameter = businessParameter;
            m_localizationDispatcher = localizationDispatcher;
            m_resourceResolver = resourcesResolver;
            
            m_businessParameter.IsActiveChanged += new ParameterChangedHandler(BusinessParameter_IsActiveChanged);
            m_businessParameter.IsVisibleChanged += new ParameterChangedHandler(BusinessParameter_IsVisibleChanged);
        }

        /// <summary>
        /// IsEnabled is computed from IsActive, so a change in activity is announced as a change in
        /// IsEnabled.
        /// </summary>
        void BusinessParameter_IsActiveChanged(IParameter parameter)
        {
            RaisePropertyChanged(IS_ENABLED_PROPERTY_NAME);
        }

        /// <summary>
        /// IsChoiceButtonVisible is computed from IsVisible, so both names must be raised or the
        /// choice button would keep its old visibility.
        /// </summary>
        void BusinessParameter_IsVisibleChanged(IParameter parameter)
        {
            RaisePropertyChanged(IS_VISIBLE_PROPERTY_NAME);
            RaisePropertyChanged(IS_CHOICE_BUTTON_VISIBLE_PROPERTY_NAME);
        }
        #endregion ctor

        #region properties
        public string Name
        {
            get
            {
                // The business Name is a localization key and is never shown directly.
                return m_localizationDispatcher.GetString(m_businessParameter.Name);
            }

        }

        public string TrailingText
        {
            get
            {
                string strTrailingText = null;
                // A null or empty key skips the lookup and yields null, so no trailing text is
                // shown.
                if (string.IsNullOrEmpty(m_businessParameter.TrailingText) == false)
                {
                    strTrailingText = m_localizationDispatcher.GetString(m_businessParameter.TrailingText);
                }
                return strTrailingText;
            }
        }

        /// <summary>
        /// Images from this assembly come from the resource resolver as drawings, and all others
        /// from the localization dispatcher; no image description gives null.
        /// </summary>
        public ImageSource Image
        {
            get
            {
                ImageSource imageSource = null;
                IImageDescription businessImage = m_businessParameter.Image;
                if (businessImage != null)
                {
                    if (businessImage.ResourceType == ResourceType.Drawing)
                    {
                        imageSource = m_resourceResolver.GetDrawingImage(businessImage.Id);
                    }
                    else
                    {
                        imageSource = m_localizationDispatcher.GetImage(businessImage.Id);
                    }
                }
                return imageSource;
            }
        }

        public int Order
        {
            get
            {
                return m_businessParameter.Order;
            }
        }

        public bool IsActive
        {
            get
            {
                return m_businessParameter.IsActive;
            }
            // The resulting IsEnabled notification arrives only through the business
            // IsActiveChanged event, not from this setter.
            set
            {
                m_businessParameter.IsActive = value;
            }
        }

        public bool IsVisible
        {
            get
            {
                return m_businessParameter.IsVisible;
            }
        }

        public bool IsEnabled
        {
            get
            {
                // A parameter outside a choice group is always enabled; inside one, only the
                // active member is, e.g. two options in a group with only the first active leaves
                // the second disabled.
                return (m_businessParameter.IsInChoiceGroup == false) || IsActive;
            }
        }

        public bool IsChoiceButtonVisible
        {
            get
            {
                return IsVisible && m_businessParameter.IsInChoiceGroup;
            }
        }

        public string ChoiceGroupId
        {
            get
            {
                // Outside a choice group this returns null even if the business parameter holds an
                // id.
                string strChoiceGroupID = null;
                if (m_businessParameter.IsInChoiceGroup)
                {
                    strChoiceGroupID = m_businessParameter.ChoiceGroupId;
                }
                return strChoiceGroupID;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return m_businessParameter.IsReadOnly;
            }
        }

        #endregion

        #region methods

        protected void RaisePropertyChanged(string strPropertyName)
        {
            // Does nothing when no handler is attached.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(strPropertyName));
        }

        #endregion

        #region IComparable members

        public int CompareTo(IParameterVm other)
        {
            // Sorts ascending by Order: with Order 3 and 5 the result is -2, so the first sorts
            // before the second.
            return Order - other.Order;
        }

        #endregion
    }
}
