namespace Obbera.Framework.Archive.BL.Search
{
    using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
    using Obbera.Framework.Archive.BL.Interfaces.Search;

    /// <summary>
    /// Represents a parameter filter
    /// </summary>
    public abstract class ParameterFilter : IParameterFilter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterFilter"/> class.
        /// </summary>
        public ParameterFilter()
        {
        }

        /// <summary>
        /// Gets the order;
        /// </summary>
        public int Order
        {
            get { return GetDescription().Order; }
        }

        /// <summary>
        /// Gets the name;
        /// </summary>
        public string Name
        {
            get { return GetDescription().Name; }
        }

        /// <summary>
        /// Gets a trailing text.
        /// </summary>
        public string TrailingText
        {
            get { return GetDescription().TrailingText; }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        protected abstract IParameterDescription GetDescription();
    }
}
