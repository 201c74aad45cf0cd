/*
 * Runs the archive's search. Execute takes the expression and the search mode from the search view
 * model. It then clears the previous results and builds a SimpleStringSearchQuery from the tree's
 * search settings, or, while the extended search is open, the framework's extended query from the
 * selected result type and the filters. The matches are copied into ArchiveTree.Search.Results,
 * limited to marked nodes when some nodes are marked and the root is not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Commands;

namespace Obbera.Modules.Archive
{
    using Obbera.Framework.Archive.BL.Interfaces;
    using Obbera.Framework.Archive.BL.Search;
    using Obbera.Framework.Archive.BL.Commands;
    using Obbera.Framework.Archive.BL.Interfaces.Search;

    public class EasySoftSearchCmnd : IStaticTextCmnd
    {
        protected string StrPreviousSimpleSearch { get; set; }

        public IArchiveTree ArchiveTree { get; set; }

        public EasySoftSearchControlVm SearchControlVm { get; set; }

        protected string PreviousSimpleSearch { get; set; }

        public EasySoftSearchCmnd(IArchiveTree tree, EasySoftSearchControlVm searchCtrlVm)
        {
            ArchiveTree = tree;
            SearchControlVm = searchCtrlVm;
            PreviousSimpleSearch = "";
        }

        #region ICmnd Members

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {

            string strSimpleSearchExpression = SearchControlVm.SimpleSearchExpression;
            bool isExtendedSearch = SearchControlVm.IsExtendedSearchActive;
            
            // A simple search with a null or empty expression leaves the existing results
            // untouched.
            if (!isExtendedSearch && string.IsNullOrEmpty(strSimpleSearchExpression))
            {
                return;
            }

            StrPreviousSimpleSearch = strSimpleSearchExpression;
            ArchiveTree.Search.Results.Clear();
            // The query reads its text from ArchiveTree.Search.Settings, which
            // EasySoftSearchControlVm.SimpleSearchText writes whenever the text changes. The
            // assignment below then records the expression just used.
            ISearchQuery query = CreateQuery(isExtendedSearch);
            ExecuteAndCopyResults(query);

            // store last search terms
            ArchiveTree.Search.Settings.SimpleSearchExpression = strSimpleSearchExpression;
        }
        #endregion ICmnd Members

        #region XmlArchiveCmnd

        /// <summary>
        /// Text and ToolTip return resource keys, not display text, and no image is supplied.
        /// </summary>
        public string Text
        {
            get { return "Command.Search"; }
        }

        public string ToolTip
        {
            get { return "Command.Search.ToolTip"; }
        }

        public string Image
        {
            get { return null; }
        }

        public ResourceType ImageResourceType
        {
            get { return ResourceType.None; }
        }

        #endregion XmlArchiveCmnd

        #region Private methods

        ISearchQuery CreateQuery(bool isExtendedSearch)
        {
            if (isExtendedSearch)
            {
                return SearchCmnd.CreateExtendedSearchQuery(ArchiveTree);
            }
            return CreateSimpleStringSearchQuery();
        }

        /// <summary>
        /// Alle Knoten, die der eingegebenen Zeichenfolge
        /// aus der einfachen Suche entsprechen
        /// werden zurückgegeben
        /// </summary>
        ISearchQuery CreateSimpleStringSearchQuery()
        {
            return new SimpleStringSearchQuery(ArchiveTree.Search.Settings.SimpleSearchExpression,false,true, true);
        }

      
        /// <summary>
        /// Every match is kept when the root node is marked or nothing is marked; otherwise only
        /// matches that are themselves marked are kept. For example, with 5 matches of which 2 are
        /// marked, an unmarked root and 3 marked nodes in the tree, 2 results are added. Each kept
        /// node is wrapped in a new SearchResultNode.
        /// </summary>
        void ExecuteAndCopyResults(ISearchQuery query)
        {

            // queries might rely on root children being loaded
            // e.g. when traversing through descendants of root
            List<IArchiveNode> results = query.Execute(ArchiveTree);
            bool allowAll = ArchiveTree.RootNode.IsMarked;
            // RootNode may contain up to maxint nodes, so simply copying
            // of results may fail. Filter thru IsMarked.
            // If no nodes are marked, simply add all.
            if (ArchiveTree.MarkedNodes.Count < 1)
            {
                allowAll = true; // ignores the nodes's marked states
            }
            foreach (IArchiveNode node in results)
            {
                if (allowAll || node.IsMarked)
                {
                    ISearchResultNode srn = new SearchResultNode(node);
                    ArchiveTree.Search.Results.Add(srn);
                }
            }
        }
        #endregion Private methods
    }

}
