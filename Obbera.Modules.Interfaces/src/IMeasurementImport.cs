namespace Obbera.Modules.Interfaces
{
    #region Using Directives

    using System.Resources;

    using Obbera.Framework.Archive.BL.Interfaces;

    #endregion

    /// <summary>
    /// Description of the interface IMeasurementImport.
    /// </summary>
    public interface IMeasurementImport
    {
        /// <summary>
        /// The ResourceManager to get the corresponding language.
        /// </summary>
        ResourceManager ResourceManager { get; set; }

        IArchiveExplorer ArchiveExplorer { get; set; }

        /// <summary>
        /// Imports the measurements given by their file names into the given archive node.
        /// </summary>
        void Import (IArchiveNode node, string[] fileNames);

        /// <summary>
        /// This property gives back the extension for measurements of
        /// this type, for instance obbera.Measurement for a standard
        /// VDI obbera measurement.
        /// </summary>
        string MeasurementExtension { get; }

        /// <summary>
        /// Concatenation of different file types so that the import dialog supports the handling of them.
        /// </summary>
        string ImportFilter { get; }
    }
}
