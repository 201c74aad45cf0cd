/*
 * Password dialog model: it shows PasswordDlg with itself as data context and closes with a true
 * result only when the entered text equals the password from the injected IPassword. On a mismatch
 * the dialog stays open. Inspect leaves the grid field layouts untouched.
 */
namespace Obbera.Modules.Instrument
{
    using System.Collections.Generic;
    using System.Windows.Controls;
    using Infragistics.Windows.DataPresenter;
    using ElnoRex.Interfaces;
using GalteDor;

    class PasswordDlgViewModel : ObberaDialogBase, IInspectGridFields
    {
        IPassword _password;

        public PasswordDlgViewModel(IPassword password)
            : base(ResourceHandler.GetResourceManager())
        {
            _password = password;
            _view = new PasswordDlg();
            _view.DataContext = this;
        }

        public void Inspect(IList<FieldLayout> fieldLayouts)
        {
        }

        protected override void _ok(object parameter)
        {
            if (PasswordText == _password.Password)
            {
                DialogResult = true;
                _view.DialogResult = true;
            }
        }



        public string PasswordText
        {
            get { return _PasswordText; }
            set
            {
                _PasswordText = value;
                OnPropertyChanged("PasswordText");
            }
        }

        string _PasswordText;
    }
}
