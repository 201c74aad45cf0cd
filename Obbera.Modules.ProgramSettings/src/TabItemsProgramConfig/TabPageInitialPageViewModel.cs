/*
 * Lets the user choose and order favorite modules for the start page and writes that choice back
 * to the Config store. The constructor fills Modules from the top-level modules and wraps it in a
 * view. FillFavorites then loads up to 32 numbered favorite slots from config, SetGrayAvailable
 * flags which modules are already favorites, and OnSelectedFavoritesChanged sets the initial
 * button states. The add, delete, move and default handlers change Favorites, refresh the flags
 * and button states, and call OnValuesChanged. Apply writes Favorites back in list order as slots
 * 1..Count and deletes the database rows of any higher slots that are still set.
 */
using System.Collections.Generic;
using System.Windows.Media;
using Common.Logging;
using System;
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.Windows.Forms;
using System.Windows.Media.Imaging;

using Obbera.Base;
using Obbera.DataAccess.Interfaces;
using Obbera.DB;
using Obbera.Modules.Interfaces;


namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    internal class TabPageInitialPageViewModel : ProgramConfigViewModel
    {
        /// <summary>
        /// Module descriptors passed in. The constructor builds the choosable list from them, and
        /// FillFavorites looks up stored favorite indexes in the full set, not only in Modules.
        /// </summary>
        IEnumerable<ModulInfo> _arrayModuls;
        IDatabase _database;
        /// <summary>
        /// Created once over _database in the constructor; FillFavorites reads the favorite slots
        /// through it and Apply writes them.
        /// </summary>
        Config _config;
        ProgramType _programType;
        
        ObservableCollection<_moduleList> _Modules;
        public ObservableCollection<_moduleList> Modules
        {
            get { return _Modules; }
            set { _Modules = value; OnPropertyChanged("Modules"); }
        }
        
        /// <summary>
        /// One row shown in either list. Index is the module's Index and is the key that matches
        /// favorites to modules. Rows raise no change notifications of their own.
        /// </summary>
        public class _moduleList
        {
            ImageSource _Image;
            public ImageSource Image
            {
                get { return _Image; }
                set { _Image = value; }
            }

            string _Text;
            public string Text
            {
                get { return _Text; }
                set { _Text = value; }
            }

            string _Description;
            public string Description
            {
                get { return _Description; }
                set { _Description = value; }
            }

            int _Index;
            public int Index
            {
                get { return _Index; }
                set { _Index = value; }
            }

            /// <summary>
            /// Set by SetGrayAvailable to 0 when the module is already a favorite and to 1
            /// otherwise; the constructor always starts rows at 0.
            /// </summary>
            int _Visibility;
            public int Visibility
            {
                get { return _Visibility; }
                set { _Visibility = value; }
            }

            public _moduleList(ImageSource img, string text, string description, int index, int visiblity)
            {
                _Text = text;
                _Image = img;
                _Description = description;
                _Index = index;
                _Visibility = visiblity;
            }

        }

        ObservableCollection<_moduleList> _Favorites;
        public ObservableCollection<_moduleList> Favorites
        {
            get { return _Favorites; }
            set { _Favorites = value; OnPropertyChanged("Favorites"); }
        }

        /// <summary>
        /// Walks slots 1..32 in order, reading FavoriteIndexN with default "0"; a 0 marks an empty
        /// slot and is skipped. Each non-zero index adds a new row for every module in _arrayModuls
        /// with that Index, labelled from FavoriteDescriptionN. Example: slots 1="5", 2="0", 3="7"
        /// give Favorites [5, 7], so gaps collapse. A stored value that is not numeric makes
        /// Convert.ToInt32 throw.
        /// </summary>
        void FillFavorites()
        {
            // Cleared first so that a reload from OnDefaultClicked replaces the old list instead
            // of appending to it.
            Favorites.Clear();
            for (int i = 1; i <= 32; i++)
            {
                var index = Convert.ToInt32(_config.getValue("FavoriteIndex" + i, "0"));
                if (index != 0)
                {
                    foreach (var mi in _arrayModuls)
                    {

                        if (index == mi.Index)
                        {
                            var img = mi.ImgSource;
                            var text = _config.getValue("FavoriteDescription" + i, String.Empty);
                            _moduleList entry = new _moduleList(img, mi.Name, text, index, 0);
                            Favorites.Add(entry);
                        }
                    }
                }
            }
            // A fresh view is built on every fill, and the setter raises the change notification
            // so bindings switch to the new view.
            FavoritesCollection = new ListCollectionView(Favorites);
            FavoritesCollection.Refresh();
        }

        ListCollectionView _FavoritesCollection;
        public ListCollectionView FavoritesCollection
        {
            get { return _FavoritesCollection; }
            set { _FavoritesCollection = value; OnPropertyChanged("FavoritesCollection"); }
        }


        /// <summary>
        /// Bound button states. AddOneEnabled is recomputed by OnSelectedItemsChanged; the other
        /// three are recomputed by OnSelectedFavoritesChanged.
        /// </summary>
        bool _AddOneEnabled;
        public bool AddOneEnabled
        {
            get { return _AddOneEnabled; }
            set { _AddOneEnabled = value; OnPropertyChanged("AddOneEnabled"); }
        }
        bool _DeleteOneEnabled;
        public bool DeleteOneEnabled
        {
            get { return _DeleteOneEnabled; }
            set { _DeleteOneEnabled = value; OnPropertyChanged("DeleteOneEnabled"); }
        }
        bool _UpEnabled;
        public bool UpEnabled
        {
            get { return _UpEnabled; }
            set { _UpEnabled = value; OnPropertyChanged("UpEnabled"); }
        }
        bool _DownEnabled;
        public bool DownEnabled
        {
            get { return _DownEnabled; }
            set { _DownEnabled = value; OnPropertyChanged("DownEnabled"); }
        }

        ListCollectionView _ModulesCollection;
        public ListCollectionView ModulesCollection
        {
            get { return _ModulesCollection; }
            set { _ModulesCollection = value; OnPropertyChanged("ModulesCollection"); }
        }

        /// <summary>
        /// For each module, searches Favorites linearly by Index and sets Visibility to 0 if found
        /// and to 1 if not. Example: Modules [2,3,4] with Favorites [3] give [1,0,1]. It then
        /// clears Modules and re-adds the same rows in the same order. Because rows raise no
        /// property notifications, these collection changes are what make the bound list redraw the
        /// new Visibility values.
        /// </summary>
        void SetGrayAvailable()
        {
            ObservableCollection<_moduleList> newModules = new ObservableCollection<_moduleList>();

            for (int m = 0; m < Modules.Count; m++)
            {
                var moduleIndex = Modules[m].Index;
                bool found = false;
                for (int n = 0; n < Favorites.Count; n++)
                {
                    if (moduleIndex == Favorites[n].Index)
                    {
                        found = true;
                        break;
                    }
                }

                if (found)
                {
                    Modules[m].Visibility = 0;
                    newModules.Add(Modules[m]);
                }
                else
                {
                    Modules[m].Visibility = 1;
                    newModules.Add(Modules[m]);
                }
            }
            Modules.Clear();
            for (int j = 0; j < newModules.Count; j++)
            {
                Modules.Add(newModules[j]);
            }

        }

        /// <summary>
        /// Removes the current favorite through the view, which also removes it from Favorites. It
        /// then refreshes the flags so the module shows as available again.
        /// </summary>
        public void OnDeleteOneClicked()
        {
            if (Favorites.Count == 0)
                return;
            FavoritesCollection.Remove(FavoritesCollection.CurrentItem);
            SetGrayAvailable();
            
           OnValuesChanged();
        }

        /// <summary>
        /// Adds the selected Modules row object itself to Favorites, not a copy, after setting its
        /// Description to the module name. Later description edits on that favorite therefore also
        /// change the shared row. The calls that follow disable Add for this module, update the
        /// flags and mark the page changed.
        /// </summary>
        public void OnAddOneClicked()
        {
            if (Modules.Count == 0)
                return;
            _moduleList selItem = (_moduleList)ModulesCollection.CurrentItem;
            if (selItem != null)
            {
                selItem.Description = selItem.Text;
                Favorites.Add(selItem);
                OnSelectedItemsChanged();
                SetGrayAvailable();
                OnValuesChanged();
            }
        }

        /// <summary>
        /// Reloads Favorites from config after InitStartPage.Restore has acted on it, then
        /// refreshes the flags.
        /// </summary>
        public void OnDefaultClicked()
        {
            InitStartPage.Restore(_config);
            FillFavorites();
            SetGrayAvailable();
            OnValuesChanged();
        }

        /// <summary>
        /// Add is disabled when there are no modules, when Favorites already holds 8 or more
        /// entries, or when the selected module's Index is already among the favorites. The limit
        /// of 8 is checked only here, so FillFavorites can still load more than 8 from config.
        /// </summary>
        public void OnSelectedItemsChanged()
        {
            if (Modules.Count == 0)
            {
                AddOneEnabled = false;
                return;
            }
            if (Favorites.Count >= 8)
            {
                AddOneEnabled = false;
                return;
            }
            var moduleIndex = ((_moduleList)ModulesCollection.CurrentItem).Index;
            for (int i = 0; i < Favorites.Count; i++)
            {
                if (Favorites[i].Index == moduleIndex)
                {
                    AddOneEnabled = false;
                    return;
                }
            }
            AddOneEnabled = true;
        }
        /// <summary>
        /// Delete is enabled whenever any favorite exists. Up is enabled unless the current
        /// position is the first, and Down unless it is the last. Example: with 3 favorites,
        /// position 0 gives Up false and Down true, and position 2 gives Up true and Down false.
        /// </summary>
        public void OnSelectedFavoritesChanged()
        {
            if (FavoritesCollection.Count == 0)
            {
                DeleteOneEnabled = false;
                UpEnabled = false;
                DownEnabled = false;
                return;
            }
            DeleteOneEnabled = true;
            int n = FavoritesCollection.CurrentPosition;
            if (n > 0)
            {
                UpEnabled = true;
            }
            else
            {
                UpEnabled = false;
            }
            if (n < (FavoritesCollection.Count - 1))
            {
                DownEnabled = true;
            }
            else
            {
                DownEnabled = false;
            }
        }

        /// <summary>
        /// Moves the entry in Favorites at the view's current position. This relies on the view
        /// having no sort or filter, so view and source positions are the same.
        /// </summary>
        public void OnUpClicked()
        {
            int pos = FavoritesCollection.CurrentPosition;
            if (pos > 0)
            {
                Favorites.Move(pos, pos - 1);
                OnSelectedFavoritesChanged();
                OnValuesChanged();
            }
        }

        public void OnDownClicked()
        {
            int pos = FavoritesCollection.CurrentPosition;
            // True only while pos is not the last position. Example: Count 3 and pos 2 fail the
            // test, so nothing moves.
            if (FavoritesCollection.Count > pos + 1)
            {
                Favorites.Move(pos, pos + 1);
                OnSelectedFavoritesChanged();
                OnValuesChanged();
            }
        }

        /// <summary>
        /// A description cell edit is already written to the bound row, so only the changed state
        /// needs raising.
        /// </summary>
        public void OnCellChanged()
        {
            OnValuesChanged();
        }


        /// <summary>
        /// Writes Favorites in their current order as slots 1..Count, so Favorites[0] becomes
        /// FavoriteIndex1 with its description. Then, for each higher slot up to 32 that config
        /// still reports as non-zero, it deletes the Config rows for that slot. Example: 5 stored
        /// favorites reduced to 3 clear slots 4 and 5. It always returns true.
        /// </summary>
        public override bool Apply()
        {
            int n,number;
            for (n = 0; n < FavoritesCollection.Count; n++)
            {
                number = Favorites[n].Index;
                _config.setValue("FavoriteIndex" + (n + 1), number.ToString());
                _config.setValue("FavoriteDescription" + (n + 1), Favorites[n].Description);
            }
            
            int lastNumber, number2;
            for (lastNumber = FavoritesCollection.Count; lastNumber < 32; lastNumber++)
            {
                number2 = Convert.ToInt32(_config.getValue("FavoriteIndex" + (lastNumber + 1), "0"));
                if (number2 != 0)
                {
                    // Prefix made from machine name and user name. Both the plain key and this
                    // prefixed key are deleted for each stale slot.
                    string userCN = SystemInformation.ComputerName + "." + SystemInformation.UserName + ".";
                    _database.Delete("Config", "ConfigKey", ("FavoriteIndex" + (lastNumber + 1)));
                    _database.Delete("Config", "ConfigKey", ("FavoriteDescription" + (lastNumber + 1)));
                    _database.Delete("Config", "ConfigKey", (userCN) + ("FavoriteIndex" + (lastNumber + 1)));
                    _database.Delete("Config", "ConfigKey", (userCN) + ("FavoriteDescription" + (lastNumber + 1)));
                }
            }
            
            return true;
        }

        /// <summary>
        /// Order matters here: Modules and ModulesCollection must exist before FillFavorites and
        /// SetGrayAvailable. FavoritesCollection is first created inside FillFavorites, so
        /// OnSelectedFavoritesChanged has to come after it.
        /// </summary>
        public TabPageInitialPageViewModel(ProgramType programType, IDatabase database, IEnumerable<ModulInfo> arrayModuls) : base(ResourceHandler.GetResourceManager())
        {
            ImageSource img;

            _arrayModuls = arrayModuls;
            _database = database;
            _programType = programType;
            _config = new Config(_database);
            
            Modules = new ObservableCollection<_moduleList>();
            Favorites = new ObservableCollection<_moduleList>();

            foreach (var mi in _arrayModuls)
            {
                // Child modules and the module whose Index is 1 are left out of the choosable
                // list.
                if (!mi.IsChild && mi.Index != 1)
                {
                    
                    img = null;
                    
                    // Modules without an image get the packaged Config32.png. FillFavorites uses
                    // mi.ImgSource with no such fallback.
                    if (mi.ImgSource == null)
                    {
                        img = new BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.ProgramSettings;component/images/Config32.png", UriKind.RelativeOrAbsolute));
                    }
                    else
                    {
                        img = mi.ImgSource;
                    }
                        _moduleList entry = new _moduleList(img, mi.Name, "", mi.Index, 0);
                    Modules.Add(entry);
                }
            }

            ModulesCollection = new ListCollectionView(Modules);

            FillFavorites();

            SetGrayAvailable();

            OnSelectedFavoritesChanged();

            // The view is created last and given this view model as its DataContext.
            ObberaTabItem = new TabPageInitialPage();
            ObberaTabItem.DataContext = this;
        }
    }
}
