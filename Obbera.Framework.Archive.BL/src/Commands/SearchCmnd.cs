/*
 * Runs a search over one tree and fills the tree's result list. Execute clears Search.Results,
 * builds a query from Search.Settings, runs it against the tree and wraps each matching node in a
 * SearchResultNode. A non-empty simple search expression selects a plain text query. Otherwise an
 * extended query is built from the selected result description and the active node filters.
 */
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Commands;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Search;
using Obbera.Framework.Archive.BL.Search;
using System.Collections.Generic;

namespace Obbera.Framework.Archive.BL.Commands
{
    public class SearchCmnd : ArchiveCmnd, IStaticTextCmnd
	{
        //---------------------------------------------------------------------
        #region Konstructoren
        //---------------------------------------------------------------------
        public SearchCmnd(IArchive archive, IArchiveTree tree, ResourceType eImageResourceType)
            : base(archive)
        {
            m_tree = tree;
            // The only setting chosen by the caller; the text, tooltip and image keys are fixed.
            ImageResourceType = eImageResourceType;
        }
		#endregion
        //---------------------------------------------------------------------

        #region Operationen
        //---------------------------------------------------------------------  
        #region Methoden
        //---------------------------------------------------------------------      
        #region IArchiveCmnd
        //---------------------------------------------------------------------
        public bool CanExecute(object parameter)
        {
            // Always enabled, even with empty settings; an empty expression then leads to the
            // extended query.
            return true;
        }
        //---------------------------------------------------------------------

        public void Execute(object parameter)
        {
            // Results are cleared before the query runs, so they never pile up across runs and
            // stay empty if building or running the query throws.
            m_tree.Search.Results.Clear();
            ISearchQuery query = CreateQuery();
            ExecuteAndCopyResults(query);
        }
        //---------------------------------------------------------------------
        #endregion
        #endregion
        #region private
        //---------------------------------------------------------------------
        private ISearchQuery CreateQuery()
        {
            ISearchQuery query = null;
            // IsNullOrEmpty treats whitespace as text, so an expression of a single space still
            // selects the simple query, and the node filters are then ignored.
            if (string.IsNullOrEmpty(m_tree.Search.Settings.SimpleSearchExpression))
            {
                query = CreateExtendedSearchQuery(m_tree);
            }
            else
            {
                query = CreateSimpleStringSearchQuery();
            }
            return query;
        }
        //---------------------------------------------------------------------

        /// <summary>
        /// The extended query of a tree's search settings; the explorer's search window builds its
        /// extended search with it too.
        /// </summary>
        public static IExtendedSearchQuery CreateExtendedSearchQuery(IArchiveTree tree)
        {
            // The query is built against the tree's description, and the result description chosen
            // in the settings is copied onto it.
            IExtendedSearchQuery extendedSearchQueryQuery = new ExtendedSearchQuery(tree.Description);
            extendedSearchQueryQuery.ResultDescription = tree.Search.Settings.SelectedResultDescription;
            foreach (INodeFilter filter in tree.Search.Settings.ActiveNodeFilters)
            {
                // Filters marked do-not-care are left out so they put no limit on the results; if
                // all filters are, the query carries no filter.
                if (!filter.IsDoNotCare)
                {
                    extendedSearchQueryQuery.SetFilter(filter.Description, filter);
                }
            }
            return extendedSearchQueryQuery;
        }
        //---------------------------------------------------------------------

        private ISearchQuery CreateSimpleStringSearchQuery()
        {
            // The three flags are always the same, so the simple search cannot be configured
            // through the settings.
            return new SimpleStringSearchQuery(m_tree.Search.Settings.SimpleSearchExpression, true, false, false);
        }
        //---------------------------------------------------------------------

        private void ExecuteAndCopyResults(ISearchQuery query)
        {
            // Results are appended in the order the query returns them, one wrapper per node.
            List<IArchiveNode> listOfResultNodes = query.Execute(m_tree);
            foreach (IArchiveNode node in listOfResultNodes)
            {
                ISearchResultNode searchResultNode = new SearchResultNode(node);
                m_tree.Search.Results.Add(searchResultNode);
            }
        }
        //---------------------------------------------------------------------

        private IArchiveTree m_tree;
        #endregion

        #region IStaticTextCmnd Members
        //---------------------------------------------------------------------
        public string Text
        {
            get
            {
                // Text, tooltip and image are constant strings, so every instance reports the same
                // three values.
                return "FW.ARCHIVE.Command.Search";
            }
        }
        //---------------------------------------------------------------------

        public string ToolTip
        {
            get
            {
                return "FW.ARCHIVE.Command.Search.ToolTip";
            }
        }
        //---------------------------------------------------------------------

        public string Image
        {
            get
            {
                return "FW.ARCHIVE.Command.Search.Icon";
            }
        }
        //---------------------------------------------------------------------
        #endregion
        //---------------------------------------------------------------------
        #endregion
        //---------------------------------------------------------------------

        #region Eigenschaften
        //---------------------------------------------------------------------
        public ResourceType ImageResourceType { get; private set; }
        #endregion
        //---------------------------------------------------------------------
    }
}
