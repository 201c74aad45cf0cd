namespace Obbera.Base.StructureDescription
{
 
    public class StringAttribute : INodeAttribute
    {
        #region Fields

        /// <summary>
        /// Trailing text for images
        /// </summary>
        private string _trailingText;

        /// <summary>
        /// The name of the resource
        /// </summary>
        private string _imageName;

        /// <summary>
        /// The row of the attribute.
        /// </summary>
        private int _row;

        /// <summary>
        /// The type of the attribute.
        /// </summary>
        private StringAttributeType _type;

        /// <summary>
        /// The maximum length of the value.
        /// </summary>
        private int _maxLength;

        /// <summary>
        /// The default value.
        /// </summary>
        private string _defaultValue;

        /// <summary>
        /// Flag indicating if the value is visible.
        /// </summary>
        private bool _visible;
        
                /// <summary>
        /// Flag indicating if the value is unique.
        /// </summary>
        private bool _isUnique;
        
        /// <summary>
        /// Flag indicating if the value is read only.
        /// </summary>
        private bool _readOnly;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Creates a new instance of the <see cref="StringAttribute"/> class.
        /// </summary>
        /// <param name="row">The row of the attribute.</param>
        /// <param name="type">The type of the attribute.</param>
        /// <param name="iMaxLength">Maximum length of the value.</param>
        /// <param name="strDefault">The default value.</param>
        public StringAttribute(int row, StringAttributeType type, int iMaxLength, string strDefault, bool isUnique)
        {
            _imageName = null;
            TrailingText = "";
            Row = row;
            Type = type;
            IsReadOnly = false;
            IsVisible = true;

            MaxLength = iMaxLength;
            DefaultValue = strDefault;
            IsUnique = isUnique;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the row of the attribute.
        /// </summary>
        /// <value>An <see cref="int"/>, represents the row.</value>
        public int Row
        {
            get
            {
                return _row;
            }
            set
            {
                _row = value;
            }
        }


        /// <summary>
        /// Gets or sets the type of the attribute.
        /// </summary>
        /// <value>A <see cref="StringAttributeType"/>.</value>
        public StringAttributeType Type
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
        /// Gets the type name of the attribute.
        /// </summary>
        /// <value>Name of the attribute type.</value>
        public string TypeAsString
        {
            get
            {
                return Converter.TypeToString(_type);
            }
        }


        /// <summary>
        /// Gets or sets the maximum length of the value.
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
        /// Gets or sets the trailing text.
        /// </summary>
        /// <value>A <see cref="string"/>.</value>
        public string TrailingText
        {
            get
            {
                return _trailingText;
            }
            set
            {
                _trailingText = value;
            }
        }


        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        /// <value>A <see cref="string"/>, represents the default value.</value>
        public string DefaultValue
        {
            get
            {
                return _defaultValue;
            }
            set
            {
                _defaultValue = value;
            }
        }


        /// <summary>
        /// Gets or sets the name of the image.
        /// </summary>
        /// <value>A <see cref="string"/>, represents the image name.</value>
        public string ImageName
        {
            get
            {
                return _imageName;
            }
            set
            {
                _imageName = value;
            }
        }


        public bool IsReadOnly
        {
            get
            {
                return _readOnly;
            }
            set
            {
                _readOnly = value;
            }
        }


        /// <summary>
        /// Gets a value indicating whether the value is visibly.
        /// </summary>
        /// <value><c>true</c> if the the value is visibly; otherwise, <c>false</c>.</value>
        public bool IsVisible
        {
            get
            {
                return _visible;
            }
            set
            {
                _visible = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the value is unique.
        /// </summary>
        /// <value><c>true</c> if the the value is unique; otherwise, <c>false</c>.</value>
        public bool IsUnique
        {
            get
            {
                return _isUnique;
            }
            set
            {
                _isUnique = value;
            }
        }

        #endregion Properties
    }
}
