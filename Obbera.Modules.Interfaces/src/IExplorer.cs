using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.VM.Interfaces;

namespace Obbera.Modules.Interfaces
{
    #region Using Directives

    using Obbera.BusinessObjects.Archive.Interfaces;

    #endregion

    /// <summary>
    /// Interface the describes an explorer that consists of a tree.
    /// Regarding this combination, the explorer implements a whole
    /// set of operations on the tree. These operations are basically defined
    /// by the used tree.
    /// </summary>
    public interface IExplorer
    {
        /// <summary>
        /// This method initializes and enables the thread safe operations on the using
        /// archive tree.
        /// </summary>
        void InitializeThreadSafeOperations ();

        /// <summary>
        /// Tree of the Framework.
        /// </summary>
        IArchiveTree ObberaFrameworkArchiveTree { get; }

        void AddObberaFrameworkArchiveTree (IArchive frameworkArchive, IPersistencyManager persistencyManager);

        IObberaArchiveTreeDescription ExplorerDescription { get; set; }

        /// <summary>
        /// The persistency manager used for this explorer.
        /// </summary>
        IPersistencyManager PersistencyManager { get; }

        /// <summary>
        /// Check if any changes are happened in the explorer tree that have not been saved yet.
        /// </summary>
        bool IsDirty { get; }

        /// <summary>
        /// Gets the set of the command descriptions of the Obbera framework.
        /// Note: new tree operations of the Obbera framework have to be added in this
        /// description class, too. Otherwise the operation will not be announced
        /// in the graphical representation of the tree.
        /// </summary>
        ICommandDescriptions FrameworkCommandDescriptions { get; }
        
        /// <summary>
        /// Method to save the tree explicitely.
        /// </summary>
        void Save ();

        /// <summary>
        /// Starts the auto save procedure, which is coupled to the persistency manager.
        /// </summary>
        void AutoSave ();

        IArchiveTreeVm FrameworkTreeViewModel { get; set; }
    }
}
