using Obbera.Framework.Archive.BL.Interfaces;

namespace Obbera.BusinessObjects.Archive.Interfaces
{
    /// <summary>
    /// This interface is used to handle the paste event for nodes.
    /// </summary>
    public interface IObberaArchiveNodePasteHandler
    {
        /// <summary>
        /// Paste given archive node.
        /// </summary>
        /// <param name="pcTreeDescription">The description for the pc archive tree.</param>
        /// <param name="e">The eventargs with the info that is needed for the paste.</param>
        void PasteArchiveNode(IObberaArchiveTreeDescription pcTreeDescription, IBeforePasteEventArgs e);

        /// <summary>
        /// Creates a copy of a node and saves it to the pc archive.
        /// </summary>
        /// <param name="frameworkNodePc">The framework node pc.</param>
        /// <param name="treeDescriptionPc">The tree description pc.</param>
        /// <param name="measurementCounterPc">The measurement counter pc.</param>
        /// <param name="databaseDataFolder">The database data folder.</param>
        /// <param name="deviceStorageObject">The device storage object.</param>
        /// <param name="deviceDescriptionObject">The device description object.</param>
        void CopyNodeToPc(IArchiveNode frameworkNodePc, IObberaArchiveTreeDescription treeDescriptionPc, int measurementCounterPc, string databaseDataFolder, object deviceStorageObject, object deviceDescriptionObject);
    }
}
