/*
 * Drives a page for recording a refrigerant stock change. The host calls ActivateWPF to show the
 * page and reset its inputs for a database, and bound properties collect the date, refrigerant,
 * recipient, short name, amount and change type. SaveCmd validates these, stores the chosen
 * refrigerant as the default and inserts the change. The text, date and refrigerant setters set
 * AnyChanges, which enables SaveCmd and makes Deactivate ask whether to save before leaving. The
 * refrigerant list loads lazily through a manager cached per database and reloads whenever it is
 * reset to null, for example after a zip import through UpdateCmd; LocationCmd takes the recipient
 * from a picked archive node.
 */
using System;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using Obbera.Base;
using Obbera.Base.StructureDescription;
using Obbera.BusinessObjects.Refrigerants;
using Obbera.DataAccess.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.VM.Interfaces;

using Obbera.Modules.Interfaces;

namespace Obbera.Modules.Refrigerants
{
    using System.Globalization;
    using NodeType = Obbera.Base.StructureDescription.NodeType;

    public partial class RefrigerantConsumptionViewModel : ObberaPage 
    {  
        #region Fields
        /// <summary>
        /// Passed to the selection dialog and used to turn the chosen node into a recipient name
        /// and node guid.
        /// </summary>
        private readonly IArchiveExplorer _archiveExplorer;
        /// <summary>
        /// Database of the current activation; ActivateWPF compares it by reference to decide
        /// whether the cached refrigerant manager must be rebuilt.
        /// </summary>
        private IDatabase _database;

        /// <summary>
        /// Change type index read by the four IsTypeOfStockChange flags (1 to 4); it stays 0, with
        /// no flag true, until ActivateWPF selects unloading.
        /// </summary>
        private int _typeOfStockChangeDbIndex;

        private string _unitString; 
        /// <summary>
        /// Guid of the archive node picked through LocationCmd, or empty after ActivateWPF; it is
        /// set without change notification.
        /// </summary>
        private string _selectedNodeGuid;
        private DateTime _dateOfStockChange;

        private IAllKnownRefrigerants _refrigerants;
        /// <summary>
        /// Cached refrigerant names; a null or empty array makes the getter try to load them again.
        /// </summary>
        private string[] _stringsOfAllKnownRefrigerants;
        private string _selectedRefrigerantItem;
        private string _recipient;
        private string _shortName;
        private string _amount;

        private bool _anyChanges;

        private ICommand _updateCmd;
        private ICommand _locationCmd;
        private ICommand _saveCmd;
        #endregion

        #region Constructors

