/*
 * Bundles what a search over one archive tree needs: an observable result list, the search
 * command, search settings built from the tree description, and one custom command per configured
 * entry. Everything is created in the constructor and exposed read-only, so all callers share
 * these same instances.
 */
using System.Collections.Generic;
using Obbera.Framework.Archive.BL.Interfaces.Search;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Commands;
using System.Collections.ObjectModel;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Commands;

namespace Obbera.Framework.Archive.BL.Search
{
	public class TreeSearch : ITreeSearch
	{
		private ObservableCollection<ISearchResultNode>  m_results;
		private SearchCmnd m_searchCmnd;
		private List<ICustomTreeCmnd> m_customCmnds;
		private ISearchSettings m_searchSettings;

		public TreeSearch(IArchive archive, IArchiveTree tree, IArchiveSearchDescription description)
		{
			// Starts empty and this class never adds to it. ObservableCollection notifies
			// listeners when others change its contents.
			m_results = new ObservableCollection<ISearchResultNode>();
			m_searchCmnd = new SearchCmnd(archive, tree, description.SearchCommandImageResourceType);

			m_searchSettings = new SearchSettings(tree.Description);

			InitCommands(archive, tree);
		}

		private void InitCommands(IArchive archive, IArchiveTree tree)
		{
			var desc = tree.Description;

			m_customCmnds = new List<ICustomTreeCmnd>();

			// The commands keep the order in which CustomCommands lists them in the description.
			foreach (var cmndDesc in desc.Search.CustomCommands)
			{
				m_customCmnds.Add(new CustomTreeCmnd(archive, tree, cmndDesc));	
			}			
		}

		#region ITreeSearch Members

		public ObservableCollection<ISearchResultNode> Results
		{
			get
			{
				return m_results;
			}
		}


		public IStaticTextCmnd SearchCmnd
		{
			get
			{
				return m_searchCmnd;
			}
		}

		public ISearchSettings Settings
		{
			get
			{
				return m_searchSettings;
			}
		}

		public IEnumerable<ICustomTreeCmnd> CustomCmnds
		{
			get
			{
				return m_customCmnds;
			}
		}

		#endregion
	}
}
