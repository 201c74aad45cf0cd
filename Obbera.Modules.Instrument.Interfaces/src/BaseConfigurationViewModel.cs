/*
 * Base for configuration view models. Both constructors wrap a resource manager in a localizer and
 * set the same info image. The class supplies do-nothing or default members that subclasses
 * override as needed. The text and image properties raise change notifications through the base
 * notifier so bindings refresh, while ValuesChanged and ValuesInvalid fire only when a subclass
 * calls the protected On methods. Apply reports success without doing anything unless overridden.
 */
#region

using System;
using System.Linq.Expressions;
using System.Resources;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Obbera.Base;
using Obbera.DataAccess.Interfaces;
using ElnoRex.Interfaces;
using Obbera.Modules.Interfaces;
using GalteDor;

#endregion

namespace Obbera.Modules.Instrument.Interfaces
{
    public abstract class BaseConfigurationViewModel : PropertyChangedNotifierObject, IConfigurationViewModel, ILocalizeSupport
    {
        protected string _adornerText;
        protected string _infoText;
        private ObberaTabItem _obberaTabItem;
        private ImageSource _infoImage;

        /// <summary>
        /// </summary>
        /// <param name="name">Souceanzname</param>
        /// <param name="obj">Der Typ auf den es angewendet werden soll, damit die .NET Engine klärt, welche Assemblie die richtige ist!</param>
        protected BaseConfigurationViewModel(string name, object obj)
        {
            // The resource manager uses the given base name and the assembly of obj's runtime
            // type, so obj must not be null or GetType throws a NullReferenceException.
            localize = new LocalizerClass(new ResourceManager(name, obj.GetType().Assembly));
            // Assigning through the property rather than the field raises a change notification
            // for InfoImage during construction.
            InfoImage =
                new BitmapImage(new Uri("pack://application:,,,/Obbera.Modules;component/images/info32.png",
                                        UriKind.RelativeOrAbsolute));
        }

        protected BaseConfigurationViewModel(ResourceManager rm)
        {
            localize = new LocalizerClass(rm);
            InfoImage =
                new BitmapImage(new Uri("pack://application:,,,/Obbera.Modules;component/images/info32.png",
                                        UriKind.RelativeOrAbsolute));
        }

        #region IConfigurationViewModel Members

        public ObberaTabItem ObberaTabItem
        {
            get { return _obberaTabItem; }
            set { _obberaTabItem = value; }
        }

        /// <summary>
        /// This property is write-only and the base discards every value, so a subclass must
        /// override it to react to assignments.
        /// </summary>
        public virtual int SelectedIndex
        {
            set
            {
            }
        }

        public LocalizerClass localize { get; private set; }

        /// <summary>
        /// The getter always returns null and the setter discards the value unless a subclass
        /// overrides them.
        /// </summary>
        public virtual IDevice Device
        {
            get { return null; }
            set
            {
            }
        }

        public virtual bool Connected
        {
            set
            {
            }
        }

        public virtual string InfoText
        {
            get { return _infoText; }
            set
            {
                _infoText = value;
                // Passing the property as a lambda names it for the notification without a string
                // literal.
                OnPropertyChanged(() => InfoText);
            }
        }

        public ImageSource InfoImage
        {
            get { return _infoImage; }
            set
            {
                _infoImage = value;
                OnPropertyChanged(() => InfoImage);
            }
        }

        public virtual string AdornerText
        {
            get { return _adornerText; }
            set
            {
                _adornerText = value;
                OnPropertyChanged(() => AdornerText);
            }
        }

        public virtual IDatabase Database
        {
            set
            {
            }
        }

        public virtual event EventHandler ValuesChanged;

        public virtual event EventHandler ValuesInvalid;

        protected virtual void OnValuesInvalid()
        {
            // Copying the delegate before the null check means a handler removed on another thread
            // between check and call cannot cause a NullReferenceException.
            EventHandler handler = ValuesInvalid;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected virtual void OnValuesChanged()
        {
            EventHandler handler = ValuesChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// This returns true by default; per the interface contract, overrides return false or may
        /// throw when applying changes fails.
        /// </summary>
        public virtual bool Apply()
        {
            return true;
        }

        #endregion
    }
}
