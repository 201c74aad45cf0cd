using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces.Description;

namespace Obbera.Modules.Interfaces
{
    /// <summary>
    /// Interface of a concrete file based persistency manager,
    /// theoretically this should be an abstract class, but
    /// I simply cannot inherit...
    /// </summary>
    public interface IPersistencyManagerFileBased : IPersistencyManager
    {
        /// <summary>
        /// The connection string for accessing some file.
        /// </summary>
        string ConnectionString { get; set; }

        /// <summary>
        /// Setting the data base file used to store the meta information
        /// for each tree.
        /// </summary>
        IArchiveTreeDescriptionData TreeDescriptionData { get; set; }
        IObberaArchiveTreeDescription ArchiveTreeDescription { get; set; }

        /// <summary>
        /// The base path, in which all data is stored. The supplied
        /// file path is only a complete file name. The base path is combined
        /// with this name to create a valid persistency path.
        /// </summary>
        string BasePath { get; set; }

        /// <summary>
        /// Check if the persistency manager is already initialised.
        /// </summary>
        bool IsInitialized { get; }

        /// <summary>
        /// Mehtod to perform initialisation functions.
        /// </summary>
        void Initialize ();
    }
}
