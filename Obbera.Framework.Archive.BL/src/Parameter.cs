/*
 * Abstract base for node parameters that splits fixed metadata from stored state. Each subclass
 * supplies a description (order, name, read-only flag, visibility rules, choice group) and a data
 * object (active and visible flags), and every property reads through to one of them on each
 * access. The IsActive and IsVisible setters write to the data object and raise their event only
 * when the value actually changes. ValueChanged and PropertyChanged are raised only when a
 * subclass calls the protected helpers.
 */
using System;
using System.ComponentModel;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.BL.Description;
using Obbera.Framework.Archive.DA.Interfaces;

namespace Obbera.Framework.Archive.BL
{
    /// <summary>
    /// Implementiert ein Archivnode-Parameter für einen Archivknoten.
    /// </summary>
    public abstract class Parameter : IParameter
    {
        //---------------------------------------------------------------------
        #region Events
        //---------------------------------------------------------------------
        public event ParameterChangedHandler ValueChanged;
        /// <summary>
        /// These events pass only the parameter itself, so handlers read the new state from it.
        /// </summary>
        public event ParameterChangedHandler IsActiveChanged;
        public event ParameterChangedHandler IsVisibleChanged;

        /// <summary>
        /// Raised only through RaisePropertyChanged; the IsActive and IsVisible setters here do not
        /// raise it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
        //---------------------------------------------------------------------

        #region Implementierung der Schnittstelle IParameter
        //---------------------------------------------------------------------
        public int Order
        {
            get
            {
                // Order, name, read-only flag, trailing text and image come from the description,
                // so all parameters that share one description report the same values.
                return GetDescription().Order;
            }
        }
        //---------------------------------------------------------------------

        public string Name
        {
            get
            {
                return GetDescription().Name;
            }
        }
        //---------------------------------------------------------------------
        
        public bool IsReadOnly
        {
            get
            {
                return GetDescription().IsReadOnly;
            }
        }
        //---------------------------------------------------------------------
        
        public string TrailingText
        {
            get
            {
                return GetDescription().TrailingText;
            }
        }
        //---------------------------------------------------------------------
        
        public IImageDescription Image
        {
            get
            {
                return GetDescription().Image;
            }
        }
        //---------------------------------------------------------------------
       
        public bool IsActive
        {
            get
            {
                // Unlike the metadata above, active and visible state live in the data object and
                // can differ between parameters that share a description.
                return GetData().IsActive;
            }
            set
            {
                // Assigning the current value does nothing: there is no write and no
                // IsActiveChanged.
                if (GetData().IsActive != value)
                {
                    GetData().IsActive = value;
                    RaiseIsActiveChanged();
                }
            }
        }
        //---------------------------------------------------------------------
       
        public bool IsVisible
        {
            get
            {
                return GetData().IsVisible;
            }
            set
            {
                if (GetData().IsVisible != value)
                {
                    // The check runs before the write, so a rejected value throws
                    // ArgumentException, leaves the data unchanged and raises no event. Example:
                    // setting IsVisible = true on an invisible parameter whose description is
                    // StaticInvisible throws.
                    CheckVisibility(value);
                    GetData().IsVisible = value;
                    RaiseIsVisibleChanged();
                }
            }
        }
        //---------------------------------------------------------------------

        private void CheckVisibility(bool bValue)
        {
            // Only a change that goes against a static setting is refused; any other Visibility
            // value allows both directions.
            if (bValue && GetDescription().Visibility == VisibilityDescription.StaticInvisible)
                throw new ArgumentException(GetDescription().Name + " cannot be set to visible. It is defined as 'StaticInvisible'.");
            if (!bValue && GetDescription().Visibility == VisibilityDescription.StaticVisible)
                throw new ArgumentException(GetDescription().Name + " cannot be set to inisible. It is defined as 'StaticVisible'.");
        }
        //---------------------------------------------------------------------
       
        public bool IsInChoiceGroup
        {
            get
            {
                // A parameter belongs to a choice group exactly when its description has one.
                return GetDescription().ChoiceGroup != null;
            }
        }
        //---------------------------------------------------------------------

        public string ChoiceGroupId
        {
            get
            {
                // Dereferences ChoiceGroup, so for a parameter outside any group this throws
                // NullReferenceException; check IsInChoiceGroup first.
                return GetDescription().ChoiceGroup.Id;
            }
        }
        //---------------------------------------------------------------------

        public abstract ILocalizableString GetValidationError();

        #endregion
        //---------------------------------------------------------------------

        #region Operationen mit Zuordnung
        //---------------------------------------------------------------------
        #region Methoden
        //---------------------------------------------------------------------

        #region Operationen
        //---------------------------------------------------------------------
        abstract protected IParameterDescription GetDescription();
        //---------------------------------------------------------------------

        abstract protected IParameterData GetData();
        //---------------------------------------------------------------------

        protected void RaiseParameterChanged()
        {
            // The null test skips raising when nobody subscribed; subscribers run synchronously on
            // the caller's thread, in subscription order.
            if (ValueChanged != null)
            {
                ValueChanged(this);
            }
        }
        //---------------------------------------------------------------------

        private void RaiseIsVisibleChanged()
        {
            if (IsVisibleChanged != null)
            {
                IsVisibleChanged(this);
            }
        }
        //---------------------------------------------------------------------

        private void RaiseIsActiveChanged()
        {
            if (IsActiveChanged != null)
            {
                IsActiveChanged(this);
            }
        }
        //---------------------------------------------------------------------

        protected void RaisePropertyChanged(string strPropertyName)
        {
            if (PropertyChanged != null)
            {
                // The property name is passed through unchecked, so callers must use the exact
                // name a binding listens for.
                PropertyChanged(this, new PropertyChangedEventArgs(strPropertyName));
            }
        }
        #endregion
        //---------------------------------------------------------------------
        #endregion
        //---------------------------------------------------------------------
        #endregion
        //---------------------------------------------------------------------
    }
}
