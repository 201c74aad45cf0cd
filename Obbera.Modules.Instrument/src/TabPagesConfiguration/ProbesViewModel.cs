/*
 * Two exported configuration tabs and a per-probe item model work together here. The probes tab
 * reads the device's probe list into ProbeViewModel items and listens to their change events. Its
 * adjustment command runs a selection dialog and then an edit dialog, and copies the edited values
 * into the chosen adjustment entry. On Apply it writes every probe back, syncs the device and
 * reloads. The password tab mirrors the device's password and protection flag, validates what the
 * user types, and writes it on Apply. The flags _readingData and DataRead mute validation and
 * dirty marking while values are loaded, and Device must be set before Connected or SelectedIndex
 * are used.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Resources;
using System.Text;
using System.Windows.Input;
using Obbera.Base;
using ElnoRex.Interfaces;
using Obbera.Library.Measurement;
using Obbera.Modules.Instrument.Interfaces;

namespace Obbera.Modules.Instrument.TabPagesConfiguration
{
    /// <summary>
    /// The Device setter casts the same object to both interfaces listed under RequiredInterfaces,
    /// so a device missing either one makes that setter throw InvalidCastException.
    /// </summary>
    [ExportMetadata("ID", "Probes")]
    [Export(typeof (IConfigurationViewModel))]
    [ExportMetadata("RequiredInterfaces", new[] {typeof (IProbeList), typeof (IPassword)})]
    public class ProbesViewModel : BaseConfigurationViewModel
    {
        #region Member

        // Gates ReadActualData and Apply, so nothing is read or written while the instrument is
        // disconnected.
        private bool _connected;

        // Set while the Probes collection is rebuilt, so a nested ReadActualData returns at once
        // and item change events are not forwarded during the reload.
        private bool _readingData { get; set; }

        // _probeList and _password point to the same device object, assigned together in the
        // Device setter.
        private IProbeList _probeList;

        private IPassword _password;

        #endregion

        #region Konstruktor

        // The view is created with this instance as DataContext and placed in the tab, so the
        // bindings resolve against the properties below.
        public ProbesViewModel() : base(ResourceHandler.GetResourceManager())
        {
            ObberaTabItem = new GalteDor.ObberaTabItem {Header = localize["Tab.Probe.Text"]};

            var view = new Probes {DataContext = this};

            ObberaTabItem.Content = view;

            CreateCommandProperties();

            _connected = false;
            _readingData = false;
        }

        #endregion

        #region Public Properties

        // The getter returns the object through _probeList, so it is null until a device has been
        // assigned.
        public override IDevice Device
        {
            set
            {
                _probeList = (IProbeList) value;
                _password = (IPassword) value;
            }
            get { return _probeList as IDevice; }
        }

        // Connecting reloads the probes only when this tab is the selected one; otherwise loading
        // waits for SelectedIndex. Disconnecting only records the state.
        public override bool Connected
        {
            set
            {
                _connected = value;
                if (!value) return;
                if (ObberaTabItem.IsSelected) ReadActualData();
            }
        }

        // Runs on every tab change but acts only when this tab becomes selected. If the device is
        // password protected and the password dialog is refused, editing is disabled, yet the
        // probe data is still read for display.
        public override int SelectedIndex
        {
            set
            {
                if (value == ObberaTabItem.TabIndex)
                {
                    IsEnabled = true;

                    if (_password.PasswordProtection)
                    {
                        var dlg = new PasswordDlgViewModel(_password);
                        bool? result = dlg.ShowDialog();
                        if (!result.Value)
                        {
                            IsEnabled = false;
                        }
                    }

                    ReadActualData();
                }
            }
        }

        #endregion

        #region Binding

        // Forwards a change from a single probe item to this tab's own change notification, except
        // during a reload.
        void OnValuesChanged(object sender, EventArgs e)
        {
            if (!_readingData) OnValuesChanged();
        } 

        private ObservableCollection<ProbeViewModel> _Probes = new ObservableCollection<ProbeViewModel>();
        // Replacing the collection raises PropertyChanged and, outside a reload, also marks the
        // tab as changed.
        public ObservableCollection<ProbeViewModel> Probes
        {
            get { return _Probes; }
            set
            {
                _Probes = value; 
                OnPropertyChanged("Probes");
                if (!_readingData)
                {
                    OnValuesChanged();
                }
            }
        }

        private ICommand _AdjustmentCmd;

        public ICommand AdjustmentCmd
        {
            get { return _AdjustmentCmd; }
            set { _AdjustmentCmd = value;
            OnPropertyChanged("AdjustmentCmd"); }
        }

        // Assigns the backing field directly, so no PropertyChanged is raised while the
        // constructor runs.
        private void CreateCommandProperties()
        {
            _AdjustmentCmd = new RelayCommand(param => AdjustmentCmdExecute(param));
        }

        // param is the probe item passed by the binding. An empty adjustment list shows
        // information 24025. DataRead stays true while the unit-selection dialog runs and while
        // Index is set, so picking an entry alone does not mark the probe dirty. The edited values
        // are copied only when the edit dialog returns true and reports HasChanged. Setting
        // IsDirty to true also calls OnValuesChanged.
        private void AdjustmentCmdExecute(object param)
        {
            var probeViewModel = param as ProbeViewModel;
            if (probeViewModel.AdjustmentList.Count <= 0)
            {
                ErrorBox.ShowInformation(ResourceHandler.GetResourceManager(), 24025);
                return;
            }
            probeViewModel.DataRead = true;
            var dlg = new AdjustmentUnitsDlgViewModel(probeViewModel);
            if (!dlg.ShowDialog())
            {
                probeViewModel.DataRead = false;
                return;
            }

            int listIndex = dlg.ListIndex;
            probeViewModel.Index = listIndex;
            probeViewModel.DataRead = false;

            var adjDlg = new AdjustmentDlgViewModel(probeViewModel, listIndex);
            bool? result = adjDlg.ShowDialog();
            
            if (!result.Value || !adjDlg.HasChanged) return;
            
            probeViewModel.IsDirty = true;
            probeViewModel.DataRead = false;
            probeViewModel.AdjustmentList[listIndex].UseAdjustmentData = adjDlg.UseAdjustmentData;
            probeViewModel.AdjustmentList[listIndex].CertificateNumber = adjDlg.CerificateNumber;
            probeViewModel.AdjustmentList[listIndex].IssueDate = adjDlg.IssueDate;
            probeViewModel.AdjustmentList[listIndex].ValidUntil = adjDlg.ValidUntil;
            probeViewModel.AdjustmentList[listIndex].UsedPoints = adjDlg.Points;

            // The dialog's selected unit index picks the raw value from UnitValues, which is then
            // cast to Unit.
            probeViewModel.AdjustmentList[listIndex].Unit = (Unit) adjDlg.UnitValues[adjDlg.SelectedUnitIndex];
            // The points are sorted ascending by Soll before they are stored. OrderBy is deferred,
            // so each ElementAt call below enumerates the sorted sequence again.
            IOrderedEnumerable<AdjustmentValue> adjustmentValues = adjDlg.AdjustmentValues.OrderBy(item => item.Soll);
            // Copies at most min(UsedPoints, MaxAdjustmentPoints) points. For example, UsedPoints
            // 5 and MaxAdjustmentPoints 3 copy indexes 0, 1 and 2, and UsedPoints 0 copies none.
            for (var actIndex = 0; actIndex <= probeViewModel.AdjustmentList[listIndex].UsedPoints - 1 && actIndex <= probeViewModel.MaxAdjustmentPoints - 1; actIndex++)
            {
                probeViewModel.AdjustmentList[listIndex].AdjustmentValues[actIndex] = adjustmentValues.ElementAt(actIndex);
            }
            probeViewModel.DataRead = false;
        }

        // Returns false when disconnected. Otherwise each probe writes its own data,
        // SynchronizeRAM is called on the device, and the list is reloaded so it shows the
        // device's state after the write.
        public override bool Apply()
        {
            if (!_connected) return false;

            foreach (ProbeViewModel probe in Probes)
            {
                probe.Apply();
            }
            Device.SynchronizeRAM();

            ReadActualData();

            return true;
        }

        #endregion

        
        #region IsEnabled
        // Drives whether the probes view can be edited; SelectedIndex sets it from the result of
        // the password prompt.
        private bool _IsEnabled;

        public bool IsEnabled
        {
            get { return _IsEnabled; }
            set
            {
                _IsEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }
        #endregion

        // The old items are unsubscribed before the list is cleared, so discarded view models no
        // longer forward their changes. Each entry of the device's probe list is cast to
        // IT480Probe and wrapped in a new ProbeViewModel with the handler attached.
        private void ReadActualData()
        {
            if (!_connected) return;
            if (_readingData) return;
            _readingData = true;

            foreach (var probeViewModel in Probes)
            {
                probeViewModel.ValuesChanged -= OnValuesChanged;
            }

            Probes.Clear();
            _Probes.Clear();
           
            foreach (IT480Probe probe in _probeList.Probes)
            {
                var probeViewModel = new ProbeViewModel(probe);
                probeViewModel.ValuesChanged += OnValuesChanged;
                Probes.Add(probeViewModel);
            }
            _readingData = false;
        }

        // Returns false when no device is set, and false when the device type is obsator. Every
        // other type counts as real.
        public bool IsRealDevice
        {
            get
            {
                if (Device == null)
                    return false;
                return Device.DeviceType != DeviceType.obsator;
            }
        }
    }

    /// <summary>
    /// Needs only IPassword from the device, so it can also appear for devices that have no probe
    /// list.
    /// </summary>
    [ExportMetadata("ID", "Password")]
    [Export(typeof (IConfigurationViewModel))]
    [ExportMetadata("RequiredInterfaces", new[] {typeof (IPassword)})]
    public sealed class PasswordViewModel : BaseConfigurationViewModel
    {
        readonly ResourceManager _rm;
        #region Member
        private bool _readingData { get; set; }

        private IPassword _password;

        #endregion

        #region Konstruktor

        // The backing fields are set directly to empty strings because the Password setter reads
        // _password, which is still null before Device is assigned. The info text joins three
        // localized strings with blank lines between them.
        public PasswordViewModel()
            : base(ResourceHandler.GetResourceManager())
        {
            ObberaTabItem = new GalteDor.ObberaTabItem {Header = localize["Tab.Password.Text"]};
            _readingData = false;
            _isThisViewDirty = false;
            _rm = ResourceHandler.GetResourceManager();
            var view = new Password {DataContext = this};
            ObberaTabItem.Content = view;

            var info = new StringBuilder(localize["Info.Password.Text"]);
            info.AppendLine("\r\n");
            info.AppendLine(localize["Label.Password.Hint"]);
            info.AppendLine();
            info.AppendLine(localize["Label.Password.ResetObbera"]);
            InfoText = info.ToString();
            _Password = "";
            _RepeatedPassword = "";
        }

        public override IDevice Device
        {
            set { _password = (IPassword) value; }
            get { return _password as IDevice; }
        }

        // Like the probes tab, this reloads on connect only when the tab is selected.
        public override bool Connected
        {
            set
            {
                _connected = value;
                if (!value) return;
                if (ObberaTabItem.IsSelected) FillAllList();
            }
        }

        // _readingData is raised first, so the Password setter skips validation, RepeatedPassword
        // does not report a change and PasswordProtection shows no prompts. Password must be set
        // before RepeatedPassword, because the RepeatedPassword setter throws when the two differ.
        // ShowPasswordDlg copies the protection flag, so on a protected device the current
        // password is asked for before the first edit.
        private void FillAllList()
        {
            if (!_connected) return;
            _readingData = true;
            Password = _password.Password;
            RepeatedPassword = _password.Password;
            PasswordProtection = _password.PasswordProtection;
            ShowPasswordDlg = _password.PasswordProtection;
            _readingData = false;
        }

        // Runs on any tab change. If invalid input is pending, information 24030 is shown and the
        // fields are reloaded from the device, which discards the edits before ValuesNotValid is
        // cleared.
        public override int SelectedIndex
        {
            set
            {
                if (ValuesNotValid)
                {
                    ErrorBox.ShowInformation(localize.ResourceManager, 24030);
                    FillAllList();
                    ValuesNotValid = false;
                }
                if (value == ObberaTabItem.TabIndex)
                {
                    FillAllList();
                }
            }
        }
        #endregion

        #region Binding

        private string _Password;

        // Dirty means the value differs from the device's password or the protection flag differs
        // from the device's. Validation applies only while protection is on and the change comes
        // from the user. The length must be 4 to 8 and the characters must pass CharsetChecker.
        // For example, "abc" throws the too-short message, and in that case _Password keeps its
        // old value and no PropertyChanged is raised.
        public string Password
        {
            get { return _Password; }
            set
            {
                _isThisViewDirty = value != _password.Password || PasswordProtection != _password.PasswordProtection;
                if (_PasswordProtection && !_readingData)
                {
                    if (value.Length < 4)
                    {
                        ValuesNotValid = true;
                        _isThisViewDirty = false;
                        throw new Exception(localize["TXT_NEW_PASSWORD_TO_SHORT1"] + " " + 4 + " " + localize["TXT_NEW_PASSWORD_TO_SHORT2"]);
                    }
                    if (value.Length > 8)
                    {
                        ValuesNotValid = true;
                        _isThisViewDirty = false;
                        throw new Exception(localize["Label.PasswordTooLong.Text"]) ;
                    }
                    if (!CharsetChecker.IsValidDevicePassword(value))
                    {
                        ValuesNotValid = true;
                        _isThisViewDirty = false;
                        throw new Exception(localize["Label.NotPasswordCharacters.Text"]);
                    }

                }
                _Password = value;
                ValuesNotValid = false;
                OnPropertyChanged("Password");
            }
        }

        private string _RepeatedPassword;

        // Must equal the current _Password exactly; otherwise it throws with message Error.24023
        // and keeps the old value. A match marks the view dirty and reports the change unless
        // values are being loaded.
        public string RepeatedPassword
        {
            get { return _RepeatedPassword; }
            set
            {
                if (_Password != value)
                {
                    OnValuesInvalid();
                    _isThisViewDirty = false;
                    ValuesNotValid = true;
                    throw new Exception(localize["Error.24023"]);
                }
                _RepeatedPassword = value;
                _isThisViewDirty = true;
                ValuesNotValid = false;
                if (!_readingData)
                {
                    OnValuesChanged();
                }
                OnPropertyChanged("RepeatedPassword");
            }
        }

        // Prompts only while _showPasswordDlg is set. A confirmed password clears the flag, so
        // later edits in the same session are not asked again. A refused dialog returns false.
        private bool CheckForPassword()
        {
            if (_showPasswordDlg)
            {
                var dlg = new PasswordDlgViewModel(_password);
                bool? result = dlg.ShowDialog();
                if (!result.Value)
                {
                    return false;
                }
                ShowPasswordDlg = false;
            }
            return true;
        }

        private bool _PasswordProtection;

        // When protection is on and the user changes it, the current password must first be
        // confirmed, and a refusal leaves the flag unchanged. The new flag is stored before both
        // password fields are cleared. When switching off, this means the Password setter skips
        // its length check for the empty string. When the user switches protection on, the hint is
        // shown, and answering No keeps the previous state.
        public bool PasswordProtection
        {
            get { return _PasswordProtection; }
            set
            {
                if (_PasswordProtection && !_readingData)
                {
                    if(!CheckForPassword())
                        return;
                    _PasswordProtection = value;
                    Password = "";
                    RepeatedPassword = "";
                }

                if (!_readingData)
                {
                    if (value && WPFMessageBoxResult.No == ShowPasswordHint()) return;
                }

                _PasswordProtection = value;
                OnPropertyChanged("PasswordProtection");
            }
        }

        // Lists the actions that protection guards and the reset note, then returns the user's Yes
        // or No answer.
        WPFMessageBoxResult ShowPasswordHint()
        {
            var info = new StringBuilder(localize["Label.Password.HintActions"]);
            info.Append("\r\n");
            info.Append("\r\n");
            info.Append("- ").AppendLine(localize["Label.Password.FirmwareUpdate"]);
            info.Append("- ").AppendLine(localize["Button.FactoryReset.Text"]);
            info.Append("- ").AppendLine(localize["Label.Probeconfig.Text"]);
            info.Append("- ").AppendLine(localize["Label.Password.ChangePassword"]);
            info.Append("- ").AppendLine(localize["Label.Password.Time"]);
            info.Append("\r\n");
            info.AppendLine(localize["Label.Password.ResetObbera"]);
            info.Append("\r\n");
            info.AppendLine(localize["Label.Password.ActivateNow"]);
            return WPFMessageBox.Show("Password", info.ToString(),
                                             WPFMessageBoxButtons.YesNo, WPFMessageBoxImage.Information);
            
        }




        // The checks run in order: disconnected returns false, unchanged returns true, invalid
        // input returns false, then an empty repeat shows 24022 and a mismatch shows 24023. The
        // password is written only while protection is on, so switching it off changes only the
        // flag. ShowPasswordDlg is cleared, so the password just set is not asked for again.
        public override bool Apply()
        {
            if (!_connected) return false;
            if (!_isThisViewDirty) return true;
            if (ValuesNotValid) return false;
            if (PasswordProtection && RepeatedPassword.Length == 0)
            {
                ErrorBox.ShowInformation(_rm,24022);
                return false;
            }
            if (PasswordProtection && string.Compare(RepeatedPassword, Password) != 0)
            {
                ErrorBox.ShowInformation(_rm,24023);
                return false;
            }
            
            _password.PasswordProtection = PasswordProtection;
            if (PasswordProtection)
            {
                _password.Password = RepeatedPassword;
            }
            ShowPasswordDlg = false;
            _isThisViewDirty = false;
            ValuesNotValid = false;
            return true;
        }

        #endregion

        #region GotInputFocus
        private ICommand _GotInputFocus;

        public ICommand GotInputFocus
        {
            get { return _GotInputFocus; }
            set { _GotInputFocus = value;
            OnPropertyChanged("GotInputFocus"); }
        }
        #endregion


        #region ShowPasswordDlg
        private bool _showPasswordDlg;

        public bool ShowPasswordDlg
        {
            get { return _showPasswordDlg; }
            set
            {
                _showPasswordDlg = value;
                OnPropertyChanged("ShowPasswordDlg");
            }

        }
        #endregion

        #region ValuesNotValid

        private bool _ValuesNotValid;

        // The setter calls OnValuesInvalid on every assignment, including when the value is false.
        public bool ValuesNotValid
        {
            get { return _ValuesNotValid; }
            set
            {
                _ValuesNotValid = value;
                OnValuesInvalid();
            }
        }
        #endregion

        bool _connected;
        bool _isThisViewDirty;


        // Called from the view when the password field gets focus. The result of the prompt is not
        // used here.
        public void PasswordGotFocus()
        {
            CheckForPassword();
        }

        public bool IsRealDevice
        {
            get
            {
                if(Device == null)
                    return false;
                return Device.DeviceType != DeviceType.obsator;
            }
        }
    }


    /// <summary>
    /// Wraps one IT480Probe and holds copies of its descriptive fields for binding. While DataRead
    /// is false, setters mark the item dirty, and Apply writes the probe name and, when dirty, the
    /// calibration data.
    /// </summary>
    public class ProbeViewModel : BaseConfigurationViewModel
    {
        private IT480Probe _probe;
        #region Member

        /// <summary>
        /// DataRead is true for the whole constructor, so none of the assignments mark the item
        /// dirty. The probe must also implement IT480ProbeType, because it is cast to that
        /// interface for the type name and the image.
        /// </summary>
        public ProbeViewModel(IT480Probe probe)
            : base(ResourceHandler.GetResourceManager())
        {
            DataRead = true;
            _AdjustmentList = probe.T480AdjustmentList;
            _ProbeFimwareBuild = probe.ProbeFimwareBuild;
            _ProbeFimwareVersion = probe.ProbeFimwareVersion;
            _ProbeName = probe.ProbeName;
            _ProbeSerialNumber = probe.ProbeSerialNumber;
            _ProbeType = ((IT480ProbeType) probe).LocalizedProbeTypeName;
            AliasNameMaxLength = probe.AliasNameMaxLength;
            _MaxAdjustmentPoints = probe.MaxAdjustmentPoints;
            _probe = probe;
            _IsAdjustment = System.Windows.Visibility.Visible;

            System.Windows.Media.ImageSource img = null;
            // Any failure to build the image, such as a missing resource, is caught, and Image
            // then stays null.
            try {
            img = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.Instrument;component/ProbesVellevia/" + ((IT480ProbeType) probe).Image));
            }catch{}
            _Image = img;
            DataRead = false;
        }

        #endregion

        #region Binding

        #region ProbeType

        /// <summary>
        /// ProbeType, ProbeSerialNumber and ProbeFimwareVersion set _IsDirty directly and do not
        /// call OnValuesChanged, unlike ProbeName and ProbeFimwareBuild.
        /// </summary>
        private string _ProbeType;

        public string ProbeType
        {
            get { return _ProbeType; }
            set
            {
                _ProbeType = value;
                OnPropertyChanged("ProbeType");
                if (!DataRead)
                {
                    _IsDirty = true;
                }
            }
        }
        #endregion

        #region ProbeSerialNumber

        private string _ProbeSerialNumber;

        public string ProbeSerialNumber
        {
            get { return _ProbeSerialNumber; }
            set
            {
                _ProbeSerialNumber = value;
                OnPropertyChanged("ProbeSerialNumber");
                if (!DataRead)
                {
                    _IsDirty = true;
                }
            }
        }
        #endregion

        #region ProbeFimwareVersion

        private string _ProbeFimwareVersion;

        public string ProbeFimwareVersion
        {
            get { return _ProbeFimwareVersion; }
            set
            {
                _ProbeFimwareVersion = value;
                OnPropertyChanged("ProbeFimwareVersion");
                if (!DataRead)
                {
                    _IsDirty = true;
                }
            }
        }
        #endregion

       /// <summary>
       /// These lookups pass straight through to the wrapped probe.
       /// </summary>
       public List<UInt16> GetUnitsForPhysval(uint physval)
       {
           
           return _probe.GetUnitsForPhysval(physval);
       }

       public UInt16 GetISOUnitbyPH(uint physval)
       {
           return _probe.GetISOUnitbyPH(physval);
       }

       public string GetPhysValName(uint physval)
       {
           return _probe.GetPhysValName(physval);
       }

        #region ProbeName

        private string _ProbeName;

        /// <summary>
        /// A user change marks the item dirty and calls OnValuesChanged, so Apply later saves the
        /// calibration data as well as the name.
        /// </summary>
        public string ProbeName
        {
            get { return _ProbeName; }
            set
            {
                _ProbeName = value;
                OnPropertyChanged("ProbeName");
                if (!DataRead)
                {
                    _IsDirty = true;
                    OnValuesChanged();
                }
            }
        }
        #endregion

        #region ProbeFimwareBuild

        private string _ProbeFimwareBuild;

        public string ProbeFimwareBuild
        {
            get { return _ProbeFimwareBuild; }
            set
            {
                _ProbeFimwareBuild = value;
                OnPropertyChanged("ProbeFimwareBuild");
                if (!DataRead)
                {
                    _IsDirty = true;
                    OnValuesChanged();
                }
            }
        }
        #endregion

        /// <summary>
        /// Holds the collection returned by the probe. AdjustmentCmdExecute edits its entries in
        /// place, and those edits do not pass through this setter.
        /// </summary>
        private ObservableCollection<IT480AdjustmentData> _AdjustmentList;

        public ObservableCollection<IT480AdjustmentData> AdjustmentList
        {
            get { return _AdjustmentList; }
            set { _AdjustmentList = value;
            OnPropertyChanged("AdjustmentList");
                if (!DataRead)
                {
                    _IsDirty = true;
                    OnValuesChanged();
                }
            }
        }


        #region Image
        private System.Windows.Media.ImageSource _Image;

        public System.Windows.Media.ImageSource Image
        {
            get { return _Image; }
            set
            {
                _Image = value;
                OnPropertyChanged("Image");
            }
        }
        #endregion

        private System.Windows.Visibility _IsAdjustment;

        public System.Windows.Visibility IsAdjustment
        {
            get { return _IsAdjustment; }
            set { _IsAdjustment = value;
            OnPropertyChanged("IsAdjustment"); }
        }

        /// <summary>
        /// Caps how many sorted points AdjustmentCmdExecute copies into an adjustment entry.
        /// </summary>
        private int _MaxAdjustmentPoints;

        public int MaxAdjustmentPoints
        {
            get { return _MaxAdjustmentPoints; }
            set { _MaxAdjustmentPoints = value; }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// The name is written on every call. SaveCalinfoData runs only when the item is dirty, and
        /// the flag is then cleared without calling OnValuesChanged.
        /// </summary>
        public override bool Apply()
        {
            _probe.ProbeName = _ProbeName;
            if (IsDirty)
            {
                _probe.SaveCalinfoData();
            }
            _IsDirty = false;
            return true;
        }

        /// <summary>
        /// Damit es bei dem einlesen des Adjustment-Wertes zu keinen Komplikationen kommt,
        /// weil durch einelsen der Wert 0 in das Index Property kommt.. 
        /// </summary>
        private int _Index;

        /// <summary>
        /// AdjustmentCmdExecute sets this while DataRead is true, so choosing an entry alone does
        /// not mark the item dirty.
        /// </summary>
        public int Index
        {
            get { return _Index;  }
            set
            {
                _Index = value;
                if (!DataRead)
                {
                    _IsDirty = true;
                    OnValuesChanged();
                }
            }
        }

        public int LastUnitIndex { get; set; }

        private bool _IsDirty;

        /// <summary>
        /// Only setting true calls OnValuesChanged; clearing the flag is silent.
        /// </summary>
        public bool IsDirty
        {
            get { return _IsDirty; }
            set
            {
                _IsDirty = value;
                if(value){
                    OnValuesChanged();
                }
            }
        }

        /// <summary>
        /// Read from the probe once in the constructor.
        /// </summary>
        public int AliasNameMaxLength { get; set; }

        /// <summary>
        /// Read from the probe on each access rather than copied.
        /// </summary>
        public string InvalidAdjustmentText
        {
            get { return _probe.InvalidAdjustmentText; }
        }

        public string InvalidAdjustmentWarning
        {
            get { return _probe.InvalidAdjustmentWarning; }
        }
        #endregion


        #region DataRead
        private bool _dataRead;

        /// <summary>
        /// A plain flag with no notification. While it is true, the setters above skip dirty
        /// marking, and ProbesViewModel raises it around its adjustment dialogs.
        /// </summary>
        public bool DataRead
        {
            get { return _dataRead; }
            set { _dataRead = value; }
        }
        #endregion
    }
}
