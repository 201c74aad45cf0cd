/*
 * Creates the dialog, makes itself the dialog's data context and shows it at once, then raises
 * property-change notifications for bindings. The nested indexer class turns a key into text by
 * passing the shared ResourceManager to Localize.GetText.
 */
using System.Windows;
using System.ComponentModel;
using System.Resources;
using Obbera.Base;

namespace Obbera.Modules.License
{
    public class LicenseDlgViewModel : INotifyPropertyChanged
    {
        LicenseDlg _licenseDlg;
        ResourceManager _rm;
        _localizerClass _localizer;

        public LicenseDlgViewModel(ResourceManager rm)
        {
            _licenseDlg = new LicenseDlg();
            _localizer = new _localizerClass(rm);
            this._rm = rm;
            // Set before Show so bindings resolve against this object when the window first
            // renders.
            _licenseDlg.DataContext = this;
            _licenseDlg.ShowInTaskbar = false;
            _licenseDlg.Show();
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the handler to a local keeps a subscriber removed on another thread from
            // nulling it between the check and the call.
            var h = this.PropertyChanged;
            if (h != null)
                h(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion


        public class _localizerClass
        {
            ResourceManager _rm;
            public _localizerClass(ResourceManager rm)
            {
                this._rm = rm;
            }

            public ResourceManager ResourceManager
            {
                get { return _rm; }
            }

            public string this[string textToLocalize]
            {
                get { return Obbera.Base.Localize.GetText(_rm, textToLocalize); }
            }
        }
    }
}
