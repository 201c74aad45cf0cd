/*
 * Backs the instrument language page. It lists the instrument's fixed set of languages as culture
 * rows with flags, the instrument's date formats, and an OS-or-user language radio pair stored in
 * a field list. Selection changes in the view arrive through the public On... methods, which
 * report a plain edit or a needed restart, while field changes pass through
 * Fields_PropertyChanged. Apply writes the auto-update flag and the UI language; Deactivate
 * detaches the field handler.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using Obbera.Base;
using System.Windows.Media;
using Obbera.DB;
using Obbera.DataAccess.Interfaces;
using Obbera.Base.Localization;
using System.Globalization;
using System.Windows.Media.Imaging;
using System;
using Common.Logging;
using Obbera.Modules.ProgramSettings.TabItemsProgramConfig;
using ElnoRex.Interfaces;
using System.Collections.ObjectModel;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    class TabPageLanguageVelleviaViewModel : ProgramConfigViewModel
    {
        /// <summary>
        /// Has the same shape as the namespace-level LanguageRow. Inside this class the simple name
        /// resolves to this nested type, so Languages and SelectedItem use it, and the two row
        /// types are not interchangeable.
        /// </summary>
        public class LanguageRow
        {
            private ImageSource _Image;
            private string _Language;
            private string _NativeLanguage;
            private int _LCID;

            public ImageSource Image
            {
                get { return _Image; }
                set { _Image = value; }
            }

            public string Language
            {
                get { return _Language; }
                set { _Language = value; }
            }

            public string NativeLanguage
            {
                get { return _NativeLanguage; }
                set { _NativeLanguage = value; }
            }

            public int LCID
            {
                get { return _LCID; }
                set { _LCID = value; }
            }

            public LanguageRow(string language, string nativelanguage, int lcid, ImageSource img)
            {
                _Language = language;
                _NativeLanguage = nativelanguage;
                _LCID = lcid;
                _Image = img;
            }
        }

        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        private System.Resources.ResourceManager _rm;
        private IDatabase _database;
        private FieldList _fields;

        private string _listViewEnabled;

        private string _LanguageEnabled;

        private ListItemList _LanguageSelects;
        private ObservableCollection<LanguageRow> _Languages;

        private ObservableCollection<string> _DateFormat;

        private LanguageRow _SelectedItem;

        public TabPageLanguageVelleviaViewModel(IDatabase database)
            : base(ResourceHandler.GetResourceManager())
        {

            this._rm = localize.ResourceManager;

            _database = database;

            Config db = new Config(_database);
            
            //Dateformat
            _DateFormat = new ObservableCollection<string>();
            // Only the user-facing format strings are kept, in the order that PossibleDateFormats
            // returns them.
            ObberaDateFormat[] df = ObberaDateFormat.PossibleDateFormats;
            foreach (var format in df)
            {
                _DateFormat.Add(format.UserFormat);
            }

            _fields = new FieldList();
            _fields.AddField("AutoUpdate", db.AutoUpdateCheck ? "True" : "False");
            // Unlike on the general page, the handler is subscribed before the language fields are
            // added, so any notification from seeding them reaches it.
            _fields.PropertyChanged += Fields_PropertyChanged;

            //Language
            _LanguageSelects = new ListItemList();
            {
                // The bare braces scope MyLanguage, so the later block can read the same value
                // again under the same name.
                int MyLanguage = (int)Obbera.Base.Localization.UILanguage.LCID;
                if (MyLanguage == 0)
                {
                    // ListViewEnabled starts as "True" only when a user language (a non-zero LCID)
                    // is stored.
                    ListViewEnabled = "False";
                    LanguageEnabled = "False";
                }
                else
                {
                    ListViewEnabled = "True";
                    LanguageEnabled = "True";
                }
                // The two radios share the group name LanguageOS and are seeded as opposites from
                // the stored LCID.
                _fields.AddField("LanguageOS", (MyLanguage == 0) ? "True" : "False");
                LanguageSelects.Add(new ListRadioItem("Label.LanguageOS.Text", "LanguageOS", "LanguageOS", this._rm, _fields, true));
                _fields.AddField("LanguageUser", (MyLanguage != 0) ? "True" : "False");
                LanguageSelects.Add(new ListRadioItem("Label.LanguageUser.Text", "LanguageUser", "LanguageOS", this._rm, _fields, true));
            }

            //Language
            Languages = new ObservableCollection<LanguageRow>();
            {
                int MyLanguage = (int)Obbera.Base.Localization.UILanguage.LCID;

                foreach (var possLanguage in PossibleLanguages)
                {
                    // Each DeviceLanguage value is used as a culture identifier. GetCultureInfo is
                    // not guarded here, so a value it rejects would throw out of the constructor.
                    var languageId = (UInt32)possLanguage;
                    CultureInfo x = CultureInfo.GetCultureInfo((int)languageId);

                    ImageSource img = null;
                    try
                    {
                        // Flag images are located by the culture's English name; a load failure is
                        // logged and leaves Image null.
                        img = new BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.ProgramSettings;component/flags/" + x.EnglishName + ".png", UriKind.RelativeOrAbsolute));
                    }
                    catch (Exception e)
                    {
                        Log.Info(m => m(e.Message));
                    }
                    var row = new LanguageRow(x.DisplayName, x.NativeName, x.LCID, img);

                    Languages.Add(row);

                    // As on the general page, LCID 9 is the fallback selection, and a row matching
                    // the stored LCID replaces it.
                    if ((this.SelectedItem == null) && (x.LCID == 9))
                    {
                        this.SelectedItem = row;
                    }
                    if (MyLanguage == x.LCID)
                    {
                        this.SelectedItem = row;
                    }
                }
            }
            ObberaTabItem = new TabPageLanguageVellevia();
            // The view is created last, with this view model as DataContext, once all collections
            // exist.
            ObberaTabItem.DataContext = this;
        }

        /// <summary>
        /// Returns the list supported languages by T480
        /// </summary>
        /// <remarks>The list will not change in implemented soft/firmware combinations</remarks>
        public DeviceLanguage[] PossibleLanguages
        {
            get
            {
                // A new array is built on each read, so a caller's changes never affect later
                // reads; its order sets the order of Languages.
                return new DeviceLanguage[]
                                      {
                                    DeviceLanguage.EN,
                                    DeviceLanguage.EN_UK,
                                    DeviceLanguage.DE,
                                    DeviceLanguage.NL,
                                    DeviceLanguage.NL_BE,
                                    DeviceLanguage.FR,
                                    DeviceLanguage.IT,
                                    DeviceLanguage.ES,
                                    DeviceLanguage.PT,
                                    DeviceLanguage.SV,
                                    DeviceLanguage.NO,
                                    DeviceLanguage.DA,
                                    DeviceLanguage.FI,
                                    DeviceLanguage.JA,
                                    DeviceLanguage.KO_KR,
                                    DeviceLanguage.CN,
                                    DeviceLanguage.PL,
                                    DeviceLanguage.CS,
                                    DeviceLanguage.SK,
                                    DeviceLanguage.RU,
                                    DeviceLanguage.HR,
                                    DeviceLanguage.HU,
                                    DeviceLanguage.SL,
                                    DeviceLanguage.HSB,
                                    DeviceLanguage.BG,
                                    DeviceLanguage.RO,
                                    DeviceLanguage.EL,
                                    DeviceLanguage.TR
                                };
            }
        }



        public string LanguageEnabled
        {
            get { return _LanguageEnabled; }
            set { _LanguageEnabled = value; OnPropertyChanged("LanguageEnabled"); }
        }

        /// <summary>
        /// Same rule as on the general page: any field change raises ValuesChanged, and when
        /// LanguageOS and LanguageEnabled agree, LanguageEnabled is flipped and
        /// ValuesChangedRestart is raised. ListViewEnabled is not touched here.
        /// </summary>
        void Fields_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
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

        public ListItemList LanguageSelects
        {
            get { return _LanguageSelects; }
            set { _LanguageSelects = value; OnPropertyChanged("LanguageSelects"); }
        }

        public ObservableCollection<LanguageRow> Languages
        {
            get { return _Languages; }
            set { _Languages = value; OnPropertyChanged("Languages"); }
        }

        public ObservableCollection<string> DateFormat
        {
            get { return _DateFormat; }
            set { _DateFormat = value; OnPropertyChanged("DateFormat"); }
        }

        public IEnumerable<LanguageRow> SortedLanguages
        {
            get
            {
                // Evaluated on each read and ordered by display name.
                return from g in Languages orderby g.Language select g;
            }
        }

        public LanguageRow SelectedItem
        {
            get { return _SelectedItem; }
            set { _SelectedItem = value; OnPropertyChanged("SelectedItem"); }
        }

        public string ListViewEnabled
        {
            get { return _listViewEnabled; }
            set { _listViewEnabled = value; OnPropertyChanged("ListViewEnabled"); }
        }

        /// <summary>
        /// Returns 0 to follow the OS; otherwise returns the selected row's LCID, or 0 when no row
        /// is selected.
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
            // Writes the AutoUpdate field through a new Config, then sets the UI language from
            // GetLCID; it always returns true.
            Config config = new Config(_database);
            config.AutoUpdateCheck = (_fields.GetField("AutoUpdate") == "True");

            Obbera.Base.Localization.UILanguage.LCID = GetLCID();
            return true;
        }

        public void OnListViewClicked()
        {
            // A list click counts as an ordinary edit, with no restart.
            OnValuesChanged();
        }

        public override bool Deactivate()
        {
            // Stops field changes from reaching the handler; the constructor is the only place it
            // is added.
            _fields.PropertyChanged -= Fields_PropertyChanged;
            return true;
        }

        public void OnDateSelectionChanged()
        {
            // Both a date choice and a language list choice report a restart rather than a plain
            // edit.
            OnValuesChangedRestart();
        }
        public void OnLanguageSelectionChanged()
        {
            OnValuesChangedRestart();
        }
    }
}
