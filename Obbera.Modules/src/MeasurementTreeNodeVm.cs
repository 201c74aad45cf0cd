/*
 * Wraps one archive node as a tree item and builds the same wrapper for every child, so one
 * constructor call creates a whole subtree. During construction the node's type is looked up in
 * the explorer description, from the PC explorer or the current device explorer depending on the
 * device flag. That type decides which special parameter lists are shown and which rename, cut,
 * paste, copy and remove entries are visible. Command lists are filled once at construction, and
 * all editing commands are left out in read-only mode. Collection changes in the business tree
 * keep the child wrappers in step, and leaving edit mode asks the explorer to autosave.
 */
#region using

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Commands;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.VM;
using Obbera.Framework.Archive.VM.Interfaces;
using Obbera.Modules.EasyClimateSpecialParameterLists;
using Obbera.Modules.Explorer;
using Obbera.Modules.Interfaces;
using Obbera.Base.StructureDescription;

#endregion

namespace Obbera.Modules
{
	public class MeasurementTreeNodeVm : ArchiveNodeVm
	{
		#region Properties

		List<ICmndVm> _addCommands;
		List<ICmndVm> _frameworkCommands;
		List<ICmndVm> _customerNodeCommands;

		bool _isEditable;
		/// <summary>
		/// True only for the wrapper created by outside code; every child built here passes false,
		/// so the root-only add restrictions apply to the top node alone.
		/// </summary>
		bool _isRootNode;
		IArchiveExplorer _archiveExplorer;
		/// <summary>
		/// Chooses the current device explorer instead of the PC explorer wherever an explorer is
		/// needed.
		/// </summary>
		bool _isDeviceVM;
		bool _isSdCard;
		readonly bool _readOnlyMode; 
		private ILocalizationDispatcher _localizationDispatcher;
		/// <summary>
		/// Assigned only in CreateParameterGroup; InitializeParameterGroups passes it to every
		/// special list, so it holds whatever value parameter group creation last supplied.
		/// </summary>
		private IResourceResolver _resourceResolver;

		private ResourceManager _rm;
		/// <summary>
		/// When true, MeasurementParameterGroups shows the base groups; each group handled in
		/// InitializeParameterGroups overwrites it, so the node-type case of the last group
		/// decides.
		/// </summary>
		bool _useDefaultParameterGroups; 

		/// <summary>
		/// Stays InvalidNode when no explorer or explorer description is available.
		/// </summary>
		readonly NodeType _nodeType;
		/// <summary>
		/// Structure node whose type equals _nodeType; null means no rule is known, and then every
		/// context entry is shown.
		/// </summary>
		Node _node;
		List<IParameterGroupVm> _specialParameterGroups;
		CollectionView _specialParameterGroupsView;
		#endregion

		/// <summary>
		/// Created on first use in InitializeRemoveCommand and wrapped by this node's framework
		/// remove entry.
		/// </summary>
		private MarkedRemoveCmnd RemoveCmnd { get; set; }

		#region CTOR

		/// <summary>
		/// Initializes a new instance of the <see cref="MeasurementTreeNodeVm"/> class.
		/// </summary>
		/// <param name="archiveNode">The archive node.</param>
		public MeasurementTreeNodeVm(ResourceManager rm, IArchiveNode archiveNode, IArchiveExplorer archiveExplorer, bool isDeviceVM, bool isRootNode, bool isSdCard, bool readOnlyMode,ILocalizationDispatcher localizationDispatcher)
			: base(archiveNode, false, localizationDispatcher)
		{
			_isSdCard = isSdCard;
			_readOnlyMode = readOnlyMode;
			// _archiveExplorer is still null at this point, so GetExplorer in the setter returns
			// null and no autosave runs; if this ran after that assignment, every constructed node
			// would request an autosave.
			IsEditable = false;
			IsSelected = false;
			RemoveCmnd = null; 
			_archiveExplorer = archiveExplorer;
			_isDeviceVM = isDeviceVM;
			_isRootNode = isRootNode;
			_localizationDispatcher = localizationDispatcher;
            _nodeType = NodeType.InvalidNode;
			_rm = rm;

			_node = null;
			IExplorer explorer = GetExplorer();

            if (explorer != null && explorer.ExplorerDescription != null)
            {
                _nodeType = explorer.ExplorerDescription.GetNodeType(archiveNode);
                if (explorer.ExplorerDescription.StructureDescription.RootDescription != null && explorer.ExplorerDescription.StructureDescription.RootDescription.Nodes != null)
                {
                    // The loop has no break, so if several root nodes share the type, the last one
                    // is kept.
                    foreach (var node in explorer.ExplorerDescription.StructureDescription.RootDescription.Nodes)
                    {
                        if (node.Type == _nodeType)
                        {
                            _node = node;
                        }
                    }
                }
                else
                {
                    _node = null;
                }
            }
			// Must run after _nodeType is known, because its switch depends on it; the command
			// setup below also needs the explorer fields assigned above.
			InitializeParameterGroups(archiveNode);  
			InitializeCommands(archiveNode);

			UIHelper.ReplaceDefaultGuid(archiveNode);
			// Each child constructor builds its own children in turn, so the full subtree is
			// created here; children are never root and inherit the SD card and read-only flags.
			CreateChildNodes(archiveNode, archiveExplorer, isDeviceVM);

			// Business-level marking and selection changes are forwarded as property change
			// notifications, so bound views refresh.
			archiveNode.IsMarkedChanged += archiveNode_IsMarkedChanged;
			archiveNode.IsSelectedChanged += archiveNode_IsSelectedChanged;
		}

