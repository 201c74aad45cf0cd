/*
 * Backs the general program settings page. It seeds a shared field list from the stored
 * configuration and the current UI language, builds the radio and check items bound to those
 * fields, and lists the allowed cultures with flag images. Every field change passes through
 * Fields_PropertyChanged, which reports the edit and, when the OS-language choice flips, reports
 * that a restart is needed. Apply writes the fields back to the configuration and the UI language;
 * Deactivate detaches the field handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obbera.Base;
using Obbera.Base.Localization;
using Obbera.DataAccess.Interfaces;
using Obbera.DB;
using System.Windows.Media;
using Common.Logging;
using System.Windows;
using System.Globalization;
using Obbera.Modules.ProgramSettings.Properties;
using System.Windows.Media.Imaging;
using System.Collections.ObjectModel;
using System.Collections;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    class TabPageAutoUpdateViewModel : ProgramConfigViewModel
    {
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        private System.Resources.ResourceManager _rm;

        /// <summary>
        /// Shared store of "True"/"False" string flags keyed by name; all list items below read and
        /// write it, and Apply reads its values back.
        /// </summary>
        private FieldList _fields = new FieldList();
        private ObservableCollection<LanguageRow> _Languages = new ObservableCollection<LanguageRow>();

        private ListItemList _ShowOnlyIcons = new ListItemList();

        private ListItemList _AutoUpdates;
        private ListItemList _demoInstrument;
        private string _LanguageEnabled;

        private LanguageRow _SelectedItem;

        private ListItemList _LanguageSelects;

        private IDatabase _database;

        private string _HelpText;
        public TabPageAutoUpdateViewModel(IDatabase database)
            : base(ResourceHandler.GetResourceManager())
        {
            this._rm = localize.ResourceManager;
            Database = database;

            Config db = new Config(Database);
            // The two display radios get opposite seeds from one stored flag and share the group
            // name ShowIconsAndText; Apply stores only the ShowOnlyIcons field.
            _fields.AddField("ShowOnlyIcons", db.ShowOnlyIcons ? "True" : "False");
            ShowOnlyIcons.Add(new ListRadioItem("Label.ShowOnlyIcons.Text", "ShowOnlyIcons", "ShowIconsAndText", this._rm, _fields, true));

            _fields.AddField("ShowIconsAndText", (!db.ShowOnlyIcons) ? "True" : "False");
            ShowOnlyIcons.Add(new ListRadioItem("Label.ShowIconsAndText.Text", "ShowIconsAndText", "ShowIconsAndText", this._rm, _fields, true));

            //Language
            int MyLanguage = (int)Obbera.Base.Localization.UILanguage.LCID;
            // LCID 0 means follow the operating system language; any other value is a chosen
            // language, which enables the language list.
            if (MyLanguage == 0)
            {
                LanguageEnabled = "False";
            }
            else
            {
                LanguageEnabled = "True";
            }
            _LanguageSelects = new ListItemList();
            _fields.AddField("LanguageOS", (MyLanguage == 0) ? "True" : "False");
            LanguageSelects.Add(new ListRadioItem("Label.LanguageOS.Text", "LanguageOS", "LanguageOS", this._rm, _fields, true));
            _fields.AddField("LanguageUser", (MyLanguage != 0) ? "True" : "False");
            LanguageSelects.Add(new ListRadioItem("Label.LanguageUser.Text", "LanguageUser", "LanguageOS", this._rm, _fields, true));

            var availableCultures = CultureInfo.GetCultures(CultureTypes.AllCultures);

            foreach (CultureInfo x in availableCultures)
            {
                // Names are compared in upper case, so entries in the allowed set must be upper
                // case to match; LCID 9 is kept even when it is absent from the set.
                string abrv = x.Name.ToUpperInvariant();

                if (!Localize.AllowedCultures.Contains(abrv.ToUpperInvariant()))
                {
                    // filter out all languages which are not supported by our users
                    if (x.LCID != 9) // 9 = EN
                    {
                        continue;
                    }
                }

                ImageSource img = null;
                // A missing or unloadable flag is only logged at info level; the row is still
                // added, with a null Image.
                try
                {
                    img = new BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.ProgramSettings;component/flags/" + x.EnglishName + ".png", UriKind.RelativeOrAbsolute));
                }
                catch (Exception e)
                {
                    Log.Info(m => m(e.Message));
                }
                var row = new LanguageRow(x.DisplayName, x.NativeName, x.LCID, img);

                Languages.Add(row);

                // The LCID 9 row is the fallback selection. Any row whose LCID equals the stored
                // language replaces it, wherever that row appears, so the fallback stays selected
                // only when no row matches.
                if ((this.SelectedItem == null) && (x.LCID == 9))
                {
                    this.SelectedItem = row;
                }
                if (MyLanguage == x.LCID)
                {
                    this.SelectedItem = row;
                }
            }

            // The handler is subscribed after the language radios are seeded, so it does not
            // handle any notification from adding those fields; fields added below may reach it.
            _fields.PropertyChanged += Fields_PropertyChanged;

            AutoUpdates = new ListItemList();
            DemoInstrument = new ListItemList();

            _fields.AddField("AutoUpdate", db.AutoUpdateCheck.ToString());
            _fields.AddField("DemoInstrument", db.HasDemoInstrument.ToString());

            AutoUpdates.Add(new ListCheckItem("Label.AutoUpdate.Text", "AutoUpdate", this._rm, _fields));
            DemoInstrument.Add(new ListCheckItem("Label.UseDemoInstrument.Text", "DemoInstrument", this._rm, _fields));
            // The view is created last and given this view model as DataContext, so every bound
            // list already exists when bindings resolve.
            ObberaTabItem = new TabPageAutoUpdate();
            ObberaTabItem.DataContext = this;
        }

        /// <summary>
        /// Any field change reports ValuesChanged. LanguageEnabled is kept opposite to LanguageOS;
        /// when the two agree, LanguageEnabled is flipped and a restart is reported. Example:
        /// starting from LCID 0, LanguageEnabled is "False"; once LanguageOS reads "False", it
        /// becomes "True" and ValuesChangedRestart fires once, while later edits that leave
        /// LanguageOS unchanged fire only ValuesChanged.
        /// </summary>
        private void Fields_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnValuesChanged();

            if ((_fields.GetField("LanguageOS") == "True") && (LanguageEnabled == "True"))
            {
                LanguageEnabled = "False";
                OnValuesChangedRestart();
            }
            else if ((_fields.GetField("LanguageOS") == "False") && (LanguageEnabled == "False"))
            {
                LanguageEnabled = "True";
                OnValuesChangedRestart();
            }
        }

        public ListItemList AutoUpdates
        {
            get { return _AutoUpdates; }
            set { _AutoUpdates = value; OnPropertyChanged("AutoUpdates"); }
        }

        public ListItemList DemoInstrument
        {
            get { return _demoInstrument; }
            set { _demoInstrument = value; OnPropertyChanged("DemoInstrument"); }
        }

        public bool AllowDemoInstrument
        {
            get
            {
                // The demo instrument is offered only when the Windows user domain name equals
                // this fixed value; Apply also requires this before storing HasDemoInstrument.
                return Environment.UserDomainName == "DEVCCC";
            }
        }

        /// <summary>
        /// Returns 0 when following the OS, otherwise the selected row's LCID; it also returns 0
        /// when nothing is selected.
        /// </summary>
        private int GetLCID()
        {
            int lang = 0;
            if (_fields.GetField("LanguageOS") == "True")
            {
                lang = 0;
            }
            else if (SelectedItem != null)
            {
                lang = SelectedItem.LCID;
            }
            return lang;
        }

        public override bool Apply()
        {
            // Each value is assigned on a new Config over the page's database. The UI language is
            // set last, and Apply always reports success.
            Config config = new Config(Database);
            config.AutoUpdateCheck = (_fields.GetField("AutoUpdate") == "True");

            config.HasDemoInstrument = _fields.GetField("DemoInstrument") == "True" && (AllowDemoInstrument);
            config.ShowOnlyIcons = _fields.GetField("ShowOnlyIcons") == "True";

            Obbera.Base.Localization.UILanguage.LCID = GetLCID();
            return true;
        }

        public override bool Deactivate()
        {
            // After this call, field edits no longer raise ValuesChanged or ValuesChangedRestart;
            // the handler is added only in the constructor, so it is not re-attached.
            _fields.PropertyChanged -= Fields_PropertyChanged;
            return true;
        }


        public string LanguageEnabled
        {
            get { return _LanguageEnabled; }
            set { _LanguageEnabled = value; OnPropertyChanged("LanguageEnabled"); }
        }

        public IEnumerable<LanguageRow> SortedLanguages
        {
            get
            {
                // Rebuilt on each read from Languages and ordered by the Language display name; it
                // raises no change notification of its own.
                return from g in Languages orderby g.Language select g;
            }
        }

        public ObservableCollection<LanguageRow> Languages
        {
            get { return _Languages; }
            set { _Languages = value; OnPropertyChanged("Languages"); }
        }

        public LanguageRow SelectedItem
        {
            get { return _SelectedItem; }
            set { _SelectedItem = value; OnPropertyChanged("SelectedItem"); }
        }

        public ListItemList LanguageSelects
        {
            get { return _LanguageSelects; }
            set { _LanguageSelects = value; OnPropertyChanged("LanguageSelects"); }
        }


        public ListItemList ShowOnlyIcons
        {
            get { return _ShowOnlyIcons; }
            set { _ShowOnlyIcons = value; OnPropertyChanged("ShowOnlyIcons"); }
        }

        public IDatabase Database
        {
            get
            {
                return _database;
            }
            set
            {
                _database = value;
            }
        }

        public void OnLanguageSelectionChanged()
        {
            // Only signals that a restart is needed; Apply reads the chosen row from SelectedItem
            // when it runs.
            OnValuesChangedRestart();
        }

        public string HelpText
        {
            get
            {
                // Always read from the resources through the localizer indexer.
                return localize["Infobox.AutoUpdate.Text"];
            }
            set
            {
                _HelpText = value; OnPropertyChanged("HelpText"); 
            }

        }
    }


}
