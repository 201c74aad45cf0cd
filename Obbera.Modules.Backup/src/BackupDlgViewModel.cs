/*
 * Backs the backup dialog. It creates the BackupDlg view and binds it to itself. IsFullMode starts
 * true and raises change notification, so the view can set whether BackupChecker performs the full
 * backup after OK.
 */
using System;
using System.Resources;

namespace Obbera.Modules.Backup
{
    public class BackupDlgViewModel : ObberaDialogBase
    {
        public BackupDlgViewModel()
            : base(new ResourceManager("Obbera.Modules.Backup.Obbera.Modules.Backup", typeof(BackupDlg).Assembly))
        {
            _view = new BackupDlg();
            _IsFullMode = true;
            _view.DataContext = this;
        }

        protected override void _ok(Object parameter)
        {
            base._ok(parameter);
        }

        protected override bool _canCancel()
        {
            return base._canCancel();
        }


        bool _IsFullMode;
        /// <summary>
        /// Should full backup be performed?
        /// </summary>
        public bool IsFullMode
        {
            get { return _IsFullMode; }
            set { _IsFullMode = value; OnPropertyChanged("IsFullMode"); }
        }
    }
}
