/*
 * Drives an archive tree's search panel by wrapping its search settings, search and custom
 * commands, result-type descriptions, filters and results. The constructor reads everything once
 * from the business tree's Search and Description, selects the result type named by the settings,
 * builds the filters and then subscribes to the business results. Choosing a result type stores it
 * in the settings and rebuilds the filters. Added and reset results are mirrored into an
 * observable collection, and only Visibility raises a property change.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Commands;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Search;
using Obbera.Framework.Archive.VM.Interfaces;
using Obbera.Framework.Archive.VM.Interfaces.Search;

namespace Obbera.Framework.Archive.VM.Search
{
    /// <summary>
    /// Derived classes can change how result nodes are wrapped by overriding
    /// CreateSearchResultNode.
    /// </summary>
    public class SearchControlVm : ISearchControlVm
    {
        /// <summary>
        /// The localization dispatcher
        /// </summary>
        private ILocalizationDispatcher m_localizationDispatcher;

        #region ISearchControlVm Members

        /// <summary>
        /// The command for executing a search
        /// </summary>
        private StaticTextCmndVm m_searchCmnd;
        /// <summary>
        /// This is a single wrapper, created in the constructor, around the business search
        /// command.
        /// </summary>
        public StaticTextCmndVm SearchCmnd
        {
            get
            {
                return m_searchCmnd;
            }
        }

        /// <summary>
        /// All custom commands
        /// </summary>
        private ObservableCollection<ICustomTreeCmndVm> m_customCommands;
        /// <summary>
        /// The collection is filled once in the constructor, and this class never adds or removes
        /// items afterwards.
        /// </summary>
        public IEnumerable<ICustomTreeCmndVm> CustomCmnds
        {
            get
            {
                return m_customCommands;
            }
        }
        
        /// <summary>
        /// The simple search content
        /// </summary>
        public string LabelTextSimpleSearch
        {
            get
            {
                return m_localizationDispatcher.GetString("FW.ARCHIVE.Search.Label.SimpleSearch");
            }
        }

        /// <summary>
        /// The simple search text
        /// </summary>
        public string SimpleSearchExpression
        {
            get
            {
                // This passes straight through to the business settings, with no local copy and no
                // change notification.
                return m_searchSettings.SimpleSearchExpression;
            }
            set
            {
                m_searchSettings.SimpleSearchExpression = value;
            }
        }

        /// <summary>
        /// The string "Result type"
        /// </summary>
        public string LabelTextResultDescription
        {
            get
            {
                return m_localizationDispatcher.GetString("FW.ARCHIVE.Search.Label.ResultDescription");
            }
        }

        /// <summary>
        /// The string "Results"
        /// </summary>
        public string LabelTextSearchResults
        {
            get
            {
                return m_localizationDispatcher.GetString("FW.ARCHIVE.Search.Label.Results");
            }
        }

        /// <summary>
        /// Returns all view models describing nodes that can be a search result itself
        /// </summary>
        private List<ISearchResultNodeDescriptionVm> m_allResultNodeDescriptions;
        /// <summary>
        /// The list contains only descriptions marked IsUsedInSearch, in the order of the business
        /// descriptions.
        /// </summary>
        public List<ISearchResultNodeDescriptionVm> AllResultNodeDescriptions
        {
            get
            {
                return m_allResultNodeDescriptions;
            }
        }

        /// <summary>
        /// The selected description of the Result type
        /// </summary>
        private ISearchResultNodeDescriptionVm m_selectedResultNodeDescription;
        public ISearchResultNodeDescriptionVm SelectedResultNodeDescription
        {
            get
            {
                return m_selectedResultNodeDescription;
            }
            set
            {
                // The local field is set first and the settings next, and the filters are rebuilt
                // last so that they are read after the new selection is stored in the settings.
                m_selectedResultNodeDescription = value;
                m_searchSettings.SelectedResultDescription = value.BusinessDescription;
                UpdateNodeFilters();
            }
        }

        /// <summary>
        /// The string "Filters"
        /// </summary>
        public string LabelTextFilters
        {
            get
            {
                return m_localizationDispatcher.GetString("FW.ARCHIVE.Search.Label.Filter");
            }
        }

        /// <summary>
        /// The node filters
        /// </summary>
        private ObservableCollection<INodeFilterVm> m_nodeFilters;
        /// <summary>
        /// One collection instance is kept for the object's lifetime and is only cleared and
        /// refilled, so bindings to it stay attached.
        /// </summary>
        public ObservableCollection<INodeFilterVm> NodeFilters
        {
            get
            {
                return m_nodeFilters;
            }
        }

        /// <summary>
        /// The search results
        /// </summary>
        private ObservableCollection<ISearchResultNodeVm> m_searchResults;
        /// <summary>
        /// This instance never changes; it mirrors business results from the moment the constructor
        /// subscribes.
        /// </summary>
        public ObservableCollection<ISearchResultNodeVm> SearchResults
        {
            get
            {
                return m_searchResults;
            }
        }

        /// <summary>
        /// The current visibility of this search control. Hidden by default.
        /// </summary>
        private Visibility m_bVisible = Visibility.Hidden;
        /// <summary>
        /// This starts as Hidden and is the only property here that notifies bindings when set.
        /// </summary>
        public Visibility Visibility
        {
            get
            {
                return m_bVisible;
            }
            set
            {
                m_bVisible = value;
                RaisePropertyChanged("Visibility");
            }
        }

        #endregion

        /// <summary>
        /// The corresponding search settings
        /// </summary>
        private ISearchSettings m_searchSettings;

        /// <summary>
        /// Constructor
        /// </summary>
        public SearchControlVm(IArchiveTree businessTree,
        ILocalizationDispatcher localizationDispatcher)
        {
            m_localizationDispatcher = localizationDispatcher;
            // All later reads and writes of the simple expression, the selected description and
            // the active filters go through this settings object.
            m_searchSettings = businessTree.Search.Settings;

            // Search commands
            m_searchCmnd = new StaticTextCmndVm(businessTree.Search.SearchCmnd,
                localizationDispatcher);
            m_customCommands = new ObservableCollection<ICustomTreeCmndVm>();

            foreach (ICustomTreeCmnd cmnd in businessTree.Search.CustomCmnds)
            {
                m_customCommands.Add(new CustomTreeCmndVm(cmnd, localizationDispatcher));
            }

            //all associated view models
            m_allResultNodeDescriptions = new List<ISearchResultNodeDescriptionVm>();
            // Descriptions not marked IsUsedInSearch are skipped, so they can never be offered or
            // matched as a result type.
            foreach (IArchiveNodeDescription businessDescription in 
                businessTree.Description.AllNodeDescriptions)
            {
                if (businessDescription.IsUsedInSearch)
                {
                    m_allResultNodeDescriptions.Add(
                        new SearchResultNodeDescriptionVm(businessDescription, 
                        localizationDispatcher));
                }
            }
            // This lookup needs the filtered list above, so it must follow it. Single throws an
            // InvalidOperationException unless exactly one wrapper matches, for example when the
            // settings' selected description is not marked IsUsedInSearch.
            m_selectedResultNodeDescription = 
                GetSearchResultNodeDescription(m_searchSettings.SelectedResultDescription);

            //node filters
            m_nodeFilters = new ObservableCollection<INodeFilterVm>();
            // The collection must exist before UpdateNodeFilters runs, because that method clears
            // and fills it.
            UpdateNodeFilters();

            //search result handling
            m_searchResults = new ObservableCollection<ISearchResultNodeVm>();
            // Subscribing last means only results added or reset after construction reach
            // SearchResults; results already present at that point are not copied.
            businessTree.Search.Results.CollectionChanged += 
                BusinessResults_CollectionChanged;
        }

        /// <summary>
        /// Re-creates all node filter view models from their business object counterparts
        /// </summary>
        private void UpdateNodeFilters()
        {
            // Clearing first replaces the whole filter set; the ObservableCollection raises a
            // Reset and then one Add per filter.
            m_nodeFilters.Clear();
            // Each call creates new NodeFilterVm instances, so earlier wrappers are dropped rather
            // than reused.
            foreach (INodeFilter businessFilter in m_searchSettings.ActiveNodeFilters)
            {
                m_nodeFilters.Add(new NodeFilterVm(businessFilter, m_localizationDispatcher));
            }
        }

        /// <summary>
        /// Returns the SearchResultNodeDescriptionVm whose business counterpart equals 
        /// the given IArchiveNodeDescription
        /// </summary>
        /// <param name="archiveNodeDescription"></param>
        /// <returns></returns>
        private ISearchResultNodeDescriptionVm GetSearchResultNodeDescription(
            IArchiveNodeDescription archiveNodeDescription)
        {
            return m_allResultNodeDescriptions.Where(
                (ISearchResultNodeDescriptionVm description) => 
                {
                    // Matching compares the business description objects by reference.
                    return description.BusinessDescription == archiveNodeDescription;
                }).Single();
        }

        /// <summary>
        /// Called if a result has been added to or removed from the result collection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BusinessResults_CollectionChanged(object sender, 
            NotifyCollectionChangedEventArgs e)
        {
            // Added business results are wrapped through the overridable factory and appended in
            // NewItems order; for example, two new results append two wrappers at the end.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // Only new nodes are added to the end of the collection.
                foreach (ISearchResultNode businessNode in e.NewItems)
                {
                    m_searchResults.Add(CreateSearchResultNode(businessNode, 
                        m_localizationDispatcher));
                }
            }
            // Reset clears all wrappers, while Remove, Replace and Move are not handled and leave
            // the local list unchanged.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // Only Reset is used to remove search results
                m_searchResults.Clear();
            }
        }

        #region ISuchMaskVm Members

        /// <summary>
        /// The property changed handler for notification purposes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event
        /// </summary>
        /// <param name="strPropertyName">The name of the filer that was changed.</param>
        protected void RaisePropertyChanged(string strPropertyName)
        {
            // The null check skips raising when no handler is attached.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(strPropertyName));
            }
        }

        /// <summary>
        /// This virtual method overrides the default way to create the wrapper 
        /// view model around the business object.
        /// </summary>
        /// <param name="businessNode"></param>
        /// <param name="localizationDispatcher"></param>
        /// <returns></returns>
        protected virtual SearchResultNodeVm CreateSearchResultNode(
            ISearchResultNode businessNode, 
            ILocalizationDispatcher localizationDispatcher)
        {
            // An override can return a derived result node view model; this is called once for
            // every added result.
            return new SearchResultNodeVm(businessNode, localizationDispatcher);
        }

        #endregion
    }
}
