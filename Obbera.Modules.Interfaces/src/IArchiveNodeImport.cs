namespace Obbera.Modules.Interfaces
{
    #region Using Directives

    using System.Resources;

    using Obbera.Framework.Archive.BL.Interfaces;

    #endregion

    /// <summary>
    /// Description of the interface IArchiveNodeImport.
    /// </summary>
    public interface IArchiveNodeImport
    {
        /// <summary>
        /// The ResourceManager to get the corresponding language.
        /// </summary>
        ResourceManager ResourceManager { get; set; }

        IArchiveExplorer ArchiveExplorer { get; set; }

        /// <summary>
        /// This method will import a list of archive notes given by its file names.
        /// </summary>
        /// <param name="nodeParent"> The parent node, to which the new node should be added. </param>
        /// <param name="fileNames"> An array with complete path and filename. </param>
        void Import (IArchiveNode nodeParent, string[] fileNames);
    }
}