        /// <summary>
        /// Creates the page before the commands and then binds the page to this view model. The
        /// Date, Recipient, ShortName and Amount assignments below set AnyChanges, which stays true
        /// until ActivateWPF clears it.
        /// </summary>
        public RefrigerantConsumptionViewModel(IArchiveExplorer archiveExplorer)
            : base(new ResourceManager("Obbera.Modules.Refrigerants.Obbera.Modules.Refrigerants", typeof(RefrigerantConsumptionViewModel).Assembly))
        {
            _archiveExplorer = archiveExplorer;
            UnitString = string.Empty;
            Page = new RefrigerantConsumption();
            CreateCommands();
            Page.DataContext = this;

            DateOfStockChange = DateTime.Now;
            Recipient = string.Empty;
            ShortName = string.Empty;
            Amount = string.Empty;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Shows the page and resets it for the given database. AnyChanges is cleared last because
        /// the resets below go through setters that set it.
        /// </summary>
        public override void ActivateWPF(Frame frame, IDatabase database, object parameter = null)
        {
            frame.Navigate(Page);

            // A different database instance drops the cached manager so the next access builds one
            // for it; the same instance keeps it.
            if (!ReferenceEquals(_database, database))
            {
                _refrigerants = null;
            }
            _database = database;

            var config = new RefrigerantsConfig(database);

            UnitString = config.PreferedUnit;

            // Setting null notifies the binding, and its re-read of the getter reloads the names
            // from the manager.
            StringsOfAllKnownRefrigerants = null;
            
            // Defaults the change type to unloading (index 3), which makes Recipient required when
            // saving.
            IsTypeOfStockChangeUnloading = true;
            Recipient = string.Empty;
            ShortName = string.Empty;
            Amount = string.Empty;
            _selectedNodeGuid = string.Empty;

            DateOfStockChange = DateTime.Now;
           

            AnyChanges = false;
        }

        public override ImageSource GetImageSource()
        {
            return GetImageSource("NavigationIconRefrigerantConsumption");
        }

        /// <summary>
        /// Returns whether the page may be left. With pending changes, Yes saves and leaves, No
        /// discards and leaves, and any other answer returns false so the page stays.
        /// </summary>
        public override bool Deactivate()
        {
            if (this.AnyChanges)
            {
                switch (ErrorBox.ShowYesNoCancel(this.localize.ResourceManager,24003))
                {
                    case WPFMessageBoxResult.No: break;
                    case WPFMessageBoxResult.Yes:
                        this.ExecuteSave();
                        break;
                    default:
                        return false;
                }
            }
            return true;
        }

        public override string GetName()
        {
            return this.localize["NameRefrigerantConsumption"];
        }

        public override int GetIndex()
        {
            return 8100;
        }

        public override string GetCategory()
        {
            return this.localize["CategoryRefrigerant"];
        }

        public override string PreviewHeader(string applicationName)
        {
            return this.localize["Preview.RefrigerantConsumption.Header"];
        }

        public override string PreviewText(string applicationName)
        {
            return this.localize["Preview.RefrigerantConsumption.Help1"] + " " +
                   this.localize["Preview.RefrigerantConsumption.Help2"];
        }

        public override ImageSource PreviewImage(string applicationName)
        {
            // Pack URI that loads the preview image from this module assembly's resources.
            return new BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.Refrigerants;component/images/PreviewRefrigerantConsumption.png", UriKind.RelativeOrAbsolute));
        }

        #region public Members
        public string UnitString
        {
            get { return _unitString; }
            set
            {
                _unitString = value;
                this.OnPropertyChanged("UnitString");
            }
        }

        public DateTime DateOfStockChange
        {
            get { return _dateOfStockChange; }
            set
            {
                _dateOfStockChange = value;
                AnyChanges = true;
                this.OnPropertyChanged("DateOfStockChange");
            }
        }


        /// <summary>
        /// Creates the manager on first access from whatever database is current; ActivateWPF nulls
        /// it when the database changes, so it is rebuilt for the new one.
        /// </summary>
        public IAllKnownRefrigerants RefrigerantsManager
        {
            get
            {
                if (this._refrigerants == null)
                {
                    this._refrigerants = new AllKnownRefrigerants(this._database);
                }
                return this._refrigerants;
            }
            set { _refrigerants = value; }
        }

        /// <summary>
        /// Loads the names from RefrigerantsManager only when the cache is null or empty and a
        /// database is set, so before the first ActivateWPF it returns null.
        /// </summary>
        public string[] StringsOfAllKnownRefrigerants
        {
            get
            {
                if (_stringsOfAllKnownRefrigerants == null || _stringsOfAllKnownRefrigerants.Length == 0)
                {
                    if (this._database != null)
                    {
                        _stringsOfAllKnownRefrigerants = RefrigerantsManager.GetAllKnownRefrigerants();
                    }
                }
                return _stringsOfAllKnownRefrigerants;
            }
            set
            {
                _stringsOfAllKnownRefrigerants = value;
                this.OnPropertyChanged("StringsOfAllKnownRefrigerants");
            }
        }

        public string SelectedRefrigerantItem
        {
            get { return _selectedRefrigerantItem; }
            set
            {
                _selectedRefrigerantItem = value;
                AnyChanges = true;
                this.OnPropertyChanged("SelectedRefrigerantItem");
            }
        }

        public string Recipient
        {
            get { return _recipient; }
            set
            {
                _recipient = value;
                AnyChanges = true;
                this.OnPropertyChanged("Recipient");
            }
        }

        public string ShortName
        {
            get { return _shortName; }
            set
            {
                _shortName = value;
                AnyChanges = true;
                this.OnPropertyChanged("ShortName");
            }
        }
        /// <summary>
        /// Stores the text with the invariant '.' swapped for the current culture's separator, so
        /// in a comma culture "1.5" is kept as "1,5". The key filter depends on this when it looks
        /// for an existing separator.
        /// </summary>
        public string Amount
        {
            get { return _amount; }
            set
            {
                AnyChanges = true;
                _amount = this.ReplaceInvariantInfoNumberDecimalSeparator(value);
                this.OnPropertyChanged("Amount");
            }
        }


        /// <summary>
        /// Pending-edit flag read by CanExecuteSave and Deactivate; it is cleared on activation and
        /// after a successful insert.
        /// </summary>
        public bool AnyChanges
        {
            get { return _anyChanges; }
            set
            {
                _anyChanges = value;
                this.OnPropertyChanged("AnyChanges");
            }
        }

        /// <summary>
        /// The four type flags act as a radio group over one index. Setting a flag true writes its
        /// index, setting it false changes nothing, and only the property that was set raises a
        /// notification.
        /// </summary>
        public bool IsTypeOfStockChangeInitial
        {
            get
            {
                return (this._typeOfStockChangeDbIndex == 1);
            }
            set
            {
                if (value)
                {
                    this._typeOfStockChangeDbIndex = 1;
                }
                this.OnPropertyChanged("IsTypeOfStockChangeInitial");
            }
        }

        public bool IsTypeOfStockChangeLoading
        {
            get
            {
                return (this._typeOfStockChangeDbIndex == 2);
            }
            set
            {
                if (value)
                {
                    this._typeOfStockChangeDbIndex = 2;
                }
                this.OnPropertyChanged("IsTypeOfStockChangeLoading");
            }
        }

        public bool IsTypeOfStockChangeUnloading
        {
            get
            {
                return (this._typeOfStockChangeDbIndex == 3);
            }
            set
            {
                if (value)
                {
                    this._typeOfStockChangeDbIndex = 3;
                }
                this.OnPropertyChanged("IsTypeOfStockChangeUnloading");
            }
        }

        public bool IsTypeOfStockChangeCorrection
        {
            get
            {
                return (this._typeOfStockChangeDbIndex == 4);
            }
            set
            {
                if (value)
                {
                    this._typeOfStockChangeDbIndex = 4;
                }
                this.OnPropertyChanged("IsTypeOfStockChangeCorrection");
            }
        }
        #endregion

        #region Commands

        /// <summary>
        /// Each command pairs an Execute method with its CanExecute check; only SaveCmd depends on
        /// state, through AnyChanges.
        /// </summary>
        private void CreateCommands()
        {
            this.SaveCmd = new RelayCommand(x => ExecuteSave(), y => CanExecuteSave());
            this.UpdateCmd = new RelayCommand(x => ExecuteUpdate(), y => CanExecuteUpdate());
            this.LocationCmd = new RelayCommand(x => ExecuteLocation(), y => CanExecuteLocation());
            
        }

        #region Properties

        public ICommand UpdateCmd
        {
            get { return this._updateCmd; }
            set
            {
                this._updateCmd = value;
                OnPropertyChanged("UpdateCmd");
            }
        }

        public ICommand LocationCmd
        {
            get { return this._locationCmd; }
            set
            {
                this._locationCmd = value;
                OnPropertyChanged("LocationCmd");
            }
        }

        public ICommand SaveCmd
        {
            get { return this._saveCmd; }
            set
            {
                this._saveCmd = value;
                OnPropertyChanged("SaveCmd");
            }
        }
        #endregion

        /// <summary>
        /// Validates amount, short name, recipient (only for loading and unloading) and refrigerant
        /// in that order. It shows the same message with the missing field's label and stops at the
        /// first gap.
        /// </summary>
        private void ExecuteSave()
        {
            if (this.Amount.Length == 0)
            {
                ErrorBox.ShowInformation(this.localize.ResourceManager, 24002, localize["Label.Amount.Text"]);
                return;
            }
            if (this.ShortName.Length == 0)
            {
                ErrorBox.ShowInformation(this.localize.ResourceManager, 24002, localize["Label.ShortName.Text"]);
                return;
            }
            if (this.IsTypeOfStockChangeLoading || this.IsTypeOfStockChangeUnloading)
            {
                if (this.Recipient.Length == 0)
                {
                    ErrorBox.ShowInformation(this.localize.ResourceManager, 24002, localize["Label.Recipient.Text"]);
                    return;
                }
            }
            if (this.SelectedRefrigerantItem == null)
            {
                ErrorBox.ShowInformation(this.localize.ResourceManager, 24002, localize["Tab.Refrigerant.Text"]);
                return;
            }

            // The chosen refrigerant is written as the default before the insert, so it persists
            // even if the insert fails.
            var config = new RefrigerantsConfig(this._database);
            config.DefaultRefrigerant = this.SelectedRefrigerantItem;

            // A successful insert clears AnyChanges, which disables SaveCmd; a failure leaves the
            // flag set and shows the message without a label.
            if (this.InsertStockChange())
            {
                AnyChanges = false;
            }
            else
            {
                ErrorBox.ShowInformation(this.localize.ResourceManager, 24002);
            }

        }

        private bool CanExecuteSave()
        {
            return AnyChanges;
        }

        /// <summary>
        /// Lets the user pick a zip file and imports refrigerants from it through the manager.
        /// </summary>
        private void ExecuteUpdate()
        {
            // Create OpenFileDialog
            OpenFileDialog dlg = new OpenFileDialog();

            dlg.Filter = localize["ZIPFile"] + " (*.zip)|*.zip";
            // Display OpenFileDialog by calling ShowDialog method 
            bool? result = dlg.ShowDialog();

            // ShowDialog gives null or false when the dialog closes without a chosen file; the
            // list is then left untouched.
            if (result == false || result == null)
            {
                return;
            }

            if (!RefrigerantsManager.ReadRefrigerantFile(dlg.FileName))
            {
                ErrorBox.ShowError(this.localize.ResourceManager,24012);
            }

            // The list is reset whether or not the import succeeded, so the next read reloads
            // whatever the manager now holds.
            StringsOfAllKnownRefrigerants = null;
        }

        private bool CanExecuteUpdate()
        {
            return true;
        }

        /// <summary>
        /// Shows the archive selection dialog modally. On OK it derives the node guid and recipient
        /// name from the chosen node using the explorer description.
        /// </summary>
        private void ExecuteLocation()
        {
            var archiveLocation = new SelectArchiveDlgViewModel(_archiveExplorer);

            archiveLocation.ShowDialog();

            // A false DialogResult leaves the recipient and guid unchanged.
            if (!archiveLocation.DialogResult)
            {
                return;
            }

            var selectedNode = archiveLocation.SelectedNode.ArchiveNode;
            var selectedNodeGuid = StockChangeRecipient.GetSelectedGuid(_archiveExplorer.PcExplorer.ExplorerDescription, selectedNode);
            var recipient = StockChangeRecipient.GetRecipient(_archiveExplorer.PcExplorer.ExplorerDescription, selectedNode);

            _selectedNodeGuid = selectedNodeGuid;
            // Recipient goes through its setter, so the view updates and AnyChanges is set; the
            // guid field gets no notification.
            Recipient = recipient;
        }

        private bool CanExecuteLocation()
        {
            return true;
        }
        #endregion
        #endregion

        #region Events
        /// <summary>
        /// Called from the page's PreviewKeyDown; marking the event handled stops the key from
        /// reaching the text box. The check sees Amount as it was before this key, and unsignedOnly
        /// is true, so minus is always refused.
        /// </summary>
        public void OnAmountTextBoxPreviewKeyDown(object sender,KeyEventArgs e)
        {

            if (!IsKeyValidDecimalInput(this.Amount, e.Key, true))
            {
                e.Handled = true;
            }
        }
        #endregion
        #region private Members

        /// <summary>
        /// Decides by the key alone, not by caret position or selection. Back, Tab, top-row digits
        /// and numpad digits pass. A decimal key passes only while the text has no current-culture
        /// separator. Minus passes only on empty text when signed input is allowed. Every other
        /// key, Delete and arrows included, is refused. Example: with text "12,5" in a comma
        /// culture, OemPeriod gives false.
        /// </summary>
        private bool IsKeyValidDecimalInput(string text, Key currentKey,bool unsignedOnly)
        {
            bool noDigit = false;

            if (text.Length == 0)
            {
                noDigit = true;
            }

            if (currentKey == Key.Back)
            {
                return true;
            }

            // nummerische
            switch(currentKey)
            {
                // Any of these three keys counts as the separator, whichever character it would
                // type.
                case Key.Decimal:
                case Key.OemComma:
                case Key.OemPeriod:
                    if (text.IndexOf(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) >= 0)
                    {
                        return false;
                    }
                    return true;

                default: 
                    // nichts tun
                    break;
            }


            if (currentKey == Key.Subtract)
            {
                if (!noDigit || unsignedOnly)
                {
                    return false;
                }
                return true;

            }
            if (currentKey == Key.Tab)
            {
                return true;
            }
            if (currentKey >= Key.D0 && currentKey <= Key.D9)
            {
                return true;
            }
            if (currentKey >= Key.NumPad0 && currentKey <= Key.NumPad9)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Swaps the invariant '.' for the current culture's separator; in a culture that already
        /// uses '.', the text comes back unchanged.
        /// </summary>
        private string ReplaceInvariantInfoNumberDecimalSeparator(string text)
        {
            var result = text.Replace(NumberFormatInfo.InvariantInfo.NumberDecimalSeparator,NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);

            return result;
        }

        #endregion
  

    }
}
