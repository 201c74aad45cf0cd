/*
 * Abstract base for instrument configuration pages. Both constructors build a LocalizerClass from
 * a ResourceManager and load the info icon. Subclasses raise PropertyChanged through
 * OnPropertyChanged and ValuesChanged through OnValuesChanged, and InfoText, AdornerText and
 * InfoImage raise PropertyChanged on every set. The device, connection, selection and database
 * members do nothing unless a subclass overrides them, and Apply reports success by default.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Obbera.Modules.Instrument.Interfaces;
using ElnoRex.Interfaces;
using Obbera.Modules.Interfaces;
using System.Windows.Media;
using System.Windows;
using Obbera.DataAccess.Interfaces;
using GalteDor;
using System.ComponentModel.Composition;

namespace Obbera.Modules.Instrument.TabPagesConfiguration
{
    /// <summary>
    ///     Verwaltet (Basis-) Konfigurationsdaten für das Instrument.
    /// </summary>
    public abstract class ConfigurationViewModel : INotifyPropertyChanged, IConfigurationViewModel, ITabAssociated, ILocalizeSupport
    {
        /// <summary>
        /// new created for newly designed intfa!!!
        /// </summary>
        /// <param name="name"></param>
        /// <param name="obj"></param>
        public ConfigurationViewModel(string name, Object obj)
        {
            // The resources are looked up under the base name in the assembly that defines the
            // runtime type of obj, so they come from the subclass's assembly; a null obj throws
            // NullReferenceException here.
            _localizer = new LocalizerClass(new System.Resources.ResourceManager(name, obj.GetType().Assembly));
            // The pack URI is absolute, so the icon always loads from the Obbera.Modules
            // assembly, whichever assembly the subclass is in.
            InfoImage = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/Obbera.Modules;component/images/info32.png", UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// new created for newly designed interfaces!!!
        /// </summary>
        /// <param name="rm"></param>
        public ConfigurationViewModel(System.Resources.ResourceManager rm)
        {
            // The given ResourceManager is used as it is, so the caller chooses both the base name
            // and the assembly.
            _localizer = new LocalizerClass(rm);
            InfoImage = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/Obbera.Modules;component/images/info32.png", UriKind.RelativeOrAbsolute));
        }



        /// <summary>
        /// Assigned only in the constructors and exposed through localize.
        /// </summary>
        private LocalizerClass _localizer;
        private ObberaTabItem _obberaTabItem;

        #region ITabAssoziated Members

        public ObberaTabItem ObberaTabItem
        {
            get
            {
                return _obberaTabItem;
            }
            set
            {
                _obberaTabItem = value;
            }
        }

        #endregion

        #region ILocalizeSupport Members

        public LocalizerClass localize { get { return _localizer; } }

        #endregion

        #region INotifyPropertyChangedMembers
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a NullReferenceException.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }
        #endregion

        #region IConfigurationViewModel-Members
        /// <summary>
        /// Unless overridden, the getter returns null and the setter discards its value, so callers
        /// must allow for a page that has no device.
        /// </summary>
        public virtual IDevice Device { get { return null; } set { } }
        public virtual bool Connected { set { } }
        public virtual int SelectedIndex { set { } }
        public virtual IDatabase Database { set { } }
        /// <summary>
        /// event for dataClasses which inherit from NotifyPropertyChanged
        /// </summary>
        public virtual event EventHandler ValuesChanged;

        public virtual event EventHandler ValuesInvalid;

        /// <summary>
        /// method wich will be called  - the event "ValuesChanged" invoked
        /// </summary>
        protected virtual void OnValuesChanged()
        {
            // Does nothing when no handler is attached; otherwise every handler receives this page
            // and EventArgs.Empty.
            if (ValuesChanged != null)
            {
                ValuesChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// changes will be changed to instrument - standard returns true
        /// if changes fails then implement with return false
        /// </summary>
        /// <returns>done</returns>
        public virtual bool Apply() { return true; }
        #endregion

        /// <summary>
        /// Protected, so a subclass can assign these directly without raising PropertyChanged,
        /// whereas the properties always notify.
        /// </summary>
        protected string _infoText;
        protected string _adornerText;
        private ImageSource _infoImage;
        /// <summary>
        /// the Information Text 
        /// </summary>
        public virtual string InfoText
        {
            get { return _infoText; }
            set
            {
                _infoText = value;
                // This raises the notification even when the new text equals the old one.
                OnPropertyChanged("InfoText");
            }
        }
        /// <summary>
        /// the Adorner Text 
        /// </summary>
        public virtual string AdornerText
        {
            get { return _adornerText; }
            set
            {
                _adornerText = value;
                OnPropertyChanged("AdornerText");
            }
        }
        public ImageSource InfoImage
        {
            get { return _infoImage; }
            set
            {
                _infoImage = value;
                OnPropertyChanged("InfoImage");
            }
        }
    }
}
