using System.Collections.Generic;

namespace Obbera.Base.StructureDescription
{
    public class Node
    {
        #region Fields

        /// <summary>
        /// Node type of the node the instance manages.
        /// </summary>
        private NodeType _type;

        /// <summary>
        /// The attribute groups.
        /// </summary>
        private List<AttributeGroup> _attributeGroups;

        /// <summary>
        /// The node types the tree node this instance manages can have as insertable children.
        /// </summary>
        private List<NodeType> _insertableChildren;

        /// <summary>
        /// The node types the tree node this instance manages can have as pasteable children.
        /// </summary>
        private List<NodeType> _pasteableChildren;

        /// <summary>
        /// The node types the tree node this instance manages can have as importable children.
        /// </summary>
        private List<NodeType> _importableChildren;

        /// <summary>
        /// Flag indicating if instances of this node type can be removed from the structure.
        /// </summary>
        private bool _isRemoveable;

        /// <summary>
        /// Maximum number of children a tree node of this type can have.
        /// </summary>
        private int _maxChildren;

        /// <summary>
        /// The name maximum length.
        /// </summary>
        private int _maxLength;

        /// <summary>
        /// The maximum nesting level of the node type.
        /// </summary>
        private int _maxNesting;

        /// <summary>
        /// Flag indicating if instances of this node type can be cut.
        /// </summary>
        private bool _isCutAllowed;

        /// <summary>
        /// Flag indicating if instances of this node type can be copied.
        /// </summary>
        private bool _isCopyAllowed;

        /// <summary>
        /// Flag indicating if instances of this node type can be pasted.
        /// </summary>
        private bool _isPasteAllowed;

        /// <summary>
        /// Flag indicating if instances of this node type can be renamed.
        /// </summary>
        private bool _isRenameAllowed;

        /// <summary>
        /// Flag indicating if instances of this node type can be removed singley.
        /// </summary>
        private bool _isSingleNodeRemoveAllowed;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Creates a new instance of the <see cref="Node"/> class.
        /// </summary>
        /// <param name="root">The structure root</param>
        /// <param name="type">The type of the managed node.</param>
        public Node(StructureRoot root, NodeType type)
        {
            Initialize(root, type, true);
        }

        /// <summary>
        /// Creates a new instance of the <see cref="Node"/> class.
        /// </summary>
        /// <param name="root">The structure root</param>
        /// <param name="type">The type of the managed node.</param>
        /// <param name="isRemoveable">Flag indicating if the node type can be removed from the structure.</param>
        public Node(StructureRoot root, NodeType type, bool isRemoveable)
        {
            Initialize(root, type, isRemoveable);
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the node types the tree node this instance manages can have as insertable children.
        /// </summary>
        /// <value>A <see cref="List{T}"/> of <see cref="NodeType"/>.</value>
        public List<NodeType> InsertableChildren
        {
            get
            {
                return _insertableChildren;
            }
        }


        /// <summary>
        /// Gets the node types the tree node this instance manages can have as pasteable children.
        /// </summary>
        /// <value>A <see cref="List{T}"/> of <see cref="NodeType"/>.</value>
        public List<NodeType> PasteableChildren
        {
            get
            {
                return _pasteableChildren;
            }
        }


        /// <summary>
        /// Gets the node types the tree node this instance manages can have as importable children.
        /// </summary>
        /// <value>A <see cref="List{T}"/> of <see cref="NodeType"/>.</value>
        public List<NodeType> ImportableChildren
        {
            get
            {
                return _importableChildren;
            }
        }


        /// <summary>
        /// Gets or sets the attribute groups.
        /// </summary>
        /// <value>A <see cref="List{T}"/> of <see cref="AttributeGroup"/>.</value>
        public List<AttributeGroup> AttributeGroups
        {
            get
            {
                return _attributeGroups;
            }
            set
            {
                _attributeGroups = value;
            }
        }


        /// <summary>
        /// Gets the type of the managed node.
        /// </summary>
        /// <value>A <see cref="NodeType"/>.</value>
        public NodeType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }


        /// <summary>
        /// Gets the name of the node type.
        /// </summary>
        /// <value>A <see cref="string"/>, represents the name of the node type.</value>
        public string TypeAsString
        {
            get
            {
                return Converter.TypeToString(_type);
            }
        }


        /// <summary>
        /// Gets the default name of the node type.
        /// </summary>
        /// <value>A <see cref="string"/>, represents the default name of the node type.</value>
        public string DefaultName
        {
            get
            {
                return Converter.TypeToDefaultName(_type);
            }
        }


        /// <summary>
        /// Gets the image used, if a node is new.
        /// </summary>
        /// <value>A <see cref="string"/>, represents the resource name.</value>
        public string ImageNewNode
        {
            get
            {
                return Converter.TypeToNewNodeImage(_type);
            }
        }


