/*
 * Contract for an archive component that exposes the framework archive and two explorers, one for
 * the current device and one for the PC, each resettable.
 */
namespace Obbera.Modules.Interfaces
{
    #region Using Directives

    using Obbera.Framework.Archive.BL.Interfaces;

    #endregion

    public interface IArchiveExplorer
    {
        IExplorer CurrentDeviceExplorer { get; }

        IExplorer PcExplorer { get; }

        void ResetPcExplorer ();

        void ResetCurrentDeviceExplorer ();

        void InitializeArchiveNodeCopyConverters ();

        void ConnectDeviceExplorerToFrameworkArchive ();

        IArchive Archive { get; }
    }
}
