/*
 * Builds the view model behind a settings tab for the auto-update check, the demo-instrument
 * option, the icons-only toolbar and the interface language. The constructor reads the stored
 * Config and the current UI LCID. It seeds a shared FieldList with "True"/"False" strings and
 * wraps those fields in check and radio list items that the tab page binds to. The FieldList
 * change event marks the page dirty and switches LanguageEnabled between "True" and "False". Apply
 * reads the fields and the selected language row and writes them to a new Config and to
 * Localization.UILanguage, while Deactivate detaches the field handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Common.Logging;
using Obbera.Base;
using Obbera.DataAccess.Interfaces;
using ElnoRex.Interfaces;
using Obbera.DB;
using GalteDor;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{

    /// <summary>
    ///    Class encapsulating all TabPageAutoUpdate-relevant data
    /// </summary>
    internal class TabPageAutoUpdateViewModel : ProgramConfigViewModel
    {

        #region private-variables
        private readonly System.Resources.ResourceManager _rm;

        // Available Fields
        private readonly FieldList _fields = new FieldList();

        // Bind-Controls
        private ListItemList _AutoUpdates;
        private ObservableCollection<LanguageRow> _Languages = new ObservableCollection<LanguageRow>();
        private ListItemList _demoInstrument;
        /// <summary>
        /// "True" while a user-chosen language is in force and "False" while the operating-system
        /// language is; it is set in the constructor and flipped by Fields_PropertyChanged.
        /// </summary>
        private string _LanguageEnabled;
        private LanguageRow _SelectedItem;
        private ListItemList _LanguageSelects;

        private ListItemList _ShowOnlyIcons = new ListItemList();

        private IDatabase _database;

        /// <summary>
        ///     Constructor of the class
        /// </summary>
        /// <param name="database"></param>
        public TabPageAutoUpdateViewModel(IDatabase database) : base(ResourceHandler.GetResourceManager())
        {
            _rm = localize.ResourceManager;
            _database = database;

            var dbConfig = new Config(_database);

            // show only icons
            _fields.AddField("ShowOnlyIcons", dbConfig.ShowOnlyIcons ? "True" : "False");
            ShowOnlyIcons.Add(new ListRadioItem("Label.ShowOnlyIcons.Text", "ShowOnlyIcons", "ShowIconsAndText", _rm, _fields, true));
            _fields.AddField("ShowIconsAndText", !dbConfig.ShowOnlyIcons ? "True" : "False");
            ShowOnlyIcons.Add(new ListRadioItem("Label.ShowIconsAndText.Text", "ShowIconsAndText", "ShowIconsAndText", _rm, _fields, true));

            // Language
            int lcid = Obbera.Base.Localization.UILanguage.LCID;
            // An LCID of 0 stands for the operating-system language, so LanguageEnabled starts as
            // "False" and the LanguageOS radio starts checked; any other value checks LanguageUser
            // instead.
            if (lcid == 0)
            {
                // Current Operating System locale
                LanguageEnabled = "False";
            }
            else
            {
                LanguageEnabled = "True";
            }
            _LanguageSelects = new ListItemList();
            _fields.AddField("LanguageOS", lcid == 0 ? "True" : "False");
            _LanguageSelects.Add(new ListRadioItem("Label.LanguageOS.Text", "LanguageOS", "LanguageOS", _rm, _fields, true));
            _fields.AddField("LanguageUser", lcid != 0 ? "True" : "False");
            _LanguageSelects.Add(new ListRadioItem("Label.LanguageUser.Text", "LanguageUser", "LanguageOS", _rm, _fields, true));

            var cultures = CultureInfo.GetCultures(CultureTypes.AllCultures);

            foreach (var ci in cultures)
            {
                // Culture names are normalised before the lookup, so "de-AT" becomes "DE_AT" and
                // must appear in that form in Localize.AllowedCultures; the culture with LCID 9 is
                // let through regardless.
                var normalized = ci.Name.ToUpperInvariant().Replace('-', '_');
                if (Localize.AllowedCultures.Contains(normalized.ToUpperInvariant()) || ci.LCID == 9)
                {
                    ImageSource img = null;

                    try
                    {
                        // The flag image is looked up by the culture's English name, such as
                        // "German (Austria).png"; if this throws, the message is logged at Info
                        // level and the row is still added with a null image.
                        img = new BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.ProgramSettings;component/flags/" + ci.EnglishName + ".png", UriKind.RelativeOrAbsolute));
                    }
                    catch (Exception ex)
                    {
                        Log.Info(m => m(ex.Message));
                    }

                    var lr = new LanguageRow(ci.DisplayName, ci.NativeName, ci.LCID, img);
                    Languages.Add(lr);
                    // The first row with LCID 9 becomes the fallback selection; a row whose LCID
                    // equals the stored one, checked next, overrides it, and if no row matches,
                    // the fallback (or null) remains.
                    if ((SelectedItem == null) && (ci.LCID == 9))
                    {
                        SelectedItem = lr;
                    }

                    if (lcid == ci.LCID)
                    {
                        SelectedItem = lr;
                    }
                }
            }


            // register SharedFields
            _fields.PropertyChanged += Fields_PropertyChanged;

            AutoUpdates = new ListItemList();
            DemoInstrument = new ListItemList();
            // Check config for selected Content
            _fields.AddField("AutoUpdate", dbConfig.AutoUpdateCheck.ToString());
            _fields.AddField("DemoInstrument", (dbConfig).HasDemoInstrument.ToString());
            // Create Lists
            AutoUpdates.Add(new ListCheckItem("Label.AutoUpdate.Text", "AutoUpdate", _rm, _fields));
            DemoInstrument.Add(new ListCheckItem("Label.UseDemoInstrument.Text", "DemoInstrument", _rm, _fields));

            // Create TabPage
            ObberaTabItem = new TabPageAutoUpdate {DataContext = this};
        }
        #endregion


        #region private-functions
        /// <summary>
        /// Every field change marks the page as changed, but a restart is requested only when
        /// LanguageOS and LanguageEnabled disagree. For example, with a user language in force
        /// (LanguageEnabled "True"), choosing the OS radio sets LanguageOS to "True", so
        /// LanguageEnabled becomes "False" and a restart is requested; any further event from the
        /// same switch finds both in agreement and requests nothing more.
        /// </summary>
        private void Fields_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnValuesChanged();
            if (_fields.GetField("LanguageOS") == "True" && LanguageEnabled == "True")
            {
                LanguageEnabled = "False";
                OnValuesChangedRestart();
            }
            else if (_fields.GetField("LanguageOS") == "False" && LanguageEnabled == "False")
            {
                LanguageEnabled = "True";
                OnValuesChangedRestart();
            }
        }
        #endregion Private Functions

        #region public-variables

        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        ///     ListItem-List for the AutoUpdate-Checkbox
        /// </summary>
        public ListItemList AutoUpdates
        {
            get { return _AutoUpdates; }
            set
            {
                _AutoUpdates = value;
                OnPropertyChanged("AutoUpdates");
            }
        }

        /// <summary>
        ///     ListItem-List for the DemoInstrument-Checkbox
        /// </summary>
        public ListItemList DemoInstrument
        {
            get { return _demoInstrument; }
            set
            {
                _demoInstrument = value;
                OnPropertyChanged("DemoInstrument");
            }
        }

        /// <summary>
        /// Summary for the AllowDemoInstrument-Checkbox
        /// </summary>
        public bool AllowDemoInstrument
        {
            // Compares the current user's Windows domain with a fixed name using case-sensitive
            // string equality; Apply stores the demo flag as true only when this holds.
            get { return System.Environment.UserDomainName == "DEVCCC"; }
        }


        /// <summary>
        /// Returns 0 (the operating-system language) when LanguageOS is "True" and otherwise the
        /// selected row's LCID; with no row selected it also falls back to 0.
        /// </summary>
        private int GetLCID()
        {
            var lcid = 0;
            if (_fields.GetField("LanguageOS") == "True")
                lcid = 0;
            else if (SelectedItem != null)
            {
                lcid = SelectedItem.LCID;
            }
            return lcid;
        }
        #endregion

        #region public-functions
        /// <summary>
        ///     Save modifications of users config if changes were saved successfully
        /// </summary>
        /// <returns>Return true if all config values could be saved successfully</returns>
        public override bool Apply()
        {
            // A fresh Config on the current database receives the three toggles; a ticked demo
            // checkbox is stored as false unless AllowDemoInstrument holds.
            var dbConfig = new Config(_database)
            {
                AutoUpdateCheck = _fields.GetField("AutoUpdate") == "True",
                HasDemoInstrument = (_fields.GetField("DemoInstrument") == "True") && (AllowDemoInstrument),
                ShowOnlyIcons = (_fields.GetField("ShowOnlyIcons") == "True")
            };
            // The language choice is written separately through Localization.UILanguage, and the
            // method returns true without checking either write.
            Obbera.Base.Localization.UILanguage.LCID = GetLCID();
            return true;
        }

        /// <summary>
        ///     Unregisters the shared fields
        /// </summary>
        /// <returns>Returns true if the current selection can be cancelled</returns>
        public override bool Deactivate()
        {
            // unregister shared items
            _fields.PropertyChanged -= Fields_PropertyChanged;
            // Once the handler is detached, field changes no longer mark the page dirty or switch
            // LanguageEnabled; leaving the page is always allowed.
            return true;
        }
        #endregion
        #region Language

        public string LanguageEnabled
        {
            get { return _LanguageEnabled; }
            set
            {
                _LanguageEnabled = value;
                OnPropertyChanged("LanguageEnabled");
            }
        }

        public IEnumerable<LanguageRow> SortedLanguages
        {
            // Deferred LINQ query: each enumeration sorts whatever Languages holds at that moment
            // by display name.
            get { return from g in Languages orderby g.Language select g; }
        }

        public ObservableCollection<LanguageRow> Languages
        {
            get { return _Languages; }
            set
            {
                _Languages = value;
                OnPropertyChanged("Languages");
            }
        }

        public LanguageRow SelectedItem
        {
            get { return _SelectedItem; }
            set
            {
                _SelectedItem = value;
                OnPropertyChanged("SelectedItem");
            }
        }

        public ListItemList LanguageSelects
        {
            get { return _LanguageSelects; }
            set
            {
                _LanguageSelects = value;
                OnPropertyChanged("LanguageSelects");
            }
        }
        #endregion

        public ListItemList ShowOnlyIcons
        {
            get { return _ShowOnlyIcons; }
            set
            {
                _ShowOnlyIcons = value;
                OnPropertyChanged("ShowOnlyIcons");
            }
        }

        /// <summary>
        /// Replacing the database redirects later Apply calls, which build their Config from this
        /// field.
        /// </summary>
        public IDatabase Database
        {
            get { return _database; }
            set { _database = value; }
        }

        /// <summary>
        /// Choosing another row in the language list requests a restart directly, without going
        /// through the FieldList or Fields_PropertyChanged.
        /// </summary>
        public void OnLanguageSelectionChanged()
        {
            OnValuesChangedRestart();
        }

        public string HelpText
        {
            get
            {
                return localize["Infobox.AutoUpdate.Text"];
            }
            set
            {
                _HelpText = value;
                OnPropertyChanged("HelpText");
            }
        }

        private string _HelpText;
    }
}