        /// <summary>
        /// Gets the image used, if a node was changed.
        /// </summary>
        /// <value>A <see cref="string"/>, represents the resource name.</value>
        public string ImageChangedNode
        {
            get
            {
                return Converter.TypeToChangedNodeImage(_type);
            }
        }


        /// <summary>
        /// Gets the image used, if a node was not changed and is not new.
        /// </summary>
        /// <value>A <see cref="string"/>, represents the resource name.</value>
        public string ImageUnchangedNode
        {
            get
            {
                return Converter.TypeToUnchangedNodeImage(_type);
            }
        }


        /// <summary>
        /// Gets the image used, if the "Add Node Button" was pressed.
        /// </summary>
        /// <value>A <see cref="string"/>, represents the resource name.</value>
        public string ImageAddNode
        {
            get
            {
                return Converter.TypeToAddNodeImage(_type);
            }
        }

        /// <summary>
        /// Gets or sets the maximum number of children a tree node of this type can have.
        /// </summary>
        /// <value>An <see cref="int"/>, represents the maximum number of children.</value>
        public int MaxAllowedChildren
        {
            get
            {
                return _maxChildren;
            }
            set
            {
                _maxChildren = value;
            }
        }


        /// <summary>
        /// Gets or sets the max length of node names (controls and database fields)
        /// </summary>
        /// <value>An <see cref="int"/>, represents the maximum length.</value>
        public int MaxLength
        {
            get
            {
                return _maxLength;
            }
            set
            {
                _maxLength = value;
            }
        }


        /// <summary>
        /// Gets or sets the maximum nesting level.
        /// </summary>
        public int MaxAllowedNesting
        {
            get
            {
                return _maxNesting;
            }
            set
            {
                _maxNesting = value;
            }
        }


