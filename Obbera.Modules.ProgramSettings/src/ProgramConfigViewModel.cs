/*
 * Base for the settings pages' view models: it holds a localizer built from the given resources,
 * the tab item that shows the page, and an info icon. Subclasses raise PropertyChanged for
 * bindings, ValuesChanged for any edit and ValuesChangedRestart when a change needs a restart. The
 * host calls Apply to store values and Deactivate when it is done with the page.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Obbera.Modules.Interfaces;

namespace Obbera.Modules.ProgramSettings
{
    public abstract class ProgramConfigViewModel : INotifyPropertyChanged, ILocalizeSupport, IProgramConfigViewModel
    {
        private LocalizerClass _localizer;
        private GalteDor.ObberaTabItem _obberaTabItem;
        private ImageSource _InfoImage;

        public ProgramConfigViewModel(ResourceManager rm)
        {
            _localizer = new LocalizerClass(rm);
            // The URI is a constant, so this check only guards the BitmapImage construction; if it
            // failed, InfoImage would stay null.
            if (Uri.IsWellFormedUriString("pack://application:,,,/Obbera.Modules.ProgramSettings;component/images/info32.png", UriKind.RelativeOrAbsolute))
            {
                InfoImage = new BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.ProgramSettings;component/images/info32.png", UriKind.RelativeOrAbsolute));
            }
        }

        public GalteDor.ObberaTabItem ObberaTabItem
        {
            get { return _obberaTabItem; }
            set { _obberaTabItem = value; }
        }

        public LocalizerClass localize
        {
            get { return _localizer; }
        }

        public virtual int SelectedIndex
        {
            // The setter does nothing here; subclasses may override it to react to the host's
            // selection.
            set { }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied first so that a subscriber removed between the null check and
            // the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected virtual void OnValuesChanged()
        {
            if (ValuesChanged != null)
            {
                ValuesChanged(this, EventArgs.Empty);
            }
        }

        protected virtual void OnValuesChangedRestart()
        {
            if (ValuesChangedRestart != null)
            {
                ValuesChangedRestart(this, EventArgs.Empty);
            }
        }

        public virtual bool Apply()
        {
            return true;
        }

        /// <summary>
        /// These are plain delegate properties, not events: assigning one replaces any handler
        /// already set, and raising checks for null first.
        /// </summary>
        public EventHandler ValuesChanged { get; set; }

        public EventHandler ValuesChangedRestart { get; set; }

        public virtual bool Deactivate()
        {
            return true;
        }

        public ImageSource InfoImage
        {
            get { return _InfoImage; }
            set { _InfoImage = value; OnPropertyChanged("InfoImage"); }
        }
    }
}
