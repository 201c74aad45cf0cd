/*
 * Holds the search state for one archive tree: a free-text expression, the chosen result node
 * type, and one node filter per node description. The filters are built once, in the constructor.
 * ActiveNodeFilters works out on each read which of these filters apply to the chosen result type,
 * by walking that type's ancestors. The filters are shared instances, so a change made through
 * GetNodeFilter also shows in ActiveNodeFilters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Search;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.BL.Interfaces.Validators;

namespace Obbera.Framework.Archive.BL.Search
{
	public class SearchSettings : ISearchSettings
	{
		private IArchiveTreeDescription m_treeDescription;
		/// <summary>
		/// Keyed by every description in AllNodeDescriptions. A description listed twice makes Add
		/// throw, and looking up an unknown description throws KeyNotFoundException.
		/// </summary>
		private Dictionary<IArchiveNodeDescription, INodeFilter> m_nodeFilters;

		public SearchSettings(IArchiveTreeDescription treeDescription)
		{
			m_treeDescription = treeDescription;
			InitNodeFilters(treeDescription);

			// ElementAt(0) throws when the tree has no node descriptions, so at least one is
			// required.
			var firstDescription = treeDescription.AllNodeDescriptions.ElementAt(0);
			this.SelectedResultDescription = firstDescription;
		}

		private void InitNodeFilters(IArchiveTreeDescription treeDescription)
		{
			m_nodeFilters = new Dictionary<IArchiveNodeDescription, INodeFilter>();

			foreach (var nodeDescription in treeDescription.AllNodeDescriptions)
			{
				var filter = new NodeFilter(nodeDescription, treeDescription.Search.CaseSensitive);
				m_nodeFilters.Add(nodeDescription, filter);
			}
		}

		#region Implementation of ISearchSettings
		public string SimpleSearchExpression
		{
			get;
			set;
		}

		public IArchiveNodeDescription SelectedResultDescription
		{
			get;
			set;
		}

		public IEnumerable<INodeFilter> ActiveNodeFilters
		{
			get
			{
				var filterNodeDescriptions = GetFilterNodeDescriptions(SelectedResultDescription);

				List<INodeFilter> resultFilters = new List<INodeFilter>();

				foreach (var filterNodeDescription in filterNodeDescriptions)
				{
					resultFilters.Add(m_nodeFilters[filterNodeDescription]);
				}

				return resultFilters;
			}
		}

		/// <summary>
		/// Example: with ancestors Root and Folder, selected type Doc, and Folder not used in
		/// search, the list becomes Root and Doc, so only those two filters are active.
		/// </summary>
		private List<IArchiveNodeDescription> GetFilterNodeDescriptions(IArchiveNodeDescription resultNodeDescription)
		{
			var uptoRootNodeDescriptions = m_treeDescription.GetAncestorNodeDescriptions(resultNodeDescription);
			if (!uptoRootNodeDescriptions.Contains(resultNodeDescription))
			{
				uptoRootNodeDescriptions.Add(resultNodeDescription);
			}

			//Entferne alle NodeDescriptions, die nicht in der Suche verwendet werden.
			uptoRootNodeDescriptions.RemoveAll(description => { return !description.IsUsedInSearch; });

			return uptoRootNodeDescriptions;
		}

		public INodeFilter GetNodeFilter(IArchiveNodeDescription nodeDescription)
		{
			return m_nodeFilters[nodeDescription];
		}
		#endregion
	}
}
