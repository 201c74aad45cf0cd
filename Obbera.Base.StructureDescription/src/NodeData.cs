using System;
using System.Collections.Generic;

namespace Obbera.Base.StructureDescription
{
    public class NodeData
    {
        #region Fields

        /// <summary>
        /// Saves string attributes.
        /// </summary>
        private Dictionary<StringAttributeType, string> _stringAttributes;

        /// <summary>
        /// Saves DateTime attributes.
        /// </summary>
        private Dictionary<DateTimeAttributeType, DateTime> _dateTimeAttributes;

        /// <summary>
        /// Saves Bool attributes.
        /// </summary>
        private Dictionary<BoolAttributeType, bool> _boolAttributes;

        /// <summary>
        /// Saves Float attributes.
        /// </summary>
        private Dictionary<FloatAttributeType, float?> _floatAttributes;

        /// <summary>
        /// Saves Integer attributes.
        /// </summary>
        private Dictionary<IntegerAttributeType, int?> _integerAttributes;

        /// <summary>
        /// Saves Long attributes.
        /// </summary>
        private Dictionary<LongAttributeType, Int64> _longAttributes;

        /// <summary>
        /// Node type of the node the instance manages.
        /// </summary>
        private NodeType _type;


        /// <summary>
        /// Name of the nade.
        /// </summary>
        private string _name;

        /// <summary>
        /// Flag indicating if the name must be unique.
        /// </summary>
        private bool _createUniqueName;

        /// <summary>
        /// States the current modification state.
        /// </summary>
        private ModificationState _modificationState;

        /// <summary>
        /// Id of the node instance.
        /// </summary>
        private Guid _id;

        /// <summary>
        /// Id of the nodes parent.
        /// </summary>
        private Guid _parentId;

        private enum ModificationState
        {
            New,
            Unchanged,
            Changed,
            Deleted
        }

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Creates a new instance of the <see cref="NodeData"/> class.
        /// </summary>
        /// <param name="type">A <see cref="string"/>, represents the <see cref="Converter.StringPrefix"/> of the object.</param>
        /// <param name="name">A <see cref="string"/>, represents the name.</param>
        public NodeData(string type, string name)
        {
            _type = Converter.StringToNodeType(type);
            _name = name;
            _createUniqueName = false;
            _modificationState = ModificationState.Unchanged;
            _stringAttributes = new Dictionary<StringAttributeType, string>();
            _dateTimeAttributes = new Dictionary<DateTimeAttributeType, System.DateTime>();
            _boolAttributes = new Dictionary<BoolAttributeType, bool>();
            _floatAttributes = new Dictionary<FloatAttributeType, float?>();
            _integerAttributes = new Dictionary<IntegerAttributeType, int?>();
            _longAttributes = new Dictionary<LongAttributeType, Int64>();
        }

        #endregion Constructors

        #region Properties
        /// <summary>
        /// Gets or sets a value indicating whether this instance has unique name.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has unique name; otherwise, <c>false</c>.
        /// </value>
        public bool UseUniqueName
        {
            get
            {
                return _createUniqueName;
            }
            set
            {
                _createUniqueName = value;
            }
        }


        /// <summary>
        /// Gets or sets the name of the instance.
        /// </summary>
        /// <value>A <see cref="string"/>, represents the name.</value>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }


        /// <summary>
        /// Gets or sets the type of this instance.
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
        /// Gets or sets the id of this instance.
        /// </summary>
        /// <value>A <see cref="Guid"/>.</value>
        public Guid Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }


        /// <summary>
        /// Gets or sets the parent id of this instance.
        /// </summary>
        /// <value>A <see cref="Guid"/>.</value>
        public Guid ParentId
        {
            get
            {
                return _parentId;
            }
            set
            {
                _parentId = value;
            }
        }


        /// <summary>
        /// Gets or sets a <see cref="Dictionary{TKey,TValue}"/> of the string attributes of the node data.
        /// </summary>
        public Dictionary<StringAttributeType, string> StringAttributes
        {
            get
            {
                return _stringAttributes;
            }
            set
            {
                _stringAttributes = value;
            }
        }


        /// <summary>
        /// Gets or sets a <see cref="Dictionary{TKey,TValue}"/> of the DateTime attributes of the node data.
        /// </summary>
        public Dictionary<DateTimeAttributeType, DateTime> DateTimeAttributes
        {
            get
            {
                return _dateTimeAttributes;
            }
            set
            {
                _dateTimeAttributes = value;
            }
        }


        /// <summary>
        /// Gets or sets a <see cref="Dictionary{TKey,TValue}"/> of the bool attributes of the node data.
        /// </summary>
        public Dictionary<BoolAttributeType, bool> BoolAttributes
        {
            get
            {
                return _boolAttributes;
            }
            set
            {
                _boolAttributes = value;
            }
        }

        /// <summary>
        /// Gets or sets a <see cref="Dictionary{TKey,TValue}"/> of the float attributes of the node data.
        /// </summary>
        public Dictionary<FloatAttributeType, float?> FloatAttributes
        {
            get
            {
                return _floatAttributes;
            }
            set
            {
                _floatAttributes = value;
            }
        }

        /// <summary>
        /// Gets or sets a <see cref="Dictionary{TKey,TValue}"/> of the integer attributes of the node data.
        /// </summary>
        public Dictionary<IntegerAttributeType, int?> IntegerAttributes
        {
            get
            {
                return _integerAttributes;
            }
            set
            {
                _integerAttributes = value;
            }
        }

        /// <summary>
        /// Gets or sets a <see cref="Dictionary{TKey,TValue}"/> of the long attributes of the node data.
        /// </summary>
        public Dictionary<LongAttributeType, Int64> LongAttributes
        {
            get
            {
                return _longAttributes;
            }
            set
            {
                _longAttributes = value;
            }
        }

        #endregion Properties

        #region Methods

        public void SetNew()
        {
            _modificationState = ModificationState.New;
        }

        public void SetChanged()
        {
            _modificationState = ModificationState.Changed;
        }

        public void SetDeleted()
        {
            _modificationState = ModificationState.Deleted;
        }

        public bool IsNew()
        {
            return _modificationState == ModificationState.New;
        }

        public bool IsChanged()
        {
            return _modificationState == ModificationState.Changed;
        }

        public bool IsDeleted()
        {
            return _modificationState == ModificationState.Deleted;
        }

        #endregion Methods
    }
}
