/*
 * Builds the view model behind the instrument tab that offers device languages and date formats.
 * The constructor fills DateFormat from ObberaDateFormat.PossibleDateFormats and seeds a
 * FieldList with the radio pair for OS versus user language. It also builds one LanguageRow per
 * entry of PossibleLanguages and selects the row that matches the current UI LCID. The FieldList
 * change handler marks the page changed and flips LanguageEnabled when the radio choice changes,
 * and the public On... methods request a change or a restart. Apply writes the resolved LCID to
 * Localization.UILanguage, and Deactivate detaches the handler.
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
    ///    Class encapsulating all TabPageLanguageVellevia-relevant data
    /// </summary>
    internal class TabPageLanguageVelleviaViewModel : ProgramConfigViewModel
    {

        #region private-variables
        private readonly System.Resources.ResourceManager _rm;
        private IDatabase _database;
        /// <summary>
        /// Shared store of "True"/"False" strings for the radio items, read back by the change
        /// handler, GetLCID and Apply.
        /// </summary>
        private readonly FieldList _fields;
        /// <summary>
        /// String flag seeded from the stored LCID: "False" for the operating-system language (LCID
        /// 0) and "True" otherwise; the field handler does not change it.
        /// </summary>
        private string _listViewEnabled;
        private string _LanguageEnabled;
        private ListItemList _LanguageSelects;
        private ObservableCollection<LanguageRow> _Languages;
        private ObservableCollection<string> _DateFormat;
        private LanguageRow _SelectedItem;

        /// <summary>
        ///     Constructor of the class
        /// </summary>
        /// <param name="database"></param>
        public TabPageLanguageVelleviaViewModel(IDatabase database) : base(ResourceHandler.GetResourceManager())
        {
            _rm = localize.ResourceManager;
            _database = database;

            var config = new Config(_database);

            _DateFormat = new ObservableCollection<string>();
            // Formats are added in the order PossibleDateFormats yields them, using each entry's
            // UserFormat text.
            var formats = ObberaDateFormat.PossibleDateFormats;
            foreach (var df in formats)
            {
                _DateFormat.Add(df.UserFormat);
            }

            _fields = new FieldList();
            _fields.AddField("AutoUpdate", config.AutoUpdateCheck ? "True" : "False");
            // Attached before the radio fields below are added, so any change event those
            // additions raise reaches the handler.
            _fields.PropertyChanged += Fields_PropertyChanged;

            // Language
            _LanguageSelects = new ListItemList();
            {
                var lcid = Obbera.Base.Localization.UILanguage.LCID;

                if (lcid == 0)
                {
                    // Current Operating System locale
                    ListViewEnabled = "False";
                    LanguageEnabled = "False";
                }
                else
                {
                    ListViewEnabled = "True";
                    LanguageEnabled = "True";
                }

                // The two fields are complements: a stored LCID of 0 gives LanguageOS="True" and
                // LanguageUser="False", and any other LCID gives the reverse.
                _fields.AddField("LanguageOS", lcid == 0 ? "True" : "False");
                _LanguageSelects.Add(new ListRadioItem("Label.LanguageOS.Text", "LanguageOS", "LanguageOS", _rm, _fields, true));
                _fields.AddField("LanguageUser", lcid != 0 ? "True" : "False");
                _LanguageSelects.Add(new ListRadioItem("Label.LanguageUser.Text", "LanguageUser", "LanguageOS", _rm, _fields, true));

                Languages = new ObservableCollection<LanguageRow>();

                foreach (DeviceLanguage dl in PossibleLanguages)
                {
                    // Each DeviceLanguage value is used directly as an LCID. GetCultureInfo throws
                    // for an unknown one, and this call sits outside the try, so every entry of
                    // PossibleLanguages must name a culture the system knows.
                    var ci = CultureInfo.GetCultureInfo((int)dl);
                    ImageSource img = null;
                    try
                    {
                        // Flags are looked up by the culture's English name; if this throws, the
                        // message is logged at Info level and the row is kept without an image.
                        img = new BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.ProgramSettings;component/flags/" + ci.EnglishName + ".png", UriKind.RelativeOrAbsolute));
                    }
                    catch (Exception ex)
                    {
                        Log.Info(m => m(ex.Message));
                    }

                    var lr = new LanguageRow(ci.DisplayName, ci.NativeName, ci.LCID, img);
                    Languages.Add(lr);
                    // The first row with LCID 9 is the fallback selection and a row matching the
                    // stored LCID overrides it; if none matches, the fallback stays, or null if no
                    // such row exists.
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

            // Create TabPage
            ObberaTabItem = new TabPageLanguageVellevia { DataContext = this };
        }
        #endregion

        /// <summary>
        /// Builds a new array on every read, and its order sets the order in which rows are added
        /// to Languages.
        /// </summary>
        public DeviceLanguage[] PossibleLanguages
        {
            get
            {
                return new[]
                { DeviceLanguage.EnglishUS,
                  DeviceLanguage.EnglishUK,
                  DeviceLanguage.German,
                  DeviceLanguage.Dutch,
                  DeviceLanguage.DutchBE,
                  DeviceLanguage.French,
                  DeviceLanguage.Italian,
                  DeviceLanguage.Spanish,
                  DeviceLanguage.Portuguese,
                  DeviceLanguage.Swedish,
                  DeviceLanguage.Norwegian,
                  DeviceLanguage.Danish,
                  DeviceLanguage.Finnish,
                  DeviceLanguage.Japanese,
                  DeviceLanguage.Korean,
                  DeviceLanguage.Chinese,
                  DeviceLanguage.Polish,
                  DeviceLanguage.Czech,
                  DeviceLanguage.Slovak,
                  DeviceLanguage.Russian,
                  DeviceLanguage.Croatian,
                  DeviceLanguage.Hungarian,
                  DeviceLanguage.Slovenian,
                  DeviceLanguage.Serbian,
                  DeviceLanguage.Bulgarian,
                  DeviceLanguage.Romanian,
                  DeviceLanguage.Greek,
                  DeviceLanguage.Turkish
                };
            }
        }

        public string LanguageEnabled
        {
            get { return _LanguageEnabled; }
            set
            {
                _LanguageEnabled = value;
                OnPropertyChanged("LanguageEnabled");
            }
        }

        /// <summary>
        /// Any field change marks the page changed; a restart is requested only when LanguageOS and
        /// LanguageEnabled disagree, and LanguageEnabled is then flipped to agree, so the pair of
        /// events from one radio switch requests a single restart.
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

        public ListItemList LanguageSelects
        {
            get { return _LanguageSelects; }
            set { _LanguageSelects = value; OnPropertyChanged("LanguageSelects"); }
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
        public ObservableCollection<string> DateFormat
        {
            get { return _DateFormat; }
            set
            {
                _DateFormat = value;
                OnPropertyChanged("DateFormat");
            }
        }

        /// <summary>
        /// Deferred query: each enumeration sorts the current Languages by display name.
        /// </summary>
        public IEnumerable<LanguageRow> SortedLanguages
        {
            get { return from g in Languages orderby g.Language select g; }
        }

        public LanguageRow SelectedItem
        {
            get { return _SelectedItem; }
            set { _SelectedItem = value; OnPropertyChanged("SelectedItem"); }
        }

        public string ListViewEnabled
        {
            get { return _listViewEnabled; }
            set
            {
                _listViewEnabled = value;
                OnPropertyChanged("ListViewEnabled");
            }
        }


        /// <summary>
        /// Yields 0 for the operating-system language, otherwise the selected row's LCID, and 0
        /// when no row is selected.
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

        #region public-functions
        /// <summary>
        ///     Save modifications of users config if changes were saved successfully
        /// </summary>
        /// <returns>Return true if all config values could be saved successfully</returns>
        public override bool Apply()
        {
            var dbConfig = new Config(_database)
            {
                AutoUpdateCheck = _fields.GetField("AutoUpdate") == "True"
            };
            // Besides the Config built above, the language choice from GetLCID is written to
            // Localization.UILanguage, and success is always reported.
            Obbera.Base.Localization.UILanguage.LCID = GetLCID();
            return true;
        }

        /// <summary>
        /// Marks the page changed without requesting a restart, unlike the date and language
        /// selection handlers.
        /// </summary>
        public void OnListViewClicked()
        {
            OnValuesChanged();
        }

        /// <summary>
        ///     Unregisters the shared fields
        /// </summary>
        /// <returns>Returns true if the current selection can be cancelled</returns>
        public override bool Deactivate()
        {
            // unregister shared items
            _fields.PropertyChanged -= Fields_PropertyChanged;
            // After detaching, field changes no longer reach this view model; leaving the page is
            // always allowed.
            return true;
        }

        /// <summary>
        /// Changing the date format requests a restart.
        /// </summary>
        public void OnDateSelectionChanged()
        {
            OnValuesChangedRestart();
        }

        public void OnLanguageSelectionChanged()
        {
            OnValuesChangedRestart();
        }

        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Holds one language entry: the display name (also the sort key of SortedLanguages), the
        /// native name, the LCID that GetLCID returns, and a flag image that is null when loading
        /// it failed.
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
        #endregion
    }
}
