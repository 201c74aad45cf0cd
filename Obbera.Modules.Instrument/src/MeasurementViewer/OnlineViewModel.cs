/*
 * Base for online measurement view models. It provides a localizer built from a resource manager
 * and a store of property values kept by name that raises change notification. It also offers tab,
 * dirty and save members that derived classes can override, and here they do nothing.
 */
namespace Obbera.Modules.Instrument.MeasurementViewer
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.Resources;

    using Obbera.Base;
    using Obbera.Modules.Interfaces;
    using GalteDor;

    public abstract class OnlineViewModel : PropertyChangedNotifierObject, ITabAssociated, ILocalizeSupport
    {
        private readonly LocalizerClass _localizer;
        private ProgramType _programType;
        private string _infoText;
        private string _adornerText;

        protected OnlineViewModel(ResourceManager rm)
        {
            _localizer = new LocalizerClass(rm);
        }

        /// <summary>
        /// The setter ignores the value here; only overrides act on it.
        /// </summary>
        public virtual int SelectedIndex { set { } }

        /// <summary>
        /// Property values kept by name for the view models that read and write through Get and Set.
        /// </summary>
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        /// <summary>
        /// The key is the member name taken from a lambda such as () =&gt; Foo. A lambda body that
        /// is not a member access throws InvalidCastException. With no stored value, defaultValue
        /// is returned; a stored value of another type fails the cast to T.
        /// </summary>
        protected T Get<T>(Expression<Func<T>> property, T defaultValue = default(T))
        {
            object value;
            return _values.TryGetValue(((MemberExpression)property.Body).Member.Name, out value) ? (T)value : defaultValue;
        }

        protected void Set<T>(Expression<Func<T>> property, T value)
        {
            // The value is stored and notification raised on every call, even when the value has
            // not changed.
            _values[((MemberExpression)property.Body).Member.Name] = value;
            OnPropertyChanged(property);
        }

        /// <summary>
        /// The base reports never dirty and discards writes.
        /// </summary>
        public virtual bool IsDirty
        {
            get { return false; }
            set { }
        }

        public ObberaTabItem ObberaTabItem { get; set; }

        public LocalizerClass localize
        {
            get { return _localizer; }
        }

        public virtual void SaveData()
        {
        }

        public ProgramType ProgramType
        {
            get
            {
                return _programType;
            }

            // Unlike InfoText and AdornerText, this setter raises no change notification.
            set
            {
                _programType = value;
            }
        }

        public virtual string InfoText
        {
            get
            {
                return _infoText;
            }

            set
            {
                _infoText = value;
                OnPropertyChanged(() => InfoText);
            }
        }

        public virtual string AdornerText
        {
            get
            {
                return _adornerText;
            }

            set
            {
                _adornerText = value;
                OnPropertyChanged(() => AdornerText);
            }
        }
    }
}
