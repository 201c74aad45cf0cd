/*
 * Edits the UI language, the automatic update check, and shows the available date formats.
 * UILanguage.LCID 0 means "follow the operating system": it checks the LanguageOS radio and
 * disables the language list, while any other value checks LanguageUser and selects the matching
 * row. Changing between these modes toggles LanguageEnabled and signals that a restart is needed,
 * as do date or language selection changes. Apply stores AutoUpdateCheck and the LCID from
 * GetLCID; no date format is written here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Collections.ObjectModel;
using System.Resources;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Common.Logging;

using Obbera.Base;
using Obbera.Base.Localization;
using Obbera.DataAccess.Interfaces;
using Obbera.DB;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    internal class TabPageLanguageViewModel : ProgramConfigViewModel
    {
        ResourceManager _rm;
        IDatabase _database;
        FieldList _fields;

        /// <summary>
        /// One row of the language list; Apply stores its LCID.
        /// </summary>
        public class LanguageRow
        {
            ImageSource _Image;
            public ImageSource Image
            {
                get { return _Image; }
                set { _Image = value; }
            }

            string _Language;
            public string Language
            {
                get { return _Language; }
                set { _Language = value; }
            }

            string _NativeLanguage;
            public string NativeLanguage
            {
                get { return _NativeLanguage; }
                set { _NativeLanguage = value; }
            }

            int _LCID;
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
        /// <summary>
        /// Holds "True" or "False" as text, not a bool.
        /// </summary>
        string _listViewEnabled;

        public TabPageLanguageViewModel(IDatabase database) : base(ResourceHandler.GetResourceManager())
        {
            
            _rm = localize.ResourceManager;
            _database = database;
            Config config = new Config(_database);

            _DateFormat = new ObservableCollection<string>();

            // The list has one entry per possible date format, in the order they are defined.
            foreach (ObberaDateFormat obberaDateFormat in ObberaDateFormat.PossibleDateFormats)
            {
                _DateFormat.Add(obberaDateFormat.UserFormat);
            }

            _fields = new FieldList();
            _fields.AddField("AutoUpdate", config.AutoUpdateCheck ? "True" : "False");
            _fields.PropertyChanged += Fields_PropertyChanged;

            _LanguageSelects = new ListItemList();

            
            int userLCID = UILanguage.LCID;

            if (userLCID == 0)
                ListViewEnabled = "False";
            else
                ListViewEnabled = "True";
            LanguageEnabled = ListViewEnabled;

            _fields.AddField("LanguageOS", userLCID == 0 ? "True" : "False");
            // Both radios use the group name "LanguageOS".
            LanguageSelects.Add(new ListRadioItem("Label.LanguageOS.Text", "LanguageOS", "LanguageOS", _rm, _fields, true));

            _fields.AddField("LanguageUser", userLCID != 0 ? "True" : "False");
            LanguageSelects.Add(new ListRadioItem("Label.LanguageUser.Text", "LanguageUser", "LanguageOS", _rm, _fields, true));

            Languages = new ObservableCollection<LanguageRow>();

            var cultures = CultureInfo.GetCultures(System.Globalization.CultureTypes.AllCultures);
            foreach (CultureInfo culture in cultures)
            {
                // The name is upper-cased with '-' replaced by '_' (e.g. "de-DE" becomes "DE_DE")
                // before being tested against AllowedCultures. Cultures with LCID 9 are listed in
                // any case.
                string strCultureName = culture.Name.ToUpperInvariant().Replace('-', '_');
                if ((Localize.AllowedCultures.Contains(strCultureName.ToUpperInvariant())) || (culture.LCID == 9))
                {
                    ImageSource img = null;
                    // The flag image is looked up by the culture's English name. If loading
                    // throws, the message is logged and the row is kept with a null image.
                    try
                    {
                        img = new BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.ProgramSettings;component/flags/" + culture.EnglishName + ".png", UriKind.RelativeOrAbsolute));
                    }
                    catch (Exception ex)
                    {
                        Log.Info(m => m(ex.Message));
                    }

                    LanguageRow lr = new LanguageRow(culture.DisplayName, culture.NativeName, culture.LCID, img);
                    Languages.Add(lr);

                    // The first LCID 9 row becomes the default selection. A row matching the
                    // stored LCID then overrides it, even if it was found later.
                    if (SelectedItem == null && culture.LCID == 9)
                    {
                        SelectedItem = lr;
                    }

                    if (userLCID == culture.LCID)
                    {
                        SelectedItem = lr;
                    }
                }
            }

            ObberaTabItem = new TabPageLanguage();
            ObberaTabItem.DataContext = this;
        }

        string _LanguageEnabled;
        public string LanguageEnabled
        {
            get { return _LanguageEnabled; }
            set { _LanguageEnabled = value; OnPropertyChanged("LanguageEnabled"); }
        }
        /// <summary>
        /// Always marks the page changed. LanguageEnabled remembers the last mode, so the restart
        /// signal fires only when the OS radio actually flips, not when AutoUpdate changes.
        /// </summary>
        private void Fields_PropertyChanged(object sender, PropertyChangedEventArgs e)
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

        ListItemList _LanguageSelects;
        public ListItemList LanguageSelects
        {
            get { return _LanguageSelects; }
            set { _LanguageSelects = value; OnPropertyChanged("LanguageSelects"); }
        }

        ObservableCollection<LanguageRow> _Languages;
        public ObservableCollection<LanguageRow> Languages
        {
            get { return _Languages; }
            set { _Languages = value; OnPropertyChanged("Languages"); }
        }

        ObservableCollection<string> _DateFormat;
        public ObservableCollection<string> DateFormat
        {
            get { return _DateFormat; }
            set { _DateFormat = value; OnPropertyChanged("DateFormat"); }
        }

        /// <summary>
        /// A new sequence sorted by display name is built on every read.
        /// </summary>
        public IEnumerable<LanguageRow> SortedLanguages
        {
            get { return Languages.OrderBy(g => g.Language); }
        }

        LanguageRow _SelectedItem;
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
        /// Returns 0 when the OS radio is on; otherwise the selected row's LCID, or 0 if no row is
        /// selected.
        /// </summary>
        int GetLCID()
        {
            int lcid = 0;

            if (_fields.GetField("LanguageOS") == "True")
            {
                lcid = 0;
            }
            else
            {
                if (SelectedItem != null)
                {
                    lcid = SelectedItem.LCID;
                }                
            }
            return lcid;
        }

        /// <summary>
        /// Opens a new Config over the database and always returns true.
        /// </summary>
        public override bool Apply()
        {
            Config config = new Config(_database);
            config.AutoUpdateCheck = (_fields.GetField("AutoUpdate") == "True");

            UILanguage.LCID = GetLCID();

            

            return true;
        }

        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// A click only marks the page changed; the selected row reaches SelectedItem through
        /// binding.
        /// </summary>
        public void OnListViewClicked()
        {
            OnValuesChanged();
        }

        public override bool Deactivate()
        {
            _fields.PropertyChanged -= Fields_PropertyChanged;
            return true;
        }

        /// <summary>
        /// Date or language selection changes use the restart variant of the change signal.
        /// </summary>
        public void OnDateSelectionChanged()
        {
            OnValuesChangedRestart();
        }

        public void OnLanguageSelectionChanged()
        {
            OnValuesChangedRestart();
        }
    }
}
