using System.Collections.Generic;

namespace Obbera.Base.StructureDescription
{
    public class StructureRoot
    {
        #region Fields

        /// <summary>
        /// Maximum depth of the tree.
        /// </summary>
        private int _iMaxTreeDepth;

        /// <summary>
        /// <see cref="Node"/> descriptions that describe the nodes that are alowed in the tree.
        /// </summary>
        private List<Node> _nodes;

        /// <summary>
        /// Stores the type of the root node.
        /// </summary>
        private NodeType _rootNodeType;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Creates a new instance of the <see cref="StructureRoot"/> class.
        /// </summary>
        /// <param name="iMaxTreeDepth">Maximum <see cref="Node"/> depth of the tree.</param>
        public StructureRoot(int iMaxTreeDepth, NodeType type)
        {
            MaxTreeDepth = iMaxTreeDepth;
            Nodes = new List<Node>();
            _rootNodeType = type;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the maximum depth of the tree.
        /// </summary>
        /// <value>An <see cref="int"/>.</value>
        public int MaxTreeDepth
        {
            get
            {
                return _iMaxTreeDepth;
            }
            set
            {
                _iMaxTreeDepth = value;
            }
        }


        /// <summary>
        /// Gets or sets a <see cref="List{T}"/> of <see cref="Node"/> descriptions that
        /// describe the nodes that are alowed in the tree.
        /// </summary>
        public List<Node> Nodes
        {
            get
            {
                return _nodes;
            }
            set
            {
                _nodes = value;
            }
        }


        /// <summary>
        /// Gets the type of the root node.
        /// </summary>
        /// <value>A <see cref="NodeType"/>, represents the type of the root node.</value>
        public NodeType RootNodeType
        {
            get
            {
                return _rootNodeType;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Adds a node description to the list of all other node descriptions.
        /// </summary>
        /// <param name="node">A <see cref="List{T}"/> of <see cref="Node"/> descriptions.</param>
        public void AddAllNodeDescriptions(Node node)
        {
            Nodes.Add(node);
        }

        #endregion Methods
    }
}