        /// <summary>
        /// Gets a value indicating whether the node type can be removed.
        /// </summary>
        /// <value><c>true</c> if removable; otherwise, <c>false</c>.</value>
        public bool IsRemoveable
        {
            get
            {
                return _isRemoveable;
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether the node type can be cut.
        /// </summary>
        /// <value><c>true</c> if the node type can be cut; otherwise, <c>false</c>.</value>
        public bool IsCutAllowed
        {
            get
            {
                return _isCutAllowed;
            }
            set
            {
                _isCutAllowed = value;
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether the node type can be copied.
        /// </summary>
        /// <value><c>true</c> if the node type can be copied; otherwise, <c>false</c>.</value>
        public bool IsCopyAllowed
        {
            get
            {
                return _isCopyAllowed;
            }
            set
            {
                _isCopyAllowed = value;
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether the node type can be pasted.
        /// </summary>
        /// <value><c>true</c> if the node type can be pasted; otherwise, <c>false</c>.</value>
        public bool IsPasteAllowed
        {
            get
            {
                return _isPasteAllowed;
            }
            set
            {
                _isPasteAllowed = value;
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether the node type can be removed singley.
        /// If false it can only be removed recursively by its parent.
        /// </summary>
        /// <value><c>true</c> if the node type can be removed singley; otherwise, <c>false</c>.</value>
        public bool IsSingleNodeRemoveAllowed
        {
            get
            {
                return _isSingleNodeRemoveAllowed;
            }
            set
            {
                _isSingleNodeRemoveAllowed = value;
            }
        }

        public bool IsRenameAllowed
        {
            get
            {
                return _isRenameAllowed;
            }
            set
            {
                _isRenameAllowed = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Adds an allowed child node type to the lists of insertable/pasteable/importable children.
        /// </summary>
        /// <param name="node">Node description that is to be added.</param>
        public void AddAllowedChild(Node node)
        {
            _insertableChildren.Add(node.Type);
            _pasteableChildren.Add(node.Type);
            _importableChildren.Add(node.Type);
        }


        /// <summary>
        /// Adds a insertable child node type to the list of insertable children.
        /// </summary>
        /// <param name="node">Node description that is to be added.</param>
        public void AddInsertableChild(Node node)
        {
            _insertableChildren.Add(node.Type);
        }


        /// <summary>
        /// Adds a pasteable child node type to the list of pasteable children.
        /// </summary>
        /// <param name="node">Node description that is to be added.</param>
        public void AddPasteableChild(Node node)
        {
            _pasteableChildren.Add(node.Type);
        }


        /// <summary>
        /// Adds a importable child node type to the list of importable children.
        /// </summary>
        /// <param name="node">Node description that is to be added.</param>
        public void AddImportableChild(Node node)
        {
            _importableChildren.Add(node.Type);
        }


        /// <summary>
        /// Creates a parameter group description.
        /// </summary>
        /// <returns>The group id.</returns>
        public int CreateParameterGroupDescription(AttributeGroupType type)
        {
            _attributeGroups.Add(new AttributeGroup(type, _attributeGroups.Count, false));
            return _attributeGroups.Count - 1;
        }


        /// <summary>
        /// Creates a choice group description.
        /// </summary>
        /// <returns>The group id.</returns>
        public int CreateChoiceGroupDescription(AttributeGroupType type)

        {
            _attributeGroups.Add(new AttributeGroup(type, _attributeGroups.Count, true));
            return _attributeGroups.Count - 1;
        }


        /// <summary>
        /// Creates a DateTime attribute description.
        /// </summary>
        /// <param name="groupId">The attribute group id.</param>
        /// <param name="row">The row in of the group.</param>
        /// <param name="type">The type of the attribute.</param>
        /// <returns>The date time attribute.</returns>
        public DateTimeAttribute AddDateTimeAttribute(int groupId, int row, DateTimeAttributeType type, System.DateTime bDefault)
        {
            return _attributeGroups[groupId].AddDateTimeAttribute(row, type, bDefault);
        }

        /// <summary>
        /// Creates a bool attribute description.
        /// </summary>
        /// <param name="groupId">The attribute group id.</param>
        /// <param name="row">The row in of the group.</param>
        /// <param name="type">The type of the attribute.</param>
        /// <param name="bDefault">The default value.</param>
        public BoolAttribute AddBoolAttribute(int groupId, int row, BoolAttributeType type, bool bDefault)
        {
            return _attributeGroups[groupId].AddBoolAttribute(row, type, bDefault);
        }

        /// <summary>
        /// Creates a string attribute description.
        /// </summary>
        /// <param name="groupId">The attribute group id.</param>
        /// <param name="row">The row in of the group.</param>
        /// <param name="type">The type of the attribute.</param>
        /// <param name="maxLength">The maximum length.</param>
        /// <param name="strDefault">The default value.</param>
        public StringAttribute AddStringAttribute(int groupId, int row, StringAttributeType type, int maxLength, string strDefault, bool isUnique = false)
        {
            return _attributeGroups[groupId].AddStringAttribute(row, type, maxLength, strDefault, isUnique);
        }

        /// <summary>
        /// Creates a float attribute description.
        /// </summary>
        /// <param name="groupId">The attribute group id.</param>
        /// <param name="row">The row in of the group.</param>
        /// <param name="type">The type of the attribute.</param>
        /// <param name="fMax">The maximum value, optional</param>
        /// <param name="fMin">The minimum value, optional.</param>
        /// <param name="fDefault">The default value.</param>
        /// <param name="iPrecision">The precision.</param>
        public FloatAttribute AddFloatAttribute(int groupId, int row, FloatAttributeType type,
            float fDefault, float? fMin, float? fMax, int iPrecision)
        {
            return _attributeGroups[groupId].AddFloatAttribute(row, type, fDefault, fMin, fMax, iPrecision);
        }

        /// <summary>
        /// Creates a integer attribute description.
        /// </summary>
        /// <param name="groupId">The attribute group id.</param>
        /// <param name="row">The row in of the group.</param>
        /// <param name="type">The type of the attribute.</param>
        /// <param name="iMax">The maximum value.</param>
        /// <param name="iMin">The minimum value.</param>
        /// <param name="iDefault">The default value.</param>
        public IntegerAttribute AddIntegerAttribute(int groupId, int row, IntegerAttributeType type,
            int iDefault, int? iMin, int? iMax)
        {
            return _attributeGroups[groupId].AddIntegerAttribute(row, type, iDefault, iMin, iMax);
        }

        /// <summary>
        /// Creates a long attribute description.
        /// </summary>
        /// <param name="groupId">The attribute group id.</param>
        /// <param name="row">The row in of the group.</param>
        /// <param name="type">The type of the attribute.</param>
        /// <param name="lMax">The maximum value.</param>
        /// <param name="lMin">The minimum value.</param>
        /// <param name="lDefault">The default value.</param>
        public LongAttribute AddLongAttribute(int groupId, int row, LongAttributeType type, long lDefault,
            long? lMin, long? lMax)
        {
            return _attributeGroups[groupId].AddLongAttribute(row, type, lDefault, lMin, lMax);
        }

        #endregion Methods

        #region Private Methods
        private void Initialize(StructureRoot root, NodeType type, bool isRemoveable)
        {
            _type = type;

            root.AddAllNodeDescriptions(this);

            _attributeGroups = new List<AttributeGroup>();

            _insertableChildren = new List<NodeType>();
            _pasteableChildren = new List<NodeType>();
            _importableChildren = new List<NodeType>();

            _maxChildren = int.MaxValue;

            _isRemoveable = isRemoveable;

            _maxLength = 32767;

            _maxNesting = 0;

            _isCutAllowed = true;
            _isCopyAllowed = true;
            _isPasteAllowed = true;
            _isRenameAllowed = true;

            _isSingleNodeRemoveAllowed = true;
        }

        #endregion Private Methods
    }
}
