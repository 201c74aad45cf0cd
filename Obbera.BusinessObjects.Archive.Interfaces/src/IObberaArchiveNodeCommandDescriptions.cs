using Obbera.Framework.Archive.BL.Interfaces.Description;

namespace Obbera.BusinessObjects.Archive.Interfaces
{
    /// <summary>
    /// Interface for an archive node command description.
    /// It contains a project command description and command descriptions for some device commands (from project structure).
    /// </summary>
    public interface IObberaArchiveNodeCommandDescriptions
    {
        /// <summary>
        /// Gets the paste device node command description (from project structure).
        /// </summary>
        /// <value>
        /// The paste device command description (from project structure).
        /// </value>
        ICustomNodeCommandDescription PasteDeviceNodesCommandDescription { get; }
        /// <summary>
        /// Gets the paste pc node command description (from project structure).
        /// </summary>
        /// <value>
        /// The paste pc command description (from project structure).
        /// </value>
        ICustomNodeCommandDescription PastePcNodesCommandDescription { get; }
        /// <summary>
        /// Adds the import measurement command description.
        /// </summary>
        /// <param name="des">The description.</param>
        void AddImportMeasurementCommandDescription(ICustomNodeCommandDescription des);
        /// <summary>
        /// Adds the import archive node command description.
        /// </summary>
        /// <param name="des">The description.</param>
        void AddImportArchiveNodeCommandDescription(ICustomNodeCommandDescription des);
        /// <summary>
        /// Adds the paste device node command description (from project structure).
        /// </summary>
        /// <param name="des">The description.</param>
        void AddPasteDeviceNodesCommandDescription(ICustomNodeCommandDescription des);
        /// <summary>
        /// Adds the paste pc node command description (from project structure).
        /// </summary>
        /// <param name="des">The description.</param>
        void AddPastePcNodesCommandDescription(ICustomNodeCommandDescription des);
    }
}