		/// <summary>
		/// Builds _specialParameterGroups from the base ParameterGroups according to node type. For
		/// a result node whose groups have orders 0, 1 and 2, the list becomes one RltParamListVM
		/// that holds both the rectangle and the circle list, followed by a plain ParameterGroupVm.
		/// With no groups at all, the flag keeps its default of false, so the empty special view is
		/// shown.
		/// </summary>
		private void InitializeParameterGroups(IArchiveNode archiveNode)
		{
			RltParamListVM rltParamList = null;
			_specialParameterGroups = new List<IParameterGroupVm>(); 
			foreach (IParameterGroupVm item in this.ParameterGroups)
			{
				switch (_nodeType)
				{
                    // Both minute-series types and the measurement node get one program list per
                    // group, with all three flags true.
                    case NodeType.MeasurementIstLocalMinuteSeries1:
                    case NodeType.MeasurementIstInternalMinuteSeries1:
					case NodeType.MeasurementNode:
                        _specialParameterGroups.Add(new MeasuringProgramParamListVM(item.BusinessGroup, _localizationDispatcher, _resourceResolver, true, true, true));
						_useDefaultParameterGroups = false;
						break;
                    case NodeType.MeasurementList:
						// Order 0 becomes the measuring-point list; any other order becomes the
						// geo list.
						if (item.BusinessGroup.Order == 0)
						{
							_specialParameterGroups.Add(new MeasuringPointParamListVM(item.BusinessGroup, _localizationDispatcher, _resourceResolver));
						}
						else
						{
							_specialParameterGroups.Add(new EasyClimateGeoParamListVM(item.BusinessGroup, _localizationDispatcher, _resourceResolver));
						}
						_useDefaultParameterGroups = false;
						break;
					case NodeType.MeasurementResultNode:
						// Orders 0 and 1 fill the rectangle and circle parts of a single shared
						// list; an order above 3 adds nothing but still turns off the default
						// groups.
						if (item.BusinessGroup.Order == 0)
						{
							rltParamList = CreateRltList(archiveNode, rltParamList, item);
							if (rltParamList != null)
							{
								rltParamList.RectangleParamListVM = new RltRectangleParamListVM(item.BusinessGroup, _localizationDispatcher, _resourceResolver);
							}
						}
						else if (item.BusinessGroup.Order == 1)
						{
							rltParamList = CreateRltList(archiveNode, rltParamList, item);
							if (rltParamList != null)
							{
								rltParamList.CircleParamListVM = new RltCircleParamListVM(item.BusinessGroup, _localizationDispatcher, _resourceResolver);
							}
						}
						else if (item.BusinessGroup.Order == 2)
						{
							_specialParameterGroups.Add(new ParameterGroupVm(item.BusinessGroup, _localizationDispatcher, _resourceResolver));
						}
						else if (item.BusinessGroup.Order == 3)
						{
							_specialParameterGroups.Add(new MeasuringProgramParamListVM(item.BusinessGroup, _localizationDispatcher, _resourceResolver, false, true, true));
						}
						_useDefaultParameterGroups = false;
						break;
                    case NodeType.MeasuringProgramNode1:
                        // Order 0 becomes the program list with its last flag false, order 1 the
                        // activity list, and every other order the clothing isolation list.
                        if (item.BusinessGroup.Order == 0)
                        {
                            _specialParameterGroups.Add(new MeasuringProgramParamListVM(item.BusinessGroup, _localizationDispatcher, _resourceResolver, true, true, false));
                        }
                        else if (item.BusinessGroup.Order == 1)
                        {
                            _specialParameterGroups.Add(new PmvActivityParamListVM(item.BusinessGroup, _localizationDispatcher, _resourceResolver));
                        }
                        else
                        {
                            _specialParameterGroups.Add(new PmvClothIsolationParamListVM(item.BusinessGroup, _localizationDispatcher, _resourceResolver)); 
                        }
                        _useDefaultParameterGroups = false;
                        break;
					// Any other node type falls back to the base parameter groups.
					default:
						_useDefaultParameterGroups = true;
						break;
				}
			}
			_specialParameterGroupsView = new CollectionView(_specialParameterGroups);
		}

