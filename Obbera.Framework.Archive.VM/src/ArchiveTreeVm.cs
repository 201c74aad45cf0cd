/*
 * Wraps a business archive tree as the root view model, adding tree-wide validity, a validation
 * message and the tree's commands. The constructor stores the business tree, creates the search
 * control through an overridable factory, then builds the store, show-search and custom commands,
 * with show-search bound to that search control. Validity combines the base class's child validity
 * with the business tree's validation error, and HandleValidityChange publishes it. Command
 * properties return instances created once at construction.
 */
using System.Collections.Generic;
using System.Windows.Data;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Commands;
using Obbera.Framework.Archive.VM.Interfaces;
using Obbera.Framework.Archive.VM.Interfaces.Search;
using Obbera.Framework.Archive.VM.Search;

namespace Obbera.Framework.Archive.VM
{
	/// <summary>
	/// Represents a archive tree.
	/// </summary>
	public class ArchiveTreeVm : ArchiveNodeParentVm, 
								 IArchiveTreeVm
	{
		#region Constants

		/// <summary>
		///  Constant for the property IsTreeValid
		/// </summary>
		public const string IS_TREE_VALID_PROPERTY_NAME = "IsTreeValid";

		/// <summary>
		/// Constant for the property ValidationMessage
		/// </summary>
		public const string VALIDATOR_MESSAGE_PROPERTY_NAME = "ValidatorMessage";

		#endregion

		#region Fields

		/// <summary>
		/// The search dialog of this archive tree
		/// </summary>
		private ISearchControlVm m_searchControl;
		/// <summary>
		/// This is created in InitCommands from this tree and the business store command.
		/// </summary>
		private StoreCmndVm m_storeCmnd;
		/// <summary>
		/// This is bound to the search control returned by CreateSearchControl.
		/// </summary>
		private ShowSearchDialogCmndVm m_showSearchDialogCmnd;
		/// <summary>
		/// The list holds one wrapper per business custom command, in the order of the business
		/// collection.
		/// </summary>
		private List<ICustomTreeCmndVm> m_customCmnds;
		
		/// <summary>
		/// Corresponding archive node
		/// </summary>
		private IArchiveTree m_businessTree;
		#endregion
		
		#region Constructor

		/// <summary>
		/// Returns a new instance of a ArchiveTreeVm
		/// </summary>
		/// <param name="businessTree"></param>
		/// <param name="bIsManualSort"></param>
		/// <param name="localizationDispatcher"></param>
		public ArchiveTreeVm( IArchiveTree businessTree,
							  bool bIsManualSort,
							  ILocalizationDispatcher localizationDispatcher )
							 : base( businessTree, bIsManualSort, localizationDispatcher )
		{
			//call the virtual method (ArchiveTreeVm derived instances should be available in this step)
			m_businessTree = businessTree;
			// CreateSearchControl is virtual and is called from this constructor, so an override
			// runs before any derived constructor body and cannot rely on fields that constructor
			// sets. It must also run before InitCommands, which hands its result to the
			// show-search command.
			m_searchControl = CreateSearchControl(businessTree, localizationDispatcher);
			InitCommands(businessTree, m_searchControl, localizationDispatcher);
		}

		/// <summary>
		/// Creates the search control of this tree. Derived trees may provide their own search control.
		/// </summary>
		/// <param name="businessTree"></param>
		/// <param name="localizationDispatcher"></param>
		/// <returns></returns>
		protected virtual ISearchControlVm CreateSearchControl(IArchiveTree businessTree,
			ILocalizationDispatcher localizationDispatcher)
		{
			// This is the default used when a derived tree does not override the factory.
			return new SearchControlVm(businessTree, localizationDispatcher);
		}

		/// <summary>
		/// Initializes the various commands of this tree and its search mask
		/// </summary>
		/// <param name="archiveTree"></param>
		/// <param name="searchControl"></param>
		/// <param name="localizationDispatcher"></param>
		private void InitCommands(IArchiveTree archiveTree, 
			ISearchControlVm searchControl, ILocalizationDispatcher localizationDispatcher)
		{
			m_storeCmnd = new StoreCmndVm(this, archiveTree.StoreCmnd, 
				localizationDispatcher);
			m_showSearchDialogCmnd = new ShowSearchDialogCmndVm(searchControl, 
				localizationDispatcher);
			m_customCmnds = new List<ICustomTreeCmndVm>();

			// Every business custom command is wrapped; none are filtered out.
			foreach (ICustomTreeCmnd treeCmnd in archiveTree.CustomCmnds)
			{
				m_customCmnds.Add(new CustomTreeCmndVm(treeCmnd, localizationDispatcher));
			}
		}
		#endregion

		#region IArchiveTreeVm

		/// <summary>
		/// Archive v.2: returns the tree this node belongs to
		/// </summary>
		public IArchiveTree BusinessTree
		{
			get
			{
				return m_businessTree;
			}
		}

		/// <summary>
		/// Returns the child nodes as collection view in order to support sorting and grouping
		/// </summary>
		public CollectionView ArchiveNodes
		{
			get
			{
				return Children;
			}
		}

		/// <summary>
		/// Checks whether the tree is structuraly valid
		/// </summary>
		public bool IsTreeValid
		{
			get
			{
				// A tree whose children are valid is still invalid while the business tree reports
				// a validation error, because ValidatorMessage is then not null.
				return AreChildrenValid && ValidatorMessage == null;
			}
		}

		/// <summary>
		/// Returns any ValidatorMessage that belong to the selectedNode.
		/// </summary>
		public string ValidatorMessage
		{
			get
			{
				string strMessage = null;
				// The error is read fresh on each get, so the message follows the business tree's
				// current state; null means there is no error.
				ILocalizableString archiveTreeValidator = m_businessTree.ValidationError;

				if (archiveTreeValidator != null)
				{
					// The localizable error is turned into text with this tree's localization
					// dispatcher.
					strMessage = archiveTreeValidator.GetLocalizedText( LocalizationDispatcher );
				}

				return strMessage;
			}
		}

		/// <summary>
		/// Handles validity changes of the tree.
		/// </summary>
		protected override void HandleValidityChange()
		{
			// Both names are raised together because IsTreeValid depends on ValidatorMessage.
			RaisePropertyChanged(IS_TREE_VALID_PROPERTY_NAME);
			RaisePropertyChanged(VALIDATOR_MESSAGE_PROPERTY_NAME);
		}

		/// <summary>
		/// Command that stores the current tree
		/// </summary>
		public ICmndVm StoreCmnd
		{
			get
			{
				return m_storeCmnd;
			}
		}

		/// <summary>
		/// Command that shows the search dialog
		/// </summary>
		public ICmndVm ShowSearchDialogCmnd
		{
			get
			{
				return m_showSearchDialogCmnd;
			}
		}

		/// <summary>
		/// All commands that reside on this tree but cannot handled generically
		/// </summary>
		public IEnumerable<ICustomTreeCmndVm> CustomCmnds
		{
			get
			{
				return m_customCmnds;
			}
		}

		/// <summary>
		/// All commands that cannot handled generically, plus all generic commands
		/// </summary>
		public IEnumerable<ICmndVm> AllCmnds
		{
			get
			{
				// A new list is built on each read, with the custom commands first, then
				// show-search, then store; changing the returned list has no effect on the tree.
				List<ICmndVm> allCmnds = new List<ICmndVm>();
				foreach (ICustomTreeCmndVm treeCmnd in m_customCmnds)
				{
					allCmnds.Add(treeCmnd);
				}
				allCmnds.Add(m_showSearchDialogCmnd);
				allCmnds.Add(m_storeCmnd);
				return allCmnds;
			}
		}

		/// <summary>
		/// The search dialog of this archive tree
		/// </summary>
		public ISearchControlVm SearchDialog
		{
			get
			{
				return m_searchControl;
			}
		}
		#endregion
	}
}
