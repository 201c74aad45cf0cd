/*
 * Abstract base for view models. It offers a LocalizerClass built from the given ResourceManager
 * under the lowercase property localize, raises PropertyChanged on behalf of derived classes, and
 * routes Dispose to the overridable OnDispose.
 */
using System;
using System.ComponentModel;
using System.Resources;
using Obbera.Modules.Interfaces;

namespace Obbera.Modules
{
    /// <summary>
    /// Base of view models with localized texts (localize[key]) and change notification.
    /// </summary>
    public abstract class LocalizingViewModel : ILocalizeSupport, INotifyPropertyChanged, IDisposable
    {
        private readonly LocalizerClass _localizer;

        protected LocalizingViewModel(ResourceManager rm)
        {
            _localizer = new LocalizerClass(rm);
        }

        public LocalizerClass localize
        {
            get { return _localizer; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call can't leave it null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public void Dispose()
        {
            OnDispose();
        }

        protected virtual void OnDispose()
        {
        }
    }
}