		/// <summary>
		/// Returns the existing list unchanged. On the first call it creates one bound to the PC or
		/// device explorer and appends it to _specialParameterGroups, so orders 0 and 1 share one
		/// entry in whatever order they arrive.
		/// </summary>
		private RltParamListVM CreateRltList(IArchiveNode archiveNode, RltParamListVM rltParamList, IParameterGroupVm item)
		{
            if (rltParamList == null)
            {
                Obbera.Modules.Interfaces.IExplorer explorer = null;
                if (_isDeviceVM)
                {
                    explorer = _archiveExplorer.CurrentDeviceExplorer;
                }
                else
                {
                    explorer = _archiveExplorer.PcExplorer;
                }
                rltParamList = new RltParamListVM(explorer, archiveNode, item.BusinessGroup, _localizationDispatcher, _resourceResolver);
                _specialParameterGroups.Add(rltParamList);
            }
			return rltParamList;
		}

		private void archiveNode_IsSelectedChanged()
		{
			RaisePropertyChanged("IsSelected");
		}

		private void archiveNode_IsMarkedChanged()
		{
			RaisePropertyChanged("IsMarked");
		}

		    
		/// <summary>
		/// Besides creating a plain group view model, stores the dispatcher and resolver that
		/// InitializeParameterGroups later reuses for the special lists. Groups must therefore be
		/// created through this override before that method runs.
		/// </summary>
		protected override IParameterGroupVm CreateParameterGroup(
			IParameterGroup parameterGroup,
			ILocalizationDispatcher localizationDispatcher,
			IResourceResolver resourceResolver)
		{
			_localizationDispatcher = localizationDispatcher;
			_resourceResolver = resourceResolver; 
			return new ParameterGroupVm(parameterGroup, localizationDispatcher, resourceResolver);
		}

		#endregion

		#region private methods

		

		private void CreateChildNodes(IArchiveNode archiveNode, IArchiveExplorer archiveExplorer, bool isDeviceVM)
		{
            // Clearing first means a repeated call replaces the child wrappers instead of
            // duplicating them.
            m_childrenCollection.Clear();
			MeasurementTreeNodeVm newChild;
			foreach (var childNode in archiveNode.Children)
			{
				newChild = new MeasurementTreeNodeVm(_rm, childNode, archiveExplorer, isDeviceVM, false, _isSdCard, _readOnlyMode, _localizationDispatcher);
				base.AddChild(newChild);
			}
		}

		/// <summary>
		/// Initializes the commands.
		/// </summary>
		void InitializeCommands(IArchiveNode archiveNode)
		{
			IExplorer explorer = GetExplorer();

			// The three lists are created even in read-only mode, so the bound properties never
			// return null; in that mode they simply stay empty.
			_addCommands = new List<ICmndVm>();
			_frameworkCommands = new List<ICmndVm>();
			_customerNodeCommands = new List<ICmndVm>();

			// Context commands are set up first; in read-only mode only copy is created there.
			InitializeContextCommands(archiveNode);

			// Add, custom and remove entries all change the archive, so they are skipped in
			// read-only mode.
			if (!_readOnlyMode)
			{
				InitializeAddChildCommands(archiveNode, explorer);
				InitializeCustomerNodeCommands(archiveNode);
				InitializeRemoveCommand(archiveNode, explorer);
			}
		}

