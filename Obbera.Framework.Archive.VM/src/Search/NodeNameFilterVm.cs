/*
 * Edits a business node-name filter. The search expression passes straight through to the business
 * filter. The available search modes are wrapped once at construction for selection in the UI, and
 * choosing a mode writes its business mode back to the filter.
 */
using System.Collections.Generic;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Search;
using Obbera.Framework.Archive.VM.Interfaces.Search;

namespace Obbera.Framework.Archive.VM.Search
{
	/// <summary>
	/// A subtree filter by the name of an archive node
	/// </summary>
	public class NodeNameFilterVm : INodeNameFilterVm
	{
		/// <summary>
		/// The localization dispatcher
		/// </summary>
		private ILocalizationDispatcher m_localizationDispatcher;

		/// <summary>
		/// All possible filter modes
		/// </summary>
		private List<IStringFilterModeVm> m_allFilterModes;

		/// <summary>
		/// The selected filter mode
		/// </summary>
		private IStringFilterModeVm m_selectedFilterMode;

		/// <summary>
		/// The corresponding subtree business filter
		/// </summary>
		private INodeNameFilter m_businessFilter;

		/// <summary>
		/// Constructor
		/// </summary>
		public NodeNameFilterVm(INodeNameFilter businessFilter, 
			ILocalizationDispatcher localizationDispatcher)
		{
			m_businessFilter = businessFilter;
			m_localizationDispatcher = localizationDispatcher;
			
			m_allFilterModes = new List<IStringFilterModeVm>();
			// Modes are wrapped in business order. The wrapper whose mode is the same object as
			// the filter's current SearchMode becomes the selection, and if none matches the
			// selection stays null.
			foreach (IStringFilterMode mode in businessFilter.AllSearchModes)
			{
				IStringFilterModeVm modeVm = new StringFilterModeVm(mode, localizationDispatcher);
				m_allFilterModes.Add(modeVm);

				if (mode == businessFilter.SearchMode)
				{
					m_selectedFilterMode = modeVm;
				}
			}
		}
		#region INodeNameFilterVm Members

		/// <summary>
		/// The search expression of this filter
		/// </summary>
		public string FilterExpression
		{
			get
			{
				// No local copy is kept, so reads always reflect the business filter, and no
				// change notification is raised.
				return m_businessFilter.SearchExpression;
			}
			set
			{
				m_businessFilter.SearchExpression = value;
			}
		}

		/// <summary>
		/// All search modes that can be selected from the UI
		/// </summary>
		public List<IStringFilterModeVm> AllFilterModes
		{
			get
			{
				// The list is built once, so modes added to the business filter later do not
				// appear here.
				return m_allFilterModes;
			}
		}

		/// <summary>
		/// The selected search mode
		/// </summary>
		public IStringFilterModeVm SelectedFilterMode
		{
			get
			{
				return m_selectedFilterMode;
			}
			set
			{
				m_selectedFilterMode = value;
				// This writes the wrapper's business mode back so the filter searches with the
				// newly chosen mode; the value must be a non-null mode wrapper.
				m_businessFilter.SearchMode = value.BusinessMode;
			}
		}
		
		/// <summary>
		/// The label name
		/// </summary>
		public string Name
		{
			get
			{
				// This is a fixed localized label that does not depend on the business filter.
				return m_localizationDispatcher.GetString( "FW.ARCHIVE.Label.Name");
			}
		}

		#endregion
	}
}
