/*
 * Models one node of an archive tree as a wrapper around persisted node data (IArchiveNodeData)
 * and its type description (IArchiveNodeDescription). The constructors build parameter groups from
 * the data. The two tree-aware constructors also build the node's commands, and a loaded node
 * builds its whole stored subtree recursively. Property setters write through to the data object,
 * move the modification state from Unchanged to Changed, and raise local events, while tree-wide
 * notifications are forwarded parent by parent up the tree. Ordering, validation, marking and
 * selection queries walk the inherited m_children list recursively.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Commands;
using Obbera.Framework.Archive.BL.Commands;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.BL.Interfaces.Validators;
using Obbera.Framework.Archive.DA.Interfaces;

namespace Obbera.Framework.Archive.BL
{
    /// <summary>
    /// A node is also a parent through the base class, so its children live in the inherited
    /// m_children list, and the overrides below mirror child changes into the persisted data.
    /// </summary>
    public class ArchiveNode : ArchiveNodeParent, IArchiveNode
    {
        #region events

        /// <summary>
        /// Raised after the new name has been written to the data and the modification state has
        /// been updated.
        /// </summary>
        public event SimplePropertyChangedHandler NameChanged;

        /// <summary>
        /// Raised when a child's name or manual sort index changes and this node's sort mode says
        /// that property affects child order.
        /// </summary>
        public event SimplePropertyChangedHandler ChildOrderChanged;

        /// <summary>
        /// Receives the old and new states; for Deleted it fires only after every child has already
        /// been set to Deleted.
        /// </summary>
        public event MofificationStateChangedHandler ModificationStateChanged;

        /// <summary>
        /// Raised on every assignment of IsSelected or IsExpanded, even when the value does not
        /// change.
        /// </summary>
        public event SimplePropertyChangedHandler IsSelectedChanged;
        public event SimplePropertyChangedHandler IsExpandedChanged;

        /// <summary>
        /// IsMarkedChanged fires on every assignment; IsRemoveSupportedChanged fires only when the
        /// stored flag actually changes.
        /// </summary>
        public event SimplePropertyChangedHandler IsMarkedChanged;
        public event SimplePropertyChangedHandler IsRemoveSupportedChanged;

        #endregion

        #region fields
        
        // member variables are initialised in appropriate constructors; therefore the compiler thinks
        // that these fields may be used uninitialised
        #pragma warning disable 0649

        private IArchiveNode m_parent;
        /// <summary>
        /// Type information for the node: allowed children, validators, sort mode, images and
        /// limits. It is assigned before any Init method runs because all of them read it.
        /// </summary>
        private IArchiveNodeDescription m_description;
        /// <summary>
        /// One wrapper per parameter group stored in m_data, kept in the data's order.
        /// </summary>
        private List<IParameterGroup> m_parameterGroups;
        /// <summary>
        /// One add command per allowed child description; CreateChild, HasAddCommand and
        /// GetAddCommand find commands here by description.
        /// </summary>
        private List<IAddCmnd> m_addCommands;
        private List<ICustomNodeCmnd> m_customCommands;
        /// <summary>
        /// The commands are created only by the two tree-aware constructors; the dummy constructor
        /// leaves all of them null.
        /// </summary>
        private IArchiveCmnd m_moveUpCmnd;
        private IArchiveCmnd m_moveDownCmnd;
        private IArchiveCmnd m_removeCommand;
        private CopyCmnd m_copyCommand;
        private CutCmnd m_cutCommand;
        private IArchiveCmnd m_pasteCommand;

        /// <summary>
        /// Persisted state: name, manual sort index, mark flag, remove flag and modification value
        /// are all stored here.
        /// </summary>
        private IArchiveNodeData m_data;

        /// <summary>
        /// Kept together with m_data.Modification; the ModificationState setter updates both.
        /// </summary>
        private IModification m_modificationState;

        /// <summary>
        /// Selection and expansion are view state held only in this object, never in m_data.
        /// </summary>
        private bool m_bIsSelected;
        private bool m_bIsExpanded;

        #pragma warning restore 0649

        #endregion

        #region 'normal' constructor (new node)

        /// <summary>
        /// Creates a brand-new node. The data object comes from the tree's persistency manager, and
        /// in a manually sorted tree the node gets an index one past its siblings' maximum, so it
        /// sorts last.
        /// </summary>
        public ArchiveNode(
            string strName, IArchive archive, IArchiveTree tree, IArchiveNode parent,
            IModification modification, IArchiveNodeDescription nodeDescription
        )
        {
            m_parent = parent;
            m_description = nodeDescription;

            // m_data must exist before ModificationState is set, because the setter writes
            // m_data.Modification.
            m_data = tree.PersistencyManager.CreateNodeData(strName, nodeDescription.Data);
            if (tree.Description.IsManualSort)
            {
                // Written straight to m_data, so no Changed transition or parent notification
                // happens. For example, sibling indexes 0, 1 and 4 give 5.
                m_data.ManualSortIndex = parent.GetNextManualSortIndex();
            }
            ModificationState = modification;

            // InitParameterGroups and InitCommands read m_description, which is why it is assigned
            // first.
            InitParameterGroups(m_data);
            InitCommands(archive, tree, nodeDescription);
        }

        #endregion

        #region 'normal' constructor (existing node from database)

        /// <summary>
        /// Wraps a node loaded from storage. Its description is looked up by the data's description
        /// key, and its stored subtree is built by InitChildren.
        /// </summary>
        public ArchiveNode(IArchive archive, IArchiveTree tree, IArchiveNode parent, IModification modification, IArchiveNodeData data)
        {
            m_parent = parent;
            m_description = tree.Description.GetNodeDescription(data.Description);
            m_data = data;
            ModificationState = modification;

            InitParameterGroups(data);
            InitCommands(archive, tree, m_description);
            // Each child runs this same constructor, so the whole stored subtree below this node
            // is built here.
            InitChildren(archive, tree, data, tree.Description);
        }

        #endregion

        #region 'Dummy' constructor (without the need to include the bigger part of the archive tree)

        /// <summary>
        /// Builds a node without tree or parent: only data, description, state and parameter groups
        /// are set. Commands stay null, and members that forward to m_parent need a parent assigned
        /// first.
        /// </summary>
        public ArchiveNode(IArchiveNodeData data, IArchiveNodeDescription description, IModification modification)
        {
            m_data = data;
            m_description = description;
            ModificationState = modification;
            InitParameterGroups(data);
        }

        #endregion

        #region custom handling of parameter groups

        /// <summary>
        /// Pairs each stored group with its description through DescriptionId and passes this node
        /// to the group as its owner. A node whose data has no groups gets an empty list.
        /// </summary>
        private void InitParameterGroups(IArchiveNodeData data)
        {
            m_parameterGroups = new List<IParameterGroup>();
            foreach (IParameterGroupData parameterGroupData in data.ParameterGroups)
            {
                IParameterGroupDescription parameterGroupDescription = 
                    m_description.GetParameterGroup(parameterGroupData.DescriptionId);
                m_parameterGroups.Add(new ParameterGroup(parameterGroupData, parameterGroupDescription, this));
            }
        }

        #endregion

        #region custom handling of all kinds of commands

        /// <summary>
        /// Each command receives this node and, where its constructor takes them, the archive and
        /// tree. Add and custom commands come from m_description.
        /// </summary>
        private void InitCommands(IArchive archive, IArchiveTree tree, IArchiveNodeDescription nodeDescription)
        {
            InitAddCommands(archive, tree);
            InitCustomCommands(archive);
            m_moveUpCmnd = new MoveUpCmnd(archive, this);
            m_moveDownCmnd = new MoveDownCmnd(archive, this);
            m_removeCommand = new RemoveCmnd(archive, tree, this);
            m_copyCommand = new CopyCmnd(archive, tree, this);
            m_cutCommand = new CutCmnd(archive, tree, this);
            m_pasteCommand = new PasteCmnd(archive, tree, this);
        }

        /// <summary>
        /// One command per custom command description, in the description's order.
        /// </summary>
        private void InitCustomCommands(IArchive archive)
        {
            m_customCommands = new List<ICustomNodeCmnd>();
            foreach (ICustomNodeCommandDescription customCommandDescription in m_description.CustomCommands)
            {
                m_customCommands.Add(new CustomNodeCmnd(archive, this, customCommandDescription));
            }
        }

        /// <summary>
        /// One command per allowed child type. An empty AllowedChildren list leaves no add
        /// commands, so CreateChild throws for every type.
        /// </summary>
        private void InitAddCommands(IArchive archive, IArchiveTree tree)
        {
            m_addCommands = new List<IAddCmnd>();
            foreach (IArchiveNodeDescription allowedChildDescription in m_description.AllowedChildren)
            {
                m_addCommands.Add(new AddCmnd(archive, tree, this, allowedChildDescription));
            }
        }

        #endregion

        #region child handling

        /// <summary>
        /// Wraps each stored child as Unchanged and recurses through the subtree. Only m_children
        /// is filled; data.Children is left untouched because it already holds these entries.
        /// </summary>
        private void InitChildren(IArchive archive, IArchiveTree root, IArchiveNodeData data, IArchiveTreeDescription rootDescription)
        {
            foreach (IArchiveNodeData childData in data.Children)
            {
                ArchiveNode child = new ArchiveNode(archive, root, this, Modification.Unchanged, childData);
                m_children.Add(child);
            }
        }

        #endregion

        #region public properties

        public IEnumerable<IParameterGroup> ParameterGroups
        {
            get
            {
                return m_parameterGroups;
            }
        }

        /// <summary>
        /// True exactly when NodeValidationErrorMessage yields a message, so each read reruns the
        /// full validation.
        /// </summary>
        public bool HasNodeValidationErrors
        {
            get
            {
                return NodeValidationErrorMessage != null;
            }
        }

        /// <summary>
        /// Returns null for deleted nodes. Otherwise the name check runs first and then validators
        /// in description order. Once a message is found, later validators are not called, so at
        /// most one error is reported.
        /// </summary>
        public ILocalizableString NodeValidationErrorMessage
        {
            get
            {
                ILocalizableString errorMessage = null;
                if (ModificationState != Modification.Deleted)
                {
                    errorMessage = GetNodeNameError();
                    foreach (IArchiveNodeValidator validator in m_description.Validators)
                    {
                        if (errorMessage == null)
                        {
                            errorMessage = validator.GetError(this);
                        }
                    }
                }
                return errorMessage;
            }
        }

        /// <summary>
        /// Counts this node if it is invalid, plus every invalid node below it, skipping deleted
        /// children and their subtrees. For example, an invalid node with one invalid and one valid
        /// child yields 2.
        /// </summary>
        public int GetNumberOfValidationErroneousDescendants()
        {
            int result = 0;
            if (HasNodeValidationErrors)
            {
                result = 1;
            }
            foreach (IArchiveNode child in ChildrenWithoutDeletedOnes)
            {
                result += child.GetNumberOfValidationErroneousDescendants();
            }
            return result;
        }

        /// <summary>
        /// Flags the name when it contains any of the description's invalid characters. A null name
        /// or a null character set never produces an error.
        /// </summary>
        private ILocalizableString GetNodeNameError()
        {
            ILocalizableString errorMessage = null;
            if (
                Name != null &&
                m_description.InvalidNameChars != null &&
                Name.IndexOfAny(m_description.InvalidNameChars) > -1
            )
            {
                errorMessage = new FrameworkString("FW.ARCHIVE.Error_InvalidCharactersInNodeName");
            }
            return errorMessage;
        }

        #endregion

        #region public members

        /// <summary>
        /// Depth, nesting, path and event forwarding all follow this reference, so reassigning it
        /// changes all of their results.
        /// </summary>
        public IArchiveNode Parent
        {
            set
            {
                m_parent = value;
            }
            get
            {
                return m_parent;
            }
        }

        /// <summary>
        /// These overrides mirror child adds, removals and clears into the persisted data's child
        /// list.
        /// </summary>
        protected override void AddChildData(IArchiveNode child)
        {
            m_data.Children.Add(child.Data);
        }

        protected override void RemoveChildData(IArchiveNode child)
        {
            m_data.Children.Remove(child.Data);
        }

        protected override void ClearChildrenData()
        {
            m_data.Children.Clear();
        }

        #endregion

        #region visible properties

        public IArchiveNodeData Data
        {
            get
            {
                return m_data;
            }
        }

        public IArchiveNodeDescription Description
        {
            get
            {
                return m_description;
            }
        }

        public string DescriptionName
        {
            get
            {
                return m_description.Name;
            }
        }

        /// <summary>
        /// Starts from the unchanged icon, so a Deleted node, or any state other than New and
        /// Changed, shows that icon.
        /// </summary>
        public string Image
        {
            get
            {
                string imageName = m_description.ImageSet.TreeIconUnchanged;
                if (ModificationState == Modification.New)
                {
                    imageName = Description.ImageSet.TreeIconNew;
                }
                else if (ModificationState == Modification.Unchanged)
                {
                    imageName = Description.ImageSet.TreeIconUnchanged;
                }
                else if (ModificationState == Modification.Changed)
                {
                    imageName = Description.ImageSet.TreeIconChanged;
                }
                return imageName;
            }
        }
        /// <summary>
        /// Setting an equal value does nothing. Otherwise the data is written first, then the state
        /// moves to Changed if it was Unchanged, and only then are listeners and the parent told,
        /// so handlers see the new name and state.
        /// </summary>
        public string Name
        {
            get
            {
                return m_data.Name;
            }
            set
            {
                if (m_data.Name != value)
                {
                    m_data.Name = value;
                    HandleModificationChange();
                    RaiseNameChanged();
                }
            }
        }

        public int MaxLengthName
        {
            get { return m_description.MaxLengthName; }
        }

        /// <summary>
        /// A different index marks the node Changed and lets the parent decide whether sibling
        /// order must be redrawn. A node without a parent gets only the state change.
        /// </summary>
        public int ManualSortIndex
        {
            get
            {
                return m_data.ManualSortIndex;
            }
            set
            {
                if (value != m_data.ManualSortIndex)
                {
                    m_data.ManualSortIndex = value;
                    HandleModificationChange();
                    if (m_parent != null)
                    {
                        m_parent.HandleChildManualSortIndexChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Called by a child after its name changes; raises ChildOrderChanged only if this node's
        /// sort mode orders children by name.
        /// </summary>
        public void HandleChildNameChanged()
        {
            if (m_description.SortMode.OrderIsAffectedByName)
            {
                RaiseChildOrderChanged();
            }
        }

        /// <summary>
        /// Called by a child after its manual sort index changes; raises ChildOrderChanged only if
        /// the sort mode orders children by that index.
        /// </summary>
        public void HandleChildManualSortIndexChanged()
        {
            if (m_description.SortMode.OrderIsAffectedByManualSortIndex)
            {
                RaiseChildOrderChanged();
            }
        }

        /// <summary>
        /// Computed by the sort mode on each read, so it always reflects the node's current name or
        /// index.
        /// </summary>
        public object SortKey
        {
            get
            {
                return m_description.SortMode.GetSortKey(this);
            }
        }

        /// <summary>
        /// Equal values are ignored. The data is updated first. For Deleted, every child is set to
        /// Deleted through its own setter before this node's event fires, and the removal is then
        /// reported up the parent chain. Removal notices therefore arrive deepest nodes first.
        /// </summary>
        public IModification ModificationState
        {
            get
            {
                return m_modificationState;
            }
            set
            {
                if (value != m_modificationState)
                {
                    IModification oldModificationState = m_modificationState;
                    m_modificationState = value;
                    m_data.Modification = value.Data;
                    if (value == Modification.Deleted)
                    {
                        SetChildrensModificationState(Modification.Deleted);
                    }
                    RaiseModificationStateChanged(oldModificationState, value);
                    if (value == Modification.Deleted)
                    {
                        RaiseAfterRemove(this);
                    }
                }
            }
        }

        /// <summary>
        /// Writes to the data and raises both the node event and the tree-wide notice on every
        /// assignment, even if the value is unchanged. Marking does not alter the modification
        /// state.
        /// </summary>
        public bool IsMarked
        {
            get
            {
                return m_data.IsMarked;
            }
            set
            {
                m_data.IsMarked = value;
                RaiseIsMarkedChanged();
                RaiseTreeIsMarkedChanged(this);
            }
        }

        /// <summary>
        /// Marks or unmarks this node and its subtree. A deleted node stops the walk, so nothing at
        /// or below it is touched.
        /// </summary>
        public void MarkAllNodes(bool bMark)
        {
            if (ModificationState != Modification.Deleted)
            {
                IsMarked = bMark;
                foreach (IArchiveNode child in m_children)
                {
                    child.MarkAllNodes(bMark);
                }
            }
        }

        public bool IsSelected
        {
            get
            {
                return m_bIsSelected;
            }
            set
            {
                m_bIsSelected = value;
                RaiseIsSelectedChanged();
            }
        }
        public bool IsExpanded
        {
            get
            {
                return m_bIsExpanded;
            }
            set
            {
                m_bIsExpanded = value;
                RaiseIsExpandedChanged();
            }
        }

        /// <summary>
        /// Assigns only the direct children. Deeper levels change only because a child's setter
        /// cascades, and it does so only for Deleted.
        /// </summary>
        public void SetChildrensModificationState(IModification state)
        {
            foreach (IArchiveNode child in m_children)
            {
                child.ModificationState = state;
            }
        }

        /// <summary>
        /// Finds the add command for the requested type and throws ArgumentException if there is
        /// none. It then executes the command with a null argument and returns the last entry of
        /// Children, so the result is the new node only if executing the command appends it at the
        /// end.
        /// </summary>
        public IArchiveNode CreateChild(IArchiveNodeDescription childDescription)
        {
            IEnumerable<IAddCmnd> addCommands =
              from addCommand in m_addCommands
              where addCommand.NodeDescription == childDescription
              select addCommand;
            if (addCommands.Count() == 0)
            {
                throw new ArgumentException(
                  "It is not possible to add a '" + childDescription.Name + "' node to node '" + Name + "'." +
                  " There is no corresponding add-command. Probably, " + childDescription.Name +
                  " is not an allowed child of " + Description.Name + "."
                );
            }
            // Single would throw if two add commands shared this description.
            addCommands.Single().Execute(null);
            return LastChild;
        }

        /// <summary>
        /// Indexes Children.Count - 1, so there must be at least one child.
        /// </summary>
        private IArchiveNode LastChild
        {
            get
            {
                return Children[Children.Count - 1];
            }
        }

        public bool HasParameters
        {
            get
            {
                return m_description.HasParameters;
            }
        }
        /// <summary>
        /// Each ContainsParameter overload returns true if any of this node's groups holds the
        /// described parameter. With no groups the answer is false.
        /// </summary>
        public bool ContainsParameter(IBoolParameterDescription description)
        {
            return m_parameterGroups.Any(g => g.ContainsParameter(description));
        }
        public bool ContainsParameter(IDateTimeParameterDescription description)
        {
            return m_parameterGroups.Any(g => g.ContainsParameter(description));
        }
        public bool ContainsParameter(IEnumParameterDescription description)
        {
            return m_parameterGroups.Any(g => g.ContainsParameter(description));
        }
        public bool ContainsParameter(IFloatParameterDescription description)
        {
            return m_parameterGroups.Any(g => g.ContainsParameter(description));
        }
        public bool ContainsParameter(IIntParameterDescription description)
        {
            return m_parameterGroups.Any(g => g.ContainsParameter(description));
        }
        public bool ContainsParameter(ILongParameterDescription description)
        {
            return m_parameterGroups.Any(g => g.ContainsParameter(description));
        }
        public bool ContainsParameter(IStringParameterDescription description)
        {
            return m_parameterGroups.Any(g => g.ContainsParameter(description));
        }
        public bool ContainsParameter(IStringListParameterDescription description)
        {
            return m_parameterGroups.Any(g => g.ContainsParameter(description));
        }
        public bool ContainsParameter(IUlongParameterDescription description)
        {
            return m_parameterGroups.Any(g => g.ContainsParameter(description));
        }
        /// <summary>
        /// Each GetParameter overload expects exactly one group to contain the description. Single
        /// throws InvalidOperationException when none or several do, so check ContainsParameter
        /// first when the parameter may be absent.
        /// </summary>
        public IBoolParameter GetParameter(IBoolParameterDescription description)
        {
            return
                m_parameterGroups.Where(parameterGroup => parameterGroup.ContainsParameter(description)).
                Select(parameterGroup => parameterGroup.GetParameter(description)).Single();
        }
        public IDateTimeParameter GetParameter(IDateTimeParameterDescription description)
        {
            return
                m_parameterGroups.Where(parameterGroup => parameterGroup.ContainsParameter(description)).
                Select(parameterGroup => parameterGroup.GetParameter(description)).Single();
        }
        public IEnumParameter GetParameter(IEnumParameterDescription description)
        {
            return
                m_parameterGroups.Where(parameterGroup => parameterGroup.ContainsParameter(description)).
                Select(parameterGroup => parameterGroup.GetParameter(description)).Single();
        }
        public IFloatParameter GetParameter(IFloatParameterDescription description)
        {
            return
                m_parameterGroups.Where(parameterGroup => parameterGroup.ContainsParameter(description)).
                Select(parameterGroup => parameterGroup.GetParameter(description)).Single();
        }
        public IIntParameter GetParameter(IIntParameterDescription description)
        {
            return
                m_parameterGroups.Where(parameterGroup => parameterGroup.ContainsParameter(description)).
                Select(parameterGroup => parameterGroup.GetParameter(description)).Single();
        }
        public ILongParameter GetParameter(ILongParameterDescription description)
        {
            return
                m_parameterGroups.Where(parameterGroup => parameterGroup.ContainsParameter(description)).
                Select(parameterGroup => parameterGroup.GetParameter(description)).Single();
        }
        public IStringParameter GetParameter(IStringParameterDescription description)
        {
            return
                m_parameterGroups.Where(parameterGroup => parameterGroup.ContainsParameter(description)).
                Select(parameterGroup => parameterGroup.GetParameter(description)).Single();
        }
        public IStringListParameter GetParameter(IStringListParameterDescription description)
        {
            return
                m_parameterGroups.Where(parameterGroup => parameterGroup.ContainsParameter(description)).
                Select(parameterGroup => parameterGroup.GetParameter(description)).Single();
        }
        public IUlongParameter GetParameter(IUlongParameterDescription description)
        {
            return
                m_parameterGroups.Where(parameterGroup => parameterGroup.ContainsParameter(description)).
                Select(parameterGroup => parameterGroup.GetParameter(description)).Single();
        }

        public IEnumerable<IAddCmnd> AddCommands
        {
            get { return m_addCommands; }
        }

        /// <summary>
        /// Uses the same == comparison on descriptions as CreateChild, so the two agree on which
        /// child types can be added.
        /// </summary>
        public bool HasAddCommand(IArchiveNodeDescription descriptionOfNodeToAdd)
        {
            return
                m_addCommands.
                Where(addCommand => addCommand.NodeDescription == descriptionOfNodeToAdd).
                Any();
        }

        /// <summary>
        /// Single throws InvalidOperationException when no command matches, or more than one does;
        /// guard the call with HasAddCommand.
        /// </summary>
        public IAddCmnd GetAddCommand(IArchiveNodeDescription descriptionOfNodeToAdd)
        {
            return
                m_addCommands.
                Where(addCommand => addCommand.NodeDescription == descriptionOfNodeToAdd).
                Single();
        }

        public IEnumerable<ICustomNodeCmnd> CustomCommands
        {
            get { return m_customCommands; }
        }

        public bool HasCustomCommand(ICustomNodeCommandDescription description)
        {
            return
                m_customCommands.
                Where(customCommand => customCommand.Description == description).
                Any();
        }

        /// <summary>
        /// Like GetAddCommand, this throws through Single unless exactly one custom command has
        /// this description; HasCustomCommand checks first.
        /// </summary>
        public ICustomNodeCmnd GetCustomCommand(ICustomNodeCommandDescription description)
        {
            return
                m_customCommands.
                Where(customCommand => customCommand.Description == description).
                Single();
        }

        public IArchiveCmnd MoveUpCommand
        {
            get { return m_moveUpCmnd; }
        }

        public IArchiveCmnd MoveDownCommand
        {
            get { return m_moveDownCmnd; }
        }

        public IArchiveCmnd RemoveCommand
        {
            get { return m_removeCommand; }
        }

        /// <summary>
        /// Removal is offered only when both the stored flag and the description allow it. Setting
        /// true on a type whose description forbids removal throws ArgumentException. Setting false
        /// is always accepted, and neither direction changes the modification state.
        /// </summary>
        public bool IsRemoveSupported
        {
            get
            {
                return m_data.IsRemoveSupported && m_description.IsRemoveSupported;
            }
            set
            {
                if (value && !m_description.IsRemoveSupported)
                {
                    throw new ArgumentException(
                        m_description.Name + " nodes cannot support remove. The description permits that."
                    );
                }
                if (value != m_data.IsRemoveSupported)
                {
                    m_data.IsRemoveSupported = value;
                    RaiseIsRemoveSupportedChanged();
                }
            }
        }

        public IArchiveCmnd CopyCommand
        {
            get { return m_copyCommand; }
        }

        public IArchiveCmnd CutCommand
        {
            get { return m_cutCommand; }
        }

        public IArchiveCmnd PasteCommand
        {
            get { return m_pasteCommand; }
        }

        /// <summary>
        /// Adds one level per step up and asks the parent, so the answer comes from the first
        /// ancestor that overrides this without forwarding. For example, a call with 0 passes 1 to
        /// the parent and 2 to the grandparent.
        /// </summary>
        public virtual bool IsAtMaxTreeDepth(int iDescendantLevel)
        {
            return m_parent.IsAtMaxTreeDepth(iDescendantLevel + 1);
        }

        /// <summary>
        /// One more than the parent's level, recursing upward until a parent supplies its own
        /// value.
        /// </summary>
        public virtual int TreeLevel
        {
            get { return Parent.TreeLevel + 1; }
        }

        /// <summary>
        /// A leaf has depth 1; otherwise the depth is 1 plus the deepest child's depth, deleted
        /// children included. For example, node, child and grandchild give 3.
        /// </summary>
        public int SubTreeDepth
        {
            get
            {
                int depth = 1;
                if (m_children.Count > 0)
                {
                    depth = 1 + m_children.Max(child => child.SubTreeDepth);
                }
                return depth;
            }
        }

        /// <summary>
        /// Only non-deleted children count toward MaxChildren. For example, with MaxChildren 3, two
        /// live children and one deleted child give false.
        /// </summary>
        public bool HasMaximumNumberOfChildren()
        {
            int numberOfChildren = 
                m_children.
                Where(child => child.ModificationState != Modification.Deleted).
                Count();
            return numberOfChildren >= m_description.MaxChildren;
        }

        /// <summary>
        /// Uses equality, not &gt;=, so a nesting deeper than MaxNesting reports false.
        /// </summary>
        public bool IsMaxNested
        {
            get
            {
                return GetNesting() == Description.MaxNesting;
            }
        }

        /// <summary>
        /// Counts how many consecutive ancestors share this node's description, stopping at the
        /// first parent with a different one. For example, in a chain X, X, X the bottom node
        /// returns 2 and the top one 0.
        /// </summary>
        public int GetNesting()
        {
            int nestingLevel = 0;
            if (Parent != null && Description == Parent.Description)
            {
                nestingLevel = Parent.GetNesting() + 1;
            }
            return nestingLevel;
        }

        /// <summary>
        /// Walks up the parent chain, so a node is never its own descendant. Passing null returns
        /// true once the walk reaches a node without a parent.
        /// </summary>
        public bool IsDescendantOf(IArchiveNode checkIfAncestor)
        {
            bool isDescendant = false;
            if (Parent == checkIfAncestor)
            {
                isDescendant = true;
            }
            else if (Parent != null)
            {
                isDescendant = Parent.IsDescendantOf(checkIfAncestor);
            }
            return isDescendant;
        }

        /// <summary>
        /// Joins names from the top node down with the platform's directory separator, for example
        /// Archive\Site\Run1 on Windows or Archive/Site/Run1 elsewhere. A null name adds an empty
        /// segment.
        /// </summary>
        public string TreePath
        {
            get
            {
                string path = Name;
                if (Parent != null)
                {
                    path = Parent.TreePath + System.IO.Path.DirectorySeparatorChar + Name;
                }
                return path;
            }
        }

        /// <summary>
        /// True if this node or any descendant is in a state other than Unchanged, Deleted
        /// included. Once the result is true, || skips the remaining children's subtrees, though
        /// the loop itself still runs.
        /// </summary>
        public bool HasUnstoredData
        {
            get
            {
                bool hasUnstoredData = ModificationState != Modification.Unchanged;
                foreach (IArchiveNode child in m_children)
                {
                    hasUnstoredData = hasUnstoredData || child.HasUnstoredData;
                }
                return hasUnstoredData;
            }
        }

        /// <summary>
        /// Appends marked nodes in pre-order, each node before its children. A deleted node hides
        /// its whole subtree even if nodes below it are marked.
        /// </summary>
        public void AddMarkedNodes(List<IArchiveNode> nodeList)
        {
            if (ModificationState != Modification.Deleted)
            {
                if (IsMarked)
                {
                    nodeList.Add(this);
                }
                foreach (IArchiveNode child in m_children)
                {
                    child.AddMarkedNodes(nodeList);
                }
            }
        }

        /// <summary>
        /// Returns this node if it is selected; otherwise it searches the children depth-first and
        /// stops at the first subtree that returns a node. Returns null when nothing is selected,
        /// and deleted nodes are not excluded.
        /// </summary>
        public IArchiveNode GetSelectedNode()
        {
            IArchiveNode selectedNode = null;
            if (IsSelected)
            {
                selectedNode = this;
            }
            // The loop header does all the work: the increment stores each child's result, and the
            // condition ends the loop as soon as that result is non-null.
            for
            (
              IEnumerator<IArchiveNode> childrenEnumerator = Children.GetEnumerator();
              selectedNode == null && childrenEnumerator.MoveNext();
              selectedNode = childrenEnumerator.Current.GetSelectedNode()
            )
            {
                // do nothing but iterate
            }
            return selectedNode;
        }

        /// <summary>
        /// Deleted children are included in the maximum. For example, indexes 0, 3 and 1 give 4,
        /// and a node with no children gives 0.
        /// </summary>
        public int GetNextManualSortIndex()
        {
            int nextIndex = 0;
            if (m_children.Count > 0)
            {
                int maxSortIndex = m_children.Max(n => n.ManualSortIndex);
                nextIndex = maxSortIndex + 1;
            }
            return nextIndex;
        }

        /// <summary>
        /// Swaps sort indexes with the nearest live sibling that sorts before the child; does
        /// nothing when no live sibling sorts before it.
        /// </summary>
        public void MoveChildUp(IArchiveNode child)
        {
            IArchiveNode otherChild = GetChildDirectlyAbove(child);
            if (otherChild != null)
            {
                ManualSortSwap(child, otherChild);
            }
        }

        /// <summary>
        /// The first pass picks any live sibling with a smaller index; the second narrows it to the
        /// largest such index. For example, with live indexes 0, 2 and 5 and a base of 5, pass one
        /// picks 0 and pass two replaces it with 2. If pass one finds nothing, the first two
        /// conditions of pass two fail for every child, so directlyAbove is never read while null.
        /// </summary>
        private IArchiveNode GetChildDirectlyAbove(IArchiveNode baseChild)
        {
            IArchiveNode directlyAbove = null;
            int n = m_children.Count;
            int baseChildSortIndex = baseChild.ManualSortIndex;
            for (int i = 0; directlyAbove == null && i < n; i++)
            {
                if
                (
                    m_children[i].ModificationState != Modification.Deleted &&
                    m_children[i].ManualSortIndex < baseChildSortIndex
                )
                {
                    directlyAbove = m_children[i];
                }
            }
            for (int i = 0; i < n; i++)
            {
                if
                (
                    m_children[i].ModificationState != Modification.Deleted &&
                    m_children[i].ManualSortIndex < baseChildSortIndex &&
                    m_children[i].ManualSortIndex > directlyAbove.ManualSortIndex
                )
                {
                    directlyAbove = m_children[i];
                }
            }
            return directlyAbove;
        }

        /// <summary>
        /// Swaps sort indexes with the nearest live sibling that sorts after the child; does
        /// nothing when no live sibling sorts after it.
        /// </summary>
        public void MoveChildDown(IArchiveNode child)
        {
            IArchiveNode otherChild = GetChildDirectlyBelow(child);
            if (otherChild != null)
            {
                ManualSortSwap(child, otherChild);
            }
        }

        /// <summary>
        /// The mirror of GetChildDirectlyAbove: pass one picks any live sibling with a larger
        /// index, and pass two narrows it to the smallest. For example, indexes 1, 4 and 7 with a
        /// base of 1 end at 4.
        /// </summary>
        private IArchiveNode GetChildDirectlyBelow(IArchiveNode baseChild)
        {
            IArchiveNode directlyBelow = null;
            int n = m_children.Count;
            int baseChildSortIndex = baseChild.ManualSortIndex;
            for (int i = 0; directlyBelow == null && i < n; i++)
            {
                if
                (
                    m_children[i].ModificationState != Modification.Deleted &&
                    m_children[i].ManualSortIndex > baseChildSortIndex
                )
                {
                    directlyBelow = m_children[i];
                }
            }
            for (int i = 0; i < n; i++)
            {
                if (
                    m_children[i].ModificationState != Modification.Deleted &&
                    m_children[i].ManualSortIndex > baseChildSortIndex &&
                    m_children[i].ManualSortIndex < directlyBelow.ManualSortIndex
                )
                {
                    directlyBelow = m_children[i];
                }
            }
            return directlyBelow;
        }

        /// <summary>
        /// Goes through the ManualSortIndex setters, so both nodes become Changed if they were
        /// Unchanged and the parent is notified twice. For example, indexes 2 and 5 become 5 and 2.
        /// </summary>
        private void ManualSortSwap(IArchiveNode child1, IArchiveNode child2)
        {
            int tmp = child1.ManualSortIndex;
            child1.ManualSortIndex = child2.ManualSortIndex;
            child2.ManualSortIndex = tmp;
        }

        /// <summary>
        /// Only nodes whose description marks them as measurements pass the double click up the
        /// tree.
        /// </summary>
        public void HandleTreeDoubleClick()
        {
            if (m_description.IsMeasurement)
            {
                RaiseMeasurementDoubleClick(this);
            }
        }
        /// <summary>
        /// Deleted nodes ignore double clicks on search results.
        /// </summary>
        public void HandleSearchResultDoubleClick()
        {
            if (this.ModificationState != Modification.Deleted)
            {
                RaiseSearchResultDoubleClick(this);
            }
        }
        #endregion

        #region event firing

        /// <summary>
        /// Besides raising the node's own event, this tells the parent, so it can raise
        /// ChildOrderChanged when ordering depends on names.
        /// </summary>
        private void RaiseNameChanged()
        {
            if (NameChanged != null)
            {
                NameChanged();
            }
            if (m_parent != null)
            {
                m_parent.HandleChildNameChanged();
            }
        }

        private void RaiseChildOrderChanged()
        {
            if (ChildOrderChanged != null)
            {
                ChildOrderChanged();
            }
        }

        private void RaiseModificationStateChanged(IModification oldState, IModification newState)
        {
            if (ModificationStateChanged != null)
            {
                ModificationStateChanged(oldState, newState);
            }
        }

        private void RaiseIsSelectedChanged()
        {
            if (IsSelectedChanged != null)
            {
                IsSelectedChanged();
            }
        }
        private void RaiseIsExpandedChanged()
        {
            if (IsExpandedChanged != null)
            {
                IsExpandedChanged();
            }
        }

        private void RaiseIsMarkedChanged()
        {
            if (IsMarkedChanged != null)
            {
                IsMarkedChanged();
            }
        }

        private void RaiseIsRemoveSupportedChanged()
        {
            if (IsRemoveSupportedChanged != null)
            {
                IsRemoveSupportedChanged();
            }
        }

        /// <summary>
        /// These overrides pass tree-wide notifications to the parent unchanged, so they travel up
        /// until an ancestor handles them; each one needs m_parent to be set.
        /// </summary>
        public override void RaiseMeasurementDoubleClick(IArchiveNode measurementNode)
        {
            m_parent.RaiseMeasurementDoubleClick(measurementNode);
        }

        public override void RaiseAfterRemove(IArchiveNode removedNode)
        {
            m_parent.RaiseAfterRemove(removedNode);
        }

        public override void RaiseSearchResultDoubleClick(IArchiveNode clickedNode)
        {
            m_parent.RaiseSearchResultDoubleClick(clickedNode);
        }

        public override void RaiseTreeIsMarkedChanged(IArchiveNode node)
        {
            m_parent.RaiseTreeIsMarkedChanged(node);
        }

        public override void RaiseIsActiveChanged(IArchiveNode node, IParameter parameter)
        {
            m_parent.RaiseIsActiveChanged(node, parameter);
        }

        #endregion

        #region handling of changes

        /// <summary>
        /// Any change to a parameter's value marks the node Changed if it was Unchanged; the
        /// parameter itself is not inspected.
        /// </summary>
        public void ParameterValueChanged(IParameter parameter)
        {
            HandleModificationChange();
        }

        /// <summary>
        /// Marks the node and then reports the change up the tree, with this node as the source.
        /// </summary>
        public void ParameterIsActiveChanged(IParameter parameter)
        {
            HandleModificationChange();
            m_parent.RaiseIsActiveChanged(this, parameter);
        }

        /// <summary>
        /// Only Unchanged becomes Changed: New stays New and Deleted stays Deleted, so an edit
        /// never hides a pending insert or delete.
        /// </summary>
        private void HandleModificationChange()
        {
            if (ModificationState == Modification.Unchanged)
            {
                ModificationState = Modification.Changed;
            }
        }

        #endregion

        /// <summary>
        /// Names are compared with ordinal, case-sensitive string equality, and the result is true
        /// only if neither node is deleted.
        /// </summary>
        public bool HasSameNameAndBothAreNotDeleted(IArchiveNode node)
        {
            return
                this.Name == node.Name &&
                node.ModificationState != Modification.Deleted &&
                this.ModificationState != Modification.Deleted;
        }

        /// <summary>
        /// Deleted children are skipped, so a deleted child's name does not count as taken.
        /// </summary>
        public bool HasChildOfName(string name)
        {
            foreach (IArchiveNode child in ChildrenWithoutDeletedOnes)
            {
                if (child.Name == name)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A lazy iterator over Children: the filter reruns on every enumeration, so it reflects
        /// state changes made between enumerations.
        /// </summary>
        public IEnumerable<IArchiveNode> ChildrenWithoutDeletedOnes
        {
            get
            {
                foreach (IArchiveNode child in Children)
                {
                    if (child.ModificationState != Modification.Deleted)
                    {
                        yield return child;
                    }
                }
            }
        }
    }
}
