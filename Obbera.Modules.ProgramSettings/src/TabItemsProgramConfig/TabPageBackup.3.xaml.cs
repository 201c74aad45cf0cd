#region Using directives.
using System.Collections.ObjectModel;
using System.IO;
using System.Resources;
using System.Windows.Input;
using Obbera.Base;
using Obbera.DataAccess.Interfaces;
using Obbera.DB;
#endregion 

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    /// <summary>
    ///    View model for the TabPageBackup tab.
    /// </summary>
    internal class TabPageBackupViewModel : ProgramConfigViewModel
    {
        #region Private member.

        /// <summary>
        ///    The underlying database instance.
        /// </summary>
        private readonly IDatabase _database;

        /// <summary>
        ///    The path to the backup directory.
        /// </summary>
        private string _strBackupDir;

        /// <summary>
        ///    The resource manager.
        /// </summary>
        private readonly ResourceManager _rm;

        /// <summary>
        ///    The DoBackup command.
        /// </summary>
        private ICommand _DoBackupCmd;

        /// <summary>
        ///    A flag that indicates whether the text box of the file path is enabled or not.
        /// </summary>
        private bool _textBoxBackupDirEnable;

        /// <summary>
        ///    The value of the text box.
        /// </summary>
        private string _textBackupDir;

        /// <summary>
        ///    The list of all periods.
        /// </summary>
        private ObservableCollection<string> _FullBackup = new ObservableCollection<string>();

        /// <summary>
        ///    The currently selected period.
        /// </summary>
        private string _FullBackupId = "0";

        /// <summary>
        ///    A flag that indicates the save online database values is enabled or not.
        /// </summary>
        private bool _SaveOnline;
        #endregion 

        /// <summary>
        ///    Creates a new instance of the <see cref="TabPageBackupViewModel" /> class.
        /// </summary>
        /// <param name="database">The underlying database instance.</param>
        public TabPageBackupViewModel(IDatabase database)
            : base(ResourceHandler.GetResourceManager())
        {
            this._rm = localize.ResourceManager;
            this._database = database;
            Config config = new Config(this._database);
            OSInfo osInfo = new OSInfo();

            this._strBackupDir = config.BackupDirectory;

            // Vista, Win7 or higher
            if (int.Parse(osInfo.MajorVersion) >= 6)
            {
                this.TextBoxBackupDirEnable = false;
                this.TextBackupDir = LocalizedFilename.Get(this._strBackupDir);
            }
            else
            {
                // on XP and below:
                this.TextBoxBackupDirEnable = true;
                this.TextBackupDir = this._strBackupDir;
            }

            this.FullBackup.Add(Localize.GetText(this._rm, "Period.Never.Text"));
            this.FullBackup.Add(Localize.GetText(this._rm, "Period.Daily.Text"));
            this.FullBackup.Add(Localize.GetText(this._rm, "Period.Weekly.Text"));
            this.FullBackup.Add(Localize.GetText(this._rm, "Period.Monthly.Text"));
            this.FullBackupId = config.getValueMachine("FullBackupPeriod", "0");

            this.CreateCommandProperties();

            this.SaveOnline = config.BackupOnlineValues;

            this.ObberaTabItem = new TabPageBackup();
            this.ObberaTabItem.DataContext = this;
        }

        #region Implement public event handlers.
        /// <summary>
        ///    Occurs when the select directory button is clicked.
        /// </summary>
        public void OnBrowseClicked()
        {
            System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            folderBrowserDialog.Description = this.localize["SelectBackupFolder"];

            if (this._textBoxBackupDirEnable)
            {
                folderBrowserDialog.SelectedPath = this.TextBackupDir;
            }
            else
            {
                folderBrowserDialog.SelectedPath = this._strBackupDir;
            }

            if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this._strBackupDir = folderBrowserDialog.SelectedPath;
                this.TextBackupDir = LocalizedFilename.Get(this._strBackupDir);
                this.OnValuesChanged();
            }
        }
        #endregion

        #region Implement public properties.
        /// <summary>
        ///    Gets or sets the DoBackup command.
        /// </summary>
        public ICommand DoBackupCmd
        {
            get
            {
                return this._DoBackupCmd;
            }

            set
            {
                this._DoBackupCmd = value;
                this.OnPropertyChanged("DoBackupCmd");
            }
        }

        /// <summary>
        ///    Gets or sets a value indicating whether the text box is enabled or not.
        /// </summary>
        public bool TextBoxBackupDirEnable
        {
            get
            {
                return this._textBoxBackupDirEnable;
            }

            set
            {
                this._textBoxBackupDirEnable = value;
                this.OnPropertyChanged("TextBoxBackupDirEnable");
            }
        }

        /// <summary>
        ///    Gets or sets the value of the text box.
        /// </summary>
        public string TextBackupDir
        {
            get
            {
                return this._textBackupDir;
            }

            set
            {
                this._textBackupDir = value;
                this.OnPropertyChanged("TextBackupDir");
            }
        }

        /// <summary>
        ///    Gets or sets the list of all periods.
        /// </summary>
        public ObservableCollection<string> FullBackup
        {
            get
            {
                return this._FullBackup;
            }

            set
            {
                this._FullBackup = value;
                this.OnPropertyChanged("FullBackup");
            }
        }

        /// <summary>
        ///    Gets or sets the currently selected period.
        /// </summary>
        public string FullBackupId
        {
            get
            {
                return this._FullBackupId;
            }

            set
            {
                this._FullBackupId = value;
                this.OnPropertyChanged("FullBackupId");
            }
        }

        /// <summary>
        ///    Gets or sets a value indicating whether the save online database values is enabled or not.
        /// </summary>
        public bool SaveOnline
        {
            get
            {
                return this._SaveOnline;
            }

            set
            {
                this._SaveOnline = value;
                this.OnPropertyChanged("SaveOnline");
            }
        }
        #endregion 

        #region Implement public methods.

        /// <summary>
        ///    Occurs when the selection changes.
        /// </summary>
        public void OnSelectionChanged()
        {
            this.OnValuesChanged();
        }

        /// <summary>
        ///    Occurs when the apply button is clicked.
        /// </summary>
        /// <returns>True if the settings are successfully changed, false otherwise.</returns>
        public override bool Apply()
        {
            Config config = new Config(this._database);
            if (this.TextBoxBackupDirEnable)
            {
                if (!Directory.Exists(this.TextBackupDir))
                {
                    try
                    {
                        Directory.CreateDirectory(this.TextBackupDir);
                    }
                    catch
                    {
                        ErrorBox.ShowError(this._rm, 19001);
                        return false;
                    }
                }

                config.BackupDirectory = this.TextBackupDir;
            }
            else
            {
                config.BackupDirectory = this._strBackupDir;
            }

            config.setValueMachine("FullBackupPeriod", this.FullBackupId);
            config.BackupOnlineValues = this.SaveOnline;
            return true;
        }
        #endregion 

        /// <summary>
        ///    Creates the command properties.
        /// </summary>
        private void CreateCommandProperties()
        {
            this._DoBackupCmd = new RelayCommand(this.DoBackup);
        }

        /// <summary>
        ///    Starts a backup.
        /// </summary>
        /// <param name="parameter">The current execution parameter.</param>
        private void DoBackup(object parameter)
        {
            bool backupStatus = false;
            using (new OverrideCursor(Cursors.Wait))
            {
                Config config = new Config(this._database);
                config.BackupDirectory = this._strBackupDir;
                backupStatus = this._database.FullBackup();
            }

            if (backupStatus)
            {
                ErrorBox.ShowInformation(this._rm, 3010);
            }
            else
            {
                ErrorBox.ShowError(this._rm, 3020);
            }
        }
    }
}
