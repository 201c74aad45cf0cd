/*
 * Hosts the program settings page as a row of tab view models chosen by program type. The
 * constructor builds the page and reads the program type once. ActivateWPF then navigates to the
 * page, builds that type's tabs, numbers them, selects the first and clears the dirty state. Only
 * after that does it subscribe to the tabs' change events. ValuesChanged and ValuesChangedRestart
 * from a tab set IsDirty and IsDirtyRestart, and Apply clears both only when every tab applies.
 * Deactivate settles pending changes with the user, then empties the tab lists, so each
 * ActivateWPF starts from an empty set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Resources;
using System.Collections.ObjectModel;
using GalteDor;
using Obbera.DataAccess.Interfaces;
using Obbera.DB;
using Obbera.Modules.Interfaces;
using Obbera.Modules.ProgramSettings.TabItemsProgramConfig;
using Obbera.Base;
using Obbera.Application.Interfaces;

namespace Obbera.Modules.ProgramSettings
{
    public class ConfigurationViewModel : ObberaPage, IRequiresModulMetadata
    {
        #region fields

        /// <summary>
        /// Hides the base member of the same name; it is filled from the localizer in the
        /// constructor and used for the category and name texts and for the message boxes.
        /// </summary>
        private new ResourceManager _rm;
        private IDatabase _database;
        private Config _config;
        private ProgramType _programType;
        /// <summary>
        /// Set by SetModuleMetadata; whatever it holds when ActivateWPF runs is handed to the
        /// initial-page tab, null if it was never set.
        /// </summary>
        private IEnumerable<ModulInfo> _arrayModuls;
        /// <summary>
        /// Tab view models of the current activation in tab order; ActivateWPF appends to it
        /// without clearing, and Deactivate empties it.
        /// </summary>
        private List<IProgramConfigViewModel> _tabPages;

        private bool _isDirty;
        private bool _isDirtyRestart;

        private int _selectedIndex;



        #endregion

        #region constructor

        public ConfigurationViewModel(IProgramTypeProvider progProvider): base(ResourceHandler.GetResourceManager())
        {
            _rm = localizer.ResourceManager;
            ProgramConfigTabList = new ObservableCollection<ObberaTabItem>();
            _tabPages = new List<IProgramConfigViewModel>();

            // Read once here; ActivateWPF uses it to decide which tabs are built and in what
            // order.
            _programType = progProvider.ProgramType;

            //Configuration
            Page = new Configuration();
            Page.DataContext = this;
        }

        #endregion

        #region public methods

        public override void ActivateWPF(System.Windows.Controls.Frame frame, IDatabase database, object parameter = null)
        {
            frame.Navigate(Page);

            _database = database;
            _config = new Config(database);

            int tabIndex;

          // Each program type gets its own tab set and order; a type not listed here adds no tabs,
          // so the page shows none.
          switch (_programType)
            {
                case ProgramType.EasyComfort:
                    _tabPages.Add(new TabPageInstrumentsViewModel ());
                    _tabPages.Add(new TabPageProgConfigViewModel (_programType, _database));
                    _tabPages.Add(new TabPageCustomerViewModel(_database));
                    _tabPages.Add(new TabPageOwnerViewModel(_database));
                    _tabPages.Add(new TabPageAutoUpdateT480ViewModel(_database));
                    break;
                case ProgramType.EasyEmission:
                    _tabPages.Add(new TabPageInstrumentsEasyEmissionViewModel(_database));
                    _tabPages.Add(new TabPageInitialPageViewModel(_programType, _database, _arrayModuls));
                    _tabPages.Add(new TabPageSystemSpecialViewModel (_database));
                    _tabPages.Add(new TabPageProgConfigViewModel (_programType, _database));
                    _tabPages.Add(new TabPageOwnerViewModel(_database));
                    _tabPages.Add(new TabPageAutoUpdateT480ViewModel(_database));
                    _tabPages.Add(new TabPageBackupViewModel(_database));
                    break;
                case ProgramType.EasyKool:
                    _tabPages.Add(new TabPageAutoUpdateT480ViewModel(_database));
                    _tabPages.Add(new TabPageUnitRefrigerantViewModel (_database));
                    _tabPages.Add(new TabPageOwnerViewModel (_database));
                    _tabPages.Add(new TabPageBackupViewModel(_database));
                    break;
                case ProgramType.EasyClimate:
                    _tabPages.Add(new TabPageAutoUpdateT480ViewModel(_database));
                    _tabPages.Add(new TabPageUnitClimateViewModel(_database));
                    _tabPages.Add(new TabPageOwnerViewModel(_database));
                    _tabPages.Add(new TabPageBackupViewModel(_database));
                    break;
            }


            // Indices follow list order 0, 1, 2 and so on, the same order in which the items go
            // into ProgramConfigTabList, so a tab's position in the list equals its TabIndex.
            tabIndex = 0;

            ProgramConfigTabList.Clear();
            foreach (var tabPage in _tabPages)
            {
                ProgramConfigTabList.Add(tabPage.ObberaTabItem);
                tabPage.ObberaTabItem.TabIndex = tabIndex;
                tabIndex++;
            }

            // Forwarded to every tab before the change handlers are attached below, so values a
            // tab loads on selection cannot mark the page dirty.
            SelectedIndex = 0;

            IsDirty = false;

            foreach (var tabPage in _tabPages)
            {
                // Only changes raised after this point reach IsDirty or IsDirtyRestart.
                tabPage.ValuesChanged += OnValuesChanged;
                tabPage.ValuesChangedRestart += OnValuesChangedRestart;
            }
        }



        public override string GetCategory()
        {
            return Obbera.Base.Localize.GetText(_rm, "CategoryInfo");
        }

        public override string GetName()
        {
            return Obbera.Base.Localize.GetText(_rm, "NameConfig");
        }

        public override int GetIndex()
        {
            return 9000;
        }

        public override ImageSource GetImageSource()
        {
            return base.GetImageSource("NavigationIconSoftwareConfiguration");
        }

        /// <summary>
        /// Every tab is asked to apply even after one fails, and the result is true only when all
        /// succeed. On success a pending restart is announced once with message 19006 and both
        /// dirty flags are cleared. On failure both flags stay set.
        /// </summary>
        bool Apply()
        {
            bool ret = true;

            foreach (var tabPage in _tabPages)
            {
                if (tabPage.Apply() == false)
                {
                    ret = false;
                }
            }

            if (ret)
            {
                if (IsDirtyRestart)
                {
                    ErrorBox.ShowInformation(_rm, 19006);
                    IsDirtyRestart = false;
                }
                IsDirty = false;
            }

            
            return ret;
        }

        public void OnApplyClicked()
        {
            // The result is not used; a failing tab simply leaves the dirty flags set.
            Apply();
            return;
        }

        public override bool Deactivate()
        {
            // With neither flag set, the page is left without a prompt.
            if ((IsDirty) || (IsDirtyRestart))
            {
                WPFMessageBoxResult result = (WPFMessageBoxResult) ErrorBox.ShowYesNoCancel(_rm, 19000);

                switch (result)
                {
                    // Yes leaves the page without applying anything.
                    case WPFMessageBoxResult.Yes:
                        break;
                    // No applies every tab, and if any tab fails it shows a message and keeps the
                    // page open.
                    case WPFMessageBoxResult.No:
                        if (Apply() == false)
                        {
                            // Data cannot be stored
                            ErrorBox.ShowInformation(_rm, 19004);
                            return false;
                        }
                        break;
                    case WPFMessageBoxResult.Cancel:
                    // Cancel and any other result keep the page open.
                    default:
                        return false;
                }
            }

            // Only ValuesChanged is detached here; clearing both lists makes the next ActivateWPF
            // build a fresh tab set instead of adding to this one.
            foreach (var tabPage in _tabPages)
            {
                tabPage.ValuesChanged -= OnValuesChanged;
            }

            _tabPages.Clear();
            ProgramConfigTabList.Clear();
            return true;
        }

        #endregion

        #region properties

        public new LocalizerClass localizer
        {
            get { return base.localize; }
        }

        /// <summary>
        /// Raises a change notification on every set, even when the value is unchanged.
        /// </summary>
        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                _isDirty = value;
                OnPropertyChanged("IsDirty");
            }
        }

        /// <summary>
        /// Also sets IsDirty to the same value, so a restart-relevant change counts as a change,
        /// and clearing this flag clears IsDirty too.
        /// </summary>
        public bool IsDirtyRestart
        {
            get { return _isDirtyRestart; }
            set
            {
                _isDirtyRestart = value;
                IsDirty = value;
                OnPropertyChanged("IsDirtyRestart");
            }
        }

        public ObservableCollection<ObberaTabItem> ProgramConfigTabList { get; private set; }
 
        public List<IProgramConfigViewModel> TabPages
        {
            get { return _tabPages; }
            set { _tabPages = value; }
        }

        #endregion
        
        #region PreviewPage

        public override string PreviewHeader(string applicationName)
        {
            return localize["Preview.Configuration.Header"];
        }

        /// <summary>
        /// Builds Help1, a space, Help2, a line break and Help3.
        /// </summary>
        public override string PreviewText(string applicationName)
        {
            StringBuilder content = new StringBuilder(localize["Preview.Configuration.Help1"]);
            content.Append(" ");
            content.Append(localize["Preview.Configuration.Help2"]);
            content.Append(System.Environment.NewLine);
            content.Append(localize["Preview.Configuration.Help3"]);
            return content.ToString();
        }

        public override ImageSource PreviewImage(string applicationName)
        {
            // Tries an image named after the application first (PreviewConfiguration followed by
            // applicationName and .png); if creating that bitmap throws, the generic
            // PreviewConfiguration.png is returned instead.
            Uri oUri = new Uri("pack://application:,,,/Obbera.Modules.ProgramSettings;component/images/PreviewConfiguration" + applicationName + ".png", UriKind.RelativeOrAbsolute);
            try
            {
                return new BitmapImage(oUri);
            }
            catch
            {
                return new BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.ProgramSettings;component/images/PreviewConfiguration.png", UriKind.RelativeOrAbsolute));
            }

        }
        #endregion

        private void OnValuesChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        private void OnValuesChangedRestart(object sender, EventArgs e)
        {
            IsDirtyRestart = true;
        }

        /// <summary>
        /// Stores the index and forwards it to every current tab page; before ActivateWPF fills the
        /// list, it only stores the value.
        /// </summary>
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                _selectedIndex = value;
                foreach (var tabPage in _tabPages)
                {
                    tabPage.SelectedIndex = value;
                }
                OnPropertyChanged("SelectedIndex");
            }
        }
        #region IRequiresModulMetadata Members

        /// <summary>
        /// Must be called before ActivateWPF for the initial-page tab to receive the metadata.
        /// </summary>
        public void SetModuleMetadata(IEnumerable<ModulInfo> moduleMetadata)
        {
            _arrayModuls = moduleMetadata;
        }

        #endregion
    }
}
