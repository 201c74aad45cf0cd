/*
 * Describes one node type of the archive structure: which child types may be inserted, pasted or
 * imported under it, its attribute groups and their attributes, its limits, whether it can be
 * removed, and its image names. Each node hands itself to a StructureRoot while it is being
 * constructed. To add attributes, a caller first creates a group, which returns an index, then
 * passes that index to the Add...Attribute methods, which forward to the group.
 */
using System;
using System.Collections.Generic;

namespace Obbera.Base.StructureDescription
{
    public class Node
    {
        NodeType _type;
        List<AttributeGroup> _attributeGroups;
        List<NodeType> _insertableChildren;
        List<NodeType> _pasteableChildren;
        List<NodeType> _importableChildren;
        bool _isRemoveable;
        int _maxChildren;
        int _maxLength;

        public Node(StructureRoot root, NodeType type)
        {
            // Nodes built with this constructor are removable.
            initialize(root, type, true);
        }

        public Node( StructureRoot root, NodeType type, bool isRemoveable )
        {
            initialize( root, type, isRemoveable );
        }

        void initialize( StructureRoot root, NodeType type, bool isRemoveable )
        {
            _type = type;
            // The root receives this node after _type is set but before the lists and limits below
            // are assigned.
            root.AddAllNodeDescriptions(this);
            _attributeGroups = new List<AttributeGroup>();
            _insertableChildren = new List<NodeType>();
            _pasteableChildren = new List<NodeType>();
            _importableChildren = new List<NodeType>();
            // By default there is no child limit. MaxAllowedChildren can lower it later.
            _maxChildren = int.MaxValue;
            _isRemoveable = isRemoveable;
            // MaxLength has no setter, so this fixed value holds for every node.
            _maxLength = 32767;
        }

        #region PROPERTIES

        /// <summary>
        /// The three child lists are returned by reference, so callers that add to them change this
        /// node's rules directly.
        /// </summary>
        public List<NodeType> InsertableChildren
        {
            get { return _insertableChildren; }
        }

        public List<NodeType> PasteableChildren
        {
            get { return _pasteableChildren; }
        }

        public List<NodeType> ImportableChildren
        {
            get { return _importableChildren; }
        }

        /// <summary>
        /// Replacing the list through this setter means group ids handed out earlier index into the
        /// new list.
        /// </summary>
        public List<AttributeGroup> AttributeGroups
        {
            get { return _attributeGroups; }
            set { _attributeGroups = value; }
        }

        public NodeType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public string TypeAsString
        {
            get { return Converter.TypeToString(_type); }
        }

        public string ImageNewNode
        {
            get { return Converter.TypeToNewNodeImage(_type); }
        }

        public string ImageChangedNode
        {
            get { return Converter.TypeToChangedNodeImage(_type); }
        }

        public string ImageUnchangedNode
        {
            get { return Converter.TypeToUnchangedNodeImage(_type); }
        }

        public string ImageAddNode
        {
            get { return Converter.TypeToAddNodeImage(_type); }
        }

        public int MaxAllowedChildren
        {
            get { return _maxChildren; }
            set { _maxChildren = value; }
        }

        public int MaxLength
        {
            get { return _maxLength; }
        }

        public bool IsRemoveable
        {
            get { return _isRemoveable; }
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Allows the child's type for insert, paste and import at once. Duplicates are not
        /// filtered, so adding the same child twice lists its type twice.
        /// </summary>
        public void AddAllowedChild(Node node)
        {
            _insertableChildren.Add(node.Type);
            _pasteableChildren.Add(node.Type);
            _importableChildren.Add(node.Type);
        }

        public void AddInsertableChild(Node node)
        {
            _insertableChildren.Add(node.Type);
        }

        public void AddPasteableChild(Node node)
        {
            _pasteableChildren.Add(node.Type);
        }

        public void AddImportableChild(Node node)
        {
            _importableChildren.Add(node.Type);
        }


        /// <summary>
        /// The new group receives the current count, which becomes its index. On an empty node the
        /// first group gets 0 and the method returns 0; the next group gets 1.
        /// </summary>
        public int CreateParameterGroupDescription(AttributeGroupType type)
        {
            _attributeGroups.Add(new AttributeGroup(type, _attributeGroups.Count));
            return _attributeGroups.Count - 1;
        }

        /// <summary>
        /// groupId must be an index returned by CreateParameterGroupDescription. An out-of-range id
        /// throws ArgumentOutOfRangeException from the list indexer, and the group's result is
        /// returned as it is. The other Add methods below follow the same rule.
        /// </summary>
        public DateTimeAttribute AddDateTimeAttribute(int groupId, int row, DateTimeAttributeType type, DateTime bDefault)
        {
            return _attributeGroups[groupId].AddDateTimeAttribute(row, type, bDefault);
        }

        public BoolAttribute AddBoolAttribute(int groupId, int row, BoolAttributeType type, bool bDefault)
        {
            return _attributeGroups[groupId].AddBoolAttribute(row, type, bDefault);
        }

        /// <summary>
        /// isUnique defaults to false and is passed on unchanged with the maximum length and the
        /// default string.
        /// </summary>
        public StringAttribute AddStringAttribute(int groupId, int row, StringAttributeType type, int maxLength, string strDefault, bool isUnique = false)
        {
            return _attributeGroups[groupId].AddStringAttribute(row, type, maxLength, strDefault, isUnique);
        }

        public FloatAttribute AddFloatAttribute(int groupId, int row, FloatAttributeType type, float fDefault, float? fMin, float? fMax, int iPrecision)
        {
            return _attributeGroups[groupId].AddFloatAttribute(row, type, fDefault, fMin, fMax, iPrecision);
        }

        public IntegerAttribute AddIntegerAttribute(int groupId, int row, IntegerAttributeType type, int iDefault, int? iMin, int? iMax)
        {
            return _attributeGroups[groupId].AddIntegerAttribute(row, type, iDefault, iMin, iMax);
        }

        public LongAttribute AddLongAttribute(int groupId, int row, LongAttributeType type, Int64 lDefault, Int64? lMin, Int64? lMax)
        {
            return _attributeGroups[groupId].AddLongAttribute(row, type, lDefault, lMin, lMax);
        }
        #endregion
    }
}
