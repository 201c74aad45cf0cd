/*
 * Wraps one archive node found by a search together with a settable selection flag. The node is
 * fixed when the wrapper is constructed.
 */
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Search;

namespace Obbera.Framework.Archive.BL.Search
{
	public class SearchResultNode : ISearchResultNode
	{
		public SearchResultNode(IArchiveNode archiveNode)
		{
			ArchiveNode = archiveNode;
		}

		#region ISearchResultNode Members

		public IArchiveNode ArchiveNode
		{
			get;
			private set;
		}

		public bool IsSelected
		{
			get;
			set;
		}

		#endregion
	}
}