		/// <summary>
		/// Adds a framework remove entry only when the node itself supports removal. The entry
		/// wraps a MarkedRemoveCmnd over the explorer's whole business tree rather than this node's
		/// own remove command.
		/// </summary>
		private void InitializeRemoveCommand(IArchiveNode archiveNode, IExplorer explorer)
		{
			if (archiveNode.RemoveCommand != null && explorer != null)
			{
                if (RemoveCmnd == null)
                {
                    RemoveCmnd = new MarkedRemoveCmnd(explorer.FrameworkTreeViewModel.BusinessTree);
                }
				ICmndVm removeCommandVm = new RemoveCmndVm(RemoveCmnd, _localizationDispatcher);
				_frameworkCommands.Add(removeCommandVm);
			}
		}

		private void InitializeContextCommands(IArchiveNode archiveNode)
		{
			if (!_readOnlyMode)
			{
				// In read-only mode these four stay null, and only copy is created.
				ContextRemove = new RemoveCmndVm(archiveNode.RemoveCommand, _localizationDispatcher);
				ContextPaste = new PasteCmndVm(archiveNode.PasteCommand, _localizationDispatcher);
				ContextCut = new CutCmndVm(archiveNode.CutCommand, _localizationDispatcher);
				ContextRename = new RenameCmdVm(new RenameCmnd(_rm, archiveNode, this), _localizationDispatcher);
			}
			ContextCopy = new CopyCmndVm(archiveNode.CopyCommand, _localizationDispatcher);
		}

		private void InitializeCustomerNodeCommands(IArchiveNode archiveNode)
		{
			// The paste-from-PC and paste-from-device commands are filtered out here because
			// CopyMarkedNodesFromPCTree and CopyMarkedNodesFromDeviceTree expose them separately.
			ICustomNodeCommandDescription pastePcNodesCommand = GetPastePcNodesCommandDescription();
			ICustomNodeCommandDescription pasteDeviceNodesCommand = GetPasteDeviceNodesCommandDescription();
			foreach (ICustomNodeCmnd item in archiveNode.CustomCommands)
			{
				if (!item.Description.Equals(pastePcNodesCommand) && !item.Description.Equals(pasteDeviceNodesCommand))
				{
					_customerNodeCommands.Add(new CustomNodeCmndVm(item, _localizationDispatcher));
				}
			}
		}

		private void InitializeAddChildCommands(IArchiveNode archiveNode, IExplorer explorer)
		{
            // An add command is listed only when both the node-type check and the root-node check
            // pass; without an explorer description no add commands are offered.
            if (explorer != null && explorer.ExplorerDescription != null)
            {
                foreach (var cmd in archiveNode.AddCommands)
                {
                    var allowed = AddChildCommandFilter.IsAllowedNodeCommand(explorer, cmd);
                    var isCommandAllowedForCurrentNode = IsAllowedCommandForCurrentNode(explorer, cmd);
                    if (isCommandAllowedForCurrentNode)
                    {
                        if (allowed)
                        {
                            _addCommands.Add(new AddCmndVm(cmd, _localizationDispatcher));
                        }
                    }
                }
            }
		}

