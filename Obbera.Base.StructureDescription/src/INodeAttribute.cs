namespace Obbera.Base.StructureDescription
{
    public interface INodeAttribute
    {
        #region Properties

        /// <summary>
        /// Gets or sets the name of the image.
        /// </summary>
        /// <value>A <see cref="string"/>, represents the image name.</value>
        string ImageName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the read only flag of the attribute.
        /// </summary>
        bool IsReadOnly
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a value indicating whether the value is visibly.
        /// </summary>
        /// <value><c>true</c> if the the value is visibly; otherwise, <c>false</c>.</value>
        bool IsVisible
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the row of the attribute.
        /// </summary>
        /// <value>An <see cref="int"/>, represents the row.</value>
        int Row
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the trailing text.
        /// </summary>
        /// <value>A <see cref="string"/>.</value>
        string TrailingText
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the type name of the attribute.
        /// </summary>
        /// <value>Name of the attribute type.</value>
        string TypeAsString
        {
            get;
        }

        #endregion Properties
    }
}
