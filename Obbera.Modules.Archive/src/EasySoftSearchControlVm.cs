/*
 * View model behind the archive search panel, layered on SearchControlVm. Typed text becomes
 * SimpleSearchText, which clears old results and writes the expression into the archive tree's
 * search settings. The Return key or SearchCmnd then runs EasySoftSearchCmnd, which fills the
 * results from the simple query, or from the filters while the extended search is open. Choosing a result, from the list or by stepping with SelectNext, sets
 * SelectedArchiveNode, which opens it through HandleDoubleClick and raises SearchResultSelected.
 * Two flags keep the simple and extended search modes from being active together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows.Controls;
using System.Resources;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Media.Effects;

using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Search;
using Obbera.Framework.Archive.BL.Interfaces.Commands;
using Obbera.Framework.Archive.VM.Interfaces.Search;

using Obbera.Modules.Explorer;


namespace Obbera.Modules.Archive
{
    using Obbera.Framework.Archive.VM.Search;
    using Obbera.Framework.Archive.VM;
    using Obbera.Framework.Archive.BL.Interfaces;
    using Obbera.Modules.Interfaces;
    using System.Windows;

    /// <summary>
    /// Extended viewmodel for searching within EasySoft
    /// </summary>
    public class EasySoftSearchControlVm : SearchControlVm, ILocalizeSupport
    {
        #region Variables
        protected string _simpleSearchText = "";
        private SearchResultNodeVm _selectedArchiveNode;

        private bool _IsExtendedSearchActive;
        private bool _IsSimpleSearchEnabled;

        #endregion Variables


        #region constructor
        public EasySoftSearchControlVm(IArchiveTree businessTree, IExplorer iExplorer, ILocalizationDispatcher localizationDispatcher)
            : base(businessTree, localizationDispatcher)
        {
            _selectedArchiveNode = null;
            _simpleSearchText = "";
            _IsSimpleSearchEnabled = true;

            ExplorerInterface = iExplorer;

            SelectedSearchIndex = 0;

            // The command gets this instance so it can read the expression and switch the search
            // mode. StaticTextCmndVm wraps it for binding with localized text.
            EasySoftSearchCmnd searchCmnd = new EasySoftSearchCmnd(businessTree, this);
            _searchCmnd = new StaticTextCmndVm(searchCmnd, localizationDispatcher);
            // Uses the same resource base name as ResourceHandler but creates its own
            // ResourceManager.
            Localizer = new LocalizerClass(new ResourceManager("Obbera.Modules.Archive.Obbera.Modules.Archive", typeof(EasySoftSearchControlVm).Assembly));
        }

        #endregion constructor

        /// <summary>
        /// These properties hand back the base class members unchanged, so the view can bind to
        /// them through this type.
        /// </summary>
        public List<ISearchResultNodeDescriptionVm> AllResultNodeDescriptions
        {
            get
            {
                return base.AllResultNodeDescriptions;
            }
        }

        public string LabelTextFilters
        {
            get
            {
                return Localizer.ResourceManager.GetString("Search.Label.Filter");
            }
        }

        public string LabelTextResultDescription
        {
            get
            {
                return Localizer.ResourceManager.GetString("Search.Label.TextResult");
            }
        }


        public ObservableCollection<INodeFilterVm> NodeFilters
        {
            get
            {
                return base.NodeFilters;
            }
        }

        public StaticTextCmndVm SearchCmnd
        {
            get
            {
                return _searchCmnd;
            }
        }

        protected StaticTextCmndVm _searchCmnd;

        public ObservableCollection<ISearchResultNodeVm> SearchResults
        {
            get
            {
                return base.SearchResults;
            }
        }

        public ISearchResultNodeDescriptionVm SelectedResultNodeDescription
        {
            get
            {
                return base.SelectedResultNodeDescription;
            }
            set
            {
                base.SelectedResultNodeDescription = value;
            }
        }



        #region Visibility Property
        public Visibility Visibility
        {
            get
            {
                return base.Visibility;
            }
            set
            {
                base.Visibility = value;
            }
        }
        #endregion Visibility Property

        /// <summary>
        /// An empty box does not overwrite SimpleSearchText, yet the command still runs and returns
        /// early when its own expression is empty. The sender must be a TextBox.
        /// </summary>
        public void OnPreviewKeyUp(object sender, KeyEventArgs e)
        {
            // begin the search after enter has been pressed within the search textbox
            if (e.Key == Key.Return)
            {
                string strTextBox = ((TextBox)sender).Text;
                if (strTextBox.Length > 0)
                {
                    SimpleSearchText = strTextBox;
                }

                SearchCmnd.Execute(null);
            }
        }

        public SearchResultNodeVm SelectedArchiveNode
        {
            get { return _selectedArchiveNode; }
            // A non-null node is opened as if it had been double-clicked. SearchResultSelected is
            // raised on every assignment, including null.
            set
            {
                _selectedArchiveNode = value;
                if (_selectedArchiveNode != null)
                {
                    //this will fix some exchanges
                    SelectedArchiveNode.HandleDoubleClick();
                }
                if (SearchResultSelected != null)
                    SearchResultSelected(this, new PropertyChangedEventArgs("SearchResultSelected"));
            }
        }

        public IExplorer ExplorerInterface { get; set; }

        //starts inactive
        public bool IsExtendedSearchActive
        {
            get { return _IsExtendedSearchActive; }
            set
            {
                _IsExtendedSearchActive = value;
                OnPropertyChanged("IsExtendedSearchActive");
            }
        }
        public LocalizerClass localize
        {
            get
            {
                return Localizer;
            }
        }

        public LocalizerClass Localizer { get; set; }

        public int SelectedSearchIndex { get; set; }

        public string SimpleSearchText
        {
            get
            {
                return _simpleSearchText;
            }
            set
            {
                // On a change the selection is cleared first, which raises SearchResultSelected,
                // and then the results are emptied. The new text goes into the tree's settings,
                // where EasySoftSearchCmnd builds its query from, so ExplorerInterface must be set
                // by then.
                if (_simpleSearchText != value)
                {
                    SelectedArchiveNode = null;
                    SearchResults.Clear();

                    _simpleSearchText = value;
                    ExplorerInterface.ObberaFrameworkArchiveTree.Search.Settings.SimpleSearchExpression = value;
                    OnPropertyChanged("SimpleSearchText");
                }
            }
        }

        public event PropertyChangedEventHandler SearchResultSelected;

        #region expand and collapse events
        /// <summary>
        /// Both handlers match the routed-event signature.
        /// </summary>
        public void ExtendedSearchExpanded(object sender, System.Windows.RoutedEventArgs e)
        {
            IsExtendedSearchActive = true;
            IsSimpleSearchEnabled = false;
        }

        public void ExtendedSearchCollapsed(object sender, System.Windows.RoutedEventArgs e)
        {
            IsExtendedSearchActive = false;
            IsSimpleSearchEnabled = true;
        }

        public bool IsSimpleSearchEnabled
        {
            get { return _IsSimpleSearchEnabled; }
            set
            {
                _IsSimpleSearchEnabled = value;
                OnPropertyChanged("IsSimpleSearchEnabled");
            }
        }

        #endregion expand and collapse events

        /// <summary>
        /// Steps to the next result and wraps around. With 3 results and SelectedSearchIndex 2, the
        /// index becomes 3, is out of range and resets to 0. When nothing is selected, the step
        /// restarts at the first result. SelectedSearchIndex changes only here, so picking an item
        /// in the list does not move where the next step lands. An item that is not a
        /// SearchResultNodeVm leaves the selection null.
        /// </summary>
        public void SelectNext()
        {
            if (SearchResults.Count > 0)
            {
                SelectedSearchIndex = SelectedSearchIndex + 1;

                if (SelectedArchiveNode == null || SelectedSearchIndex < 0 || SelectedSearchIndex >= SearchResults.Count)
                {
                    SelectedSearchIndex = 0;
                }

                SelectedArchiveNode = SearchResults[SelectedSearchIndex] as SearchResultNodeVm;
            }
        }

        /// <summary>
        /// Takes the first newly selected item; a plain deselection clears the selection.
        /// </summary>
        public void ResultListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                SelectedArchiveNode = e.AddedItems[0] as SearchResultNodeVm;
            }
            else
            {
                SelectedArchiveNode = null;
            }
        }
        #region PropertyChangedEventHandler

        // Raised through the base class's event, the one the view subscribes to.
        protected virtual void OnPropertyChanged(string propertyName)
        {
            RaisePropertyChanged(propertyName);
        }
        #endregion PropertyChangedEventHandler
    }

}
