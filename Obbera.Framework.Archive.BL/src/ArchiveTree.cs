/*
 * Keeps exactly one root node as this tree's only child and surrounds it with the tree-wide
 * services that work on it. The constructor first loads the root from the persistency manager or
 * creates a new one. It then builds the store command and one custom command per description, and
 * builds the search last; each of these is handed this tree. Queries for unstored data, marked
 * nodes and the selected node are passed down to the root node, and validation asks the
 * description's validators. The Raise methods turn calls from commands and nodes into the public
 * events, so a store run reaches subscribers through BeforeStore and AfterStore.
 */
namespace Obbera.Framework.Archive.BL
{
    using Obbera.Framework.Archive.BL.Commands;
    using Obbera.Framework.Archive.BL.Interfaces;
    using Obbera.Framework.Archive.BL.Interfaces.Commands;
    using Obbera.Framework.Archive.BL.Interfaces.Description;
    using Obbera.Framework.Archive.BL.Interfaces.Search;
    using Obbera.Framework.Archive.BL.Search;
    using Obbera.Framework.Archive.DA.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class ArchiveTree : ArchiveNodeParent, IArchiveTree
    {
        private IArchiveTreeDescription m_description;
        private IPersistencyManager m_persistencyManager;
        private ITreeSearch m_search;
        private StoreCmnd m_storeCmnd;
        /// <summary>
        /// Holds one command per custom command description, in the description's order;
        /// GetCustomCommand searches this list.
        /// </summary>
        private List<ICustomTreeCmnd> m_customCmnds;

        /// <inheritdoc />
        public event BeforeStoreHandler BeforeStore;

        /// <inheritdoc />
        public event TreeEventHandler AfterStore;

        /// <inheritdoc />
        public event NodeEventHandler MeasurementDoubleClick;

        /// <inheritdoc />
        public event NodeEventHandler SearchResultDoubleClick;

        /// <inheritdoc />
        public event NodeEventHandler IsMarkedChanged;

        /// <inheritdoc />
        public event NodeEventHandler AfterAdd;

        /// <inheritdoc />
        public event NodeEventHandler AfterCopy;

        /// <inheritdoc />
        public event NodeEventHandler AfterCut;

        /// <inheritdoc />
        public event BeforePasteHandler BeforePaste;

        /// <inheritdoc />
        public event NodeEventHandler AfterPaste;

        /// <inheritdoc />
        public event NodeEventHandler AfterRemove;

        /// <inheritdoc />
        public event IsActiveChangedHandler IsActiveChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="ArchiveTree"/> class.
        /// </summary>
        /// <param name="archive">The archive.</param>
        /// <param name="description">The description.</param>
        /// <param name="persistencyManager">The persistency manager.</param>
        public ArchiveTree(IArchive archive, IArchiveTreeDescription description, IPersistencyManager persistencyManager)
        {
            // The fields are set before anything else because the root node, the commands and the
            // search all receive this tree while it is still being constructed.
            this.m_description = description;
            this.m_persistencyManager = persistencyManager;

            // The root node is created before the commands and the search, so the root already
            // exists when they are given the tree.
            this.InitTreeRootNode(archive, description, persistencyManager);

            this.InitCommands(archive, description, persistencyManager);

            this.m_search = new TreeSearch(archive, this, description.Search);
        }

        private void InitTreeRootNode(IArchive archive, IArchiveTreeDescription description, IPersistencyManager persistencyManager)
        {
            // Data that was loaded is marked Unchanged. Otherwise a fresh root gets the New state
            // and a name produced by the root description through the archive's localization
            // dispatcher.
            if (persistencyManager.StoredDataExists)
            {
                this.RootNode = new ArchiveRootNode(archive, this, Modification.Unchanged, persistencyManager.Load());
            }
            else
            {
                var rootNodeName = description.RootNodeDescription.GetNewNodeName(archive.LocalizationDispatcher);

                this.RootNode = new ArchiveRootNode(archive, this, Modification.New, persistencyManager.CreateRootNodeData(rootNodeName, description.RootNodeDescription.Data));
            }

            this.RootNode.IsSelected = true; // default, especially for empty archive handling
        }

        private void InitCommands(IArchive archive, IArchiveTreeDescription treeDescription, IPersistencyManager persistencyManager)
        {
            // create commands
            this.m_storeCmnd = new StoreCmnd(archive, this, persistencyManager);

            // Each custom command is created from one description; GetCustomCommand later finds it
            // by comparing against that same description object.
            this.m_customCmnds = new List<ICustomTreeCmnd>();
            foreach (var customTreeCmndDescription in treeDescription.CustomCommands)
            {
                this.m_customCmnds.Add(new CustomTreeCmnd(archive, this, customTreeCmndDescription));
            }
        }

        /// <inheritdoc />
        public IArchiveTreeDescription Description
        {
            get { return this.m_description; }
        }

        /// <inheritdoc />
        public IArchiveNode RootNode
        {
            get
            {
                // Indexes the child list directly, so reading RootNode before InitTreeRootNode has
                // set it fails on the empty list.
                return this.Children[0];
            }
            private set
            {
                // Clearing before adding keeps the new root as the only child, so Children[0]
                // always refers to the latest root.
                this.ClearChildren();
                this.AddChild(value);
            }
        }

        /// <inheritdoc />
        public bool HasUnstoredData
        {
            get
            {
                return this.RootNode.HasUnstoredData;
            }
        }

        /// <inheritdoc />
        public List<IArchiveNode> MarkedNodes
        {
            get 
            {
                // A new list is built on every read by walking down from the root, so changing the
                // returned list does not change the tree.
                List<IArchiveNode> markedNodes = new List<IArchiveNode>();
                this.RootNode.AddMarkedNodes(markedNodes);
                return markedNodes; 
            }
        }

        /// <inheritdoc />
        public void MarkAllNodes(bool bMark)
        {
            this.RootNode.MarkAllNodes(bMark);
        }

        /// <inheritdoc />
        public IArchiveNode SelectedNode
        {
            get { return this.RootNode.GetSelectedNode(); }
        }

        /// <inheritdoc />
        protected override void AddChildData(IArchiveNode child)
        {
        }

        /// <inheritdoc />
        protected override void RemoveChildData(IArchiveNode child)
        {
        }

        /// <inheritdoc />
        protected override void ClearChildrenData()
        {
        }

        /// <inheritdoc />
        public int MaxDepth
        {
            get { return m_description.MaxTreeDepth; }
        }

        /// <inheritdoc />
        public ILocalizableString ValidationError
        {
            get
            {
                // The first non-null error wins. With validators A, B and C, where A returns null
                // and B returns error X, the result is X and C is never asked. With no validators
                // the result is null.
                ILocalizableString error = null;

                foreach (var validator in this.m_description.Validators)
                {
                    if (error == null)
                    {
                        error = validator.GetError(this);
                    }
                }

                return error;
            }
        }

        /// <inheritdoc />
        public ITreeSearch Search
        {
            get { return this.m_search; }
        }

        /// <inheritdoc />
        public IPersistencyManager PersistencyManager
        {
            get { return m_persistencyManager; }
        }

        /// <inheritdoc />
        public IArchiveCmnd StoreCmnd
        {
            get
            {
                return m_storeCmnd;
            }
        }

        /// <inheritdoc />
        public IEnumerable<ICustomTreeCmnd> CustomCmnds
        {
            get { return this.m_customCmnds; }
        }

        /// <inheritdoc />
        public ICustomTreeCmnd GetCustomCommand(ICustomTreeCommandDescription description)
        {
            // Interface operands make == a reference comparison, so the same description instance
            // must be passed in. Single throws when no command, or more than one command, matches.
            return this.m_customCmnds.Where(customCommand => customCommand.Description == description).Single();
        }

        /// <inheritdoc />
        public void RaiseBeforeStore(IBeforeStoreEventArgs e)
        {
            // The null check covers the case with no subscribers. Handlers may set Cancel on the
            // arguments, and StoreCmnd reads it afterwards to decide whether to store.
            if (this.BeforeStore != null)
            {
                this.BeforeStore(e);
            }
        }

        /// <inheritdoc />
        public void RaiseAfterStore()
        {
            if (this.AfterStore != null)
            {
                // Subscribers receive the tree itself rather than a single node.
                this.AfterStore(this);
            }
        }

        /// <inheritdoc />
        public override void RaiseMeasurementDoubleClick(IArchiveNode measurementNode)
        {
            // This override, like the other overridden Raise methods, replaces a base-class hook
            // so that the notification ends in this tree's public event.
            if (this.MeasurementDoubleClick != null)
            {
                this.MeasurementDoubleClick(measurementNode);
            }
        }

        /// <inheritdoc />
        public override void RaiseSearchResultDoubleClick(IArchiveNode clickedNode)
        {
            if (this.SearchResultDoubleClick != null)
            {
                this.SearchResultDoubleClick(clickedNode);
            }
        }

        /// <inheritdoc />
        public override void RaiseTreeIsMarkedChanged(IArchiveNode node)
        {
            if (this.IsMarkedChanged != null)
            {
                this.IsMarkedChanged(node);
            }
        }

        /// <inheritdoc />
        public override void RaiseIsActiveChanged(IArchiveNode node, IParameter parameter)
        {
            if (this.IsActiveChanged != null)
            {
                this.IsActiveChanged(node, parameter);
            }
        }

        /// <inheritdoc />
        public void RaiseAfterAdd(IArchiveNode addedNode)
        {
            // Called from outside the tree, for example by the commands that hold it; each Raise
            // method only fires its event when a subscriber exists.
            if (this.AfterAdd != null)
            {
                AfterAdd(addedNode);
            }
        }

        /// <inheritdoc />
        public void RaiseAfterCopy(IArchiveNode copiedNode)
        {
            if (this.AfterCopy != null)
            {
                AfterCopy(copiedNode);
            }
        }

        /// <inheritdoc />
        public void RaiseAfterCut(IArchiveNode cutNode)
        {
            if (this.AfterCut != null)
            {
                AfterCut(cutNode);
            }
        }

        /// <inheritdoc />
        public void RaiseBeforePaste(IBeforePasteEventArgs eventArgs)
        {
            if (this.BeforePaste != null)
            {
                BeforePaste(eventArgs);
            }
        }

        /// <inheritdoc />
        public void RaiseAfterPaste(IArchiveNode pastedNode)
        {
            if (this.AfterPaste != null)
            {
                AfterPaste(pastedNode);
            }
        }

        /// <inheritdoc />
        public override void RaiseAfterRemove(IArchiveNode removedNode)
        {
            if (this.AfterRemove != null)
            {
                AfterRemove(removedNode);
            }
        }
    }
}
