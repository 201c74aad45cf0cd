/*
 * Gives view models one PropertyChanged event. Subclasses raise it either by name or by a lambda
 * that names the property, which lets the compiler check the name.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Obbera.Base
{
    /// <summary>
    /// Base of view models that announce property changes by a property expression.
    /// </summary>
    public abstract class PropertyChangedNotifierObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The lambda body must be a plain member access such as () =&gt; Total; any other
        /// expression makes the cast throw InvalidCastException.
        /// </summary>
        protected void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            // The handler is copied first so that an unsubscribe on another thread between the
            // null test and the call cannot leave it null.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(((MemberExpression)property.Body).Member.Name));
        }

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