        /// <summary>
        /// Only root wrappers are restricted: an SD card root may not add data or device SD card
        /// nodes, and any other root may not add measurement files. Non-root nodes accept every
        /// command.
        /// </summary>
        private bool IsAllowedCommandForCurrentNode(IExplorer explorer, IAddCmnd command)
        {
            IObberaArchiveNodeDescription measurementNodeDes = null;
            if (_isRootNode)
            {
                IArchiveNodeDescription dataDesc = AddChildCommandFilter.GetFrameworkNodeDescription(ref measurementNodeDes, explorer, NodeType.DataNode);

                IArchiveNodeDescription MeasurementSdCard = AddChildCommandFilter.GetFrameworkNodeDescription(ref measurementNodeDes, explorer, NodeType.DeviceSdCard);
                IArchiveNodeDescription MeasurementFileDesc = AddChildCommandFilter.GetFrameworkNodeDescription(ref measurementNodeDes, explorer, NodeType.MeasurementFile);

                if (_isSdCard)
                {
                    if (command.NodeDescription == dataDesc ||
                        command.NodeDescription == MeasurementSdCard)
                    {
                        return false;
                    }
                }

                if (!_isSdCard)
                {
                    if (command.NodeDescription == MeasurementFileDesc)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

		/// <summary>
		/// Returns null without an archive explorer; otherwise returns the current device explorer
		/// for device wrappers and the PC explorer for all others.
		/// </summary>
		private IExplorer GetExplorer()
		{
			IExplorer explorer = null;

		    if (_archiveExplorer == null)
			{
				return null;
			}

			if (_isDeviceVM)
			{
				explorer = _archiveExplorer.CurrentDeviceExplorer;
			}
			else
			{
				explorer = _archiveExplorer.PcExplorer;
			}

			return explorer;
		}
		#endregion

		/// <summary>
		/// Keeps child wrappers in step with the business node's children. Each added business
		/// child gets a new non-root wrapper that uses the archive's localization dispatcher; each
		/// removed one is matched to its wrapper through GetChild and dropped if found. Other
		/// actions only lead to HandleValidityChange, which runs after every change.
		/// </summary>
		protected override void BusinessChildren_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
		    if (e.Action == NotifyCollectionChangedAction.Add)
		    {
		        foreach (IArchiveNode businessChild in e.NewItems)
		        {
		            base.AddChild(new MeasurementTreeNodeVm(_rm, businessChild, _archiveExplorer, _isDeviceVM, false, _isSdCard,
		                _readOnlyMode, _archiveExplorer.Archive.LocalizationDispatcher));
		        }
		    }

		    if (e.Action == NotifyCollectionChangedAction.Remove)
		    {
		        foreach (IArchiveNode businessChild in e.OldItems)
		        {
		            IArchiveNodeVm child = base.GetChild(businessChild);
		            if (child != null)
		            {
		                base.RemoveChild(child);
		            }
		        }
		    }

		    HandleValidityChange();
		}

		#region Measurement specific parameter lists (currentlty only for easyclimate and rlt)
		/// <summary>
		/// Returns the base groups when the last processed group fell to the default case,
		/// otherwise the special view built at construction.
		/// </summary>
		public CollectionView MeasurementParameterGroups
		{
			get
			{
				if (_useDefaultParameterGroups)
				{
					return base.ParameterGroups;
				}
				return _specialParameterGroupsView;
			}
		}
		#endregion
		#region CONTEXT MENU 

		public RemoveCmndVm ContextRemove { get; set; }

		public CopyCmndVm ContextCopy { get; set; }

		public CutCmndVm ContextCut { get; set; }

		public PasteCmndVm ContextPaste { get; set; }

        public ICmndVm ContextRename { get; set; }

		/// <summary>
		/// Collapses the whole context menu when none of its entries would be visible.
		/// </summary>
		public Visibility VisibilityContextAll
		{
			get
			{
                if (VisibilityContextCopy == Visibility.Visible ||
                    VisibilityContextCut == Visibility.Visible ||
                    VisibilityContextPaste == Visibility.Visible ||
                    VisibilityContextRemove == Visibility.Visible ||
                    VisibilityContextRename == Visibility.Visible)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
			}
		}

        /// <summary>
        /// Each of these getters shows its entry when no structure node matched; otherwise it
        /// follows the node's permission and hides the entry in read-only mode.
        /// </summary>
        public Visibility VisibilityContextRename
        {
            get
            {
                if (_node == null || (_node.IsRenameAllowed && !_readOnlyMode))
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }
		public Visibility VisibilityContextRemove
		{
			get
			{
                // Remove needs both general removability and permission to remove a single node.
                if (_node == null || (_node.IsRemoveable && _node.IsSingleNodeRemoveAllowed && !_readOnlyMode))
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed; 
			}
		}

		public Visibility VisibilityContextPaste
		{
			get
			{
                if (_node == null || (_node.IsPasteAllowed && !_readOnlyMode))
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
			}
		}

		public Visibility VisibilityContextCut
		{
			get
			{
                if (_node == null || (_node.IsCutAllowed && !_readOnlyMode))
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
			}
		}

		public Visibility VisibilityContextCopy
		{
			get
			{
				// Copy is the only entry that read-only mode does not hide, matching
				// InitializeContextCommands, which always creates it.
				if (_node == null || _node.IsCopyAllowed)
				{
					return Visibility.Visible;
				}
				return Visibility.Collapsed;
			}
		}
		#endregion

		#region context command lists
		public List<ICmndVm> AddChildCommands
		{
			get
			{
				return _addCommands;
			}
		}

		public List<ICmndVm> FrameworkCommands
		{
			get
			{
				return _frameworkCommands;
			}
		}

		public List<ICmndVm> CustomerNodeCommands
		{
			get
			{
				return _customerNodeCommands;
			}
		}

		/// <summary>
		/// Returns the node's custom command for pasting marked nodes from the PC tree, or null
		/// when its description cannot be resolved.
		/// </summary>
		public ICustomNodeCmnd CopyMarkedNodesFromPCTree
		{
			get
			{
				ICustomNodeCommandDescription pastePcNodesCommand = GetPastePcNodesCommandDescription();
				if (pastePcNodesCommand != null)
				{
					return base.ArchiveNode.GetCustomCommand(pastePcNodesCommand);
				}
				return null;
			}
		}
        /// <summary>
        /// Any missing step (explorer, its command descriptions, the matching node description or
        /// that description's command descriptions) yields null.
        /// </summary>
        private ICustomNodeCommandDescription GetPastePcNodesCommandDescription()
        {
            ICustomNodeCommandDescription pastePcNodesCommand = null;
            IExplorer explorer = GetExplorer();
            if (explorer != null && explorer.FrameworkCommandDescriptions != null)
            {
                IObberaArchiveNodeDescription description = GetObberaArchiveNodeDescription(explorer);
                if (description != null && description.FrameworkCommandDescriptions != null)
                {
                    pastePcNodesCommand = description.FrameworkCommandDescriptions.PastePcNodesCommandDescription;
                }
            }
            return pastePcNodesCommand;
        }

		public ICustomNodeCmnd CopyMarkedNodesFromDeviceTree
		{
			get
			{
                ICustomNodeCommandDescription pasteDeviceNodesCommand = GetPasteDeviceNodesCommandDescription();
                // Unlike the PC variant, this also returns null when the node has no custom
                // commands at all.
                if (pasteDeviceNodesCommand != null &&  base.ArchiveNode.CustomCommands.Count() > 0)
                {
                    return base.ArchiveNode.GetCustomCommand(pasteDeviceNodesCommand);
                }
                return null;
			}
		}

        private ICustomNodeCommandDescription GetPasteDeviceNodesCommandDescription()
        {
            ICustomNodeCommandDescription pasteDeviceNodesCommand = null;
            IExplorer explorer = GetExplorer();
            if (explorer != null && explorer.FrameworkCommandDescriptions != null)
            {
                IObberaArchiveNodeDescription description = GetObberaArchiveNodeDescription(explorer);
                if (description != null && description.FrameworkCommandDescriptions != null)
                {
                    pasteDeviceNodesCommand = description.FrameworkCommandDescriptions.PasteDeviceNodesCommandDescription;
                }
            }
            return pasteDeviceNodesCommand;
        }

        /// <summary>
        /// Linear search for the entry whose framework description is the same as this node's; the
        /// first match wins, and null is returned when there is none.
        /// </summary>
        private IObberaArchiveNodeDescription GetObberaArchiveNodeDescription(IExplorer explorer)
        {
            foreach (var description in explorer.ExplorerDescription.ObberaArchiveNodeDescriptions)
            {
                if (ArchiveNode.Description == description.Value.FrameworkNodeDescription)
                {
                    return description.Value;
                }
            }
            return null;
        }
		#endregion

		#region node selection stuff

		/// <summary>
		/// Every set to false, even when the value is already false, asks the explorer to autosave;
		/// setting true only raises the notification.
		/// </summary>
		public bool IsEditable
		{
			get
			{
				return _isEditable;
			}
			set
			{
				_isEditable = value;
				// Speichern
				if (!value)
				{
					IExplorer explorer = GetExplorer();
					if (explorer != null)
					{
						explorer.AutoSave();
					}
				}

				RaisePropertyChanged("IsEditable");
			}
		}

		/// <summary>
		/// A click on an already selected node starts inline editing; clicks while the node is not
		/// selected do nothing here.
		/// </summary>
		public void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			if (IsSelected)
			{
				// Start editing
				IsEditable = true;
			}
		}

		private bool _NoDataChange;
		/// <summary>
		/// Plain flag without change notification, so bindings do not see updates made after they
		/// read it.
		/// </summary>
		public bool NoDataChange
		{
			get { return _NoDataChange; }
			set { _NoDataChange = value; }
		}
		#endregion
	}
}
