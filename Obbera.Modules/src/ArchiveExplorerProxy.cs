/*
 * Defers building the real ArchiveExplorer until one of its members is first used. The constructor
 * only stores the injected services. The first access to RealArchiveExplorer invokes the
 * navigation service factory and constructs the explorer with all of them. Every interface member
 * then forwards to that single cached instance, so the PC explorer, the device explorer and the
 * archive always come from the same object.
 */
using System;

using Autofac;

using Obbera.Application.MainWindow.Interfaces;
using Obbera.Base;
using Obbera.Base.StructureDescription;
using Obbera.BusinessObjects.Instrument.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.DataAccess.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Modules.Interfaces;

namespace Obbera.Modules
{
    public class ArchiveExplorerProxy : IArchiveExplorer
    {
        private readonly ProgramType _programType;
        private ArchiveExplorer _realArchiveExplorer;
        private readonly IDatabase _database;
        /// <summary>
        /// The navigation service is held as a factory and invoked only when the real explorer is
        /// first created, not when the proxy is constructed.
        /// </summary>
        private readonly Func<INavigationService> _navigationService;
        private readonly IConnectionInformer _connectionInformer;
        private IProtocolManager _protocolManager;
        private readonly IDescriptionConverter _descriptionConverter;
        private readonly IStructureDescription _structureDescription;
        private readonly IPersistencyManager _persistencyManager;
        private readonly IMeasurementImport _measurementImport;
        private readonly IArchiveNodeImport _archiveNodeImport;

        public ArchiveExplorerProxy
            (IProgramTypeProvider programTypeProvider,
            IDatabase database,
            Func<INavigationService> navigationService,
            IConnectionInformer connectionInformer,
            IProtocolManager protocolManager,
            IDescriptionConverter descriptionConverter,
            IStructureDescription structureDescription,
            IPersistencyManager persistencyManager,
            IMeasurementImport measurementImport,
            IArchiveNodeImport archiveNodeImport)
        {
            _protocolManager = protocolManager;
            _programType = programTypeProvider.ProgramType;
            _database = database;
            _navigationService = navigationService;
            _connectionInformer = connectionInformer;
            _descriptionConverter = descriptionConverter;
            _structureDescription = structureDescription;
            _persistencyManager = persistencyManager;
            _measurementImport = measurementImport;
            _archiveNodeImport = archiveNodeImport;
        }

        private ArchiveExplorer RealArchiveExplorer
        {
            get
            {
                // The null-coalescing assignment caches the instance, so the factory and
                // constructor run once. Every later call, including the Reset methods, works on
                // the same explorer object.
                return _realArchiveExplorer ?? (_realArchiveExplorer =
                    new ArchiveExplorer(_programType, _database, _navigationService.Invoke(), _connectionInformer,
                                           _protocolManager, _descriptionConverter, _structureDescription, _persistencyManager, _measurementImport, _archiveNodeImport));
            }
        }

        /// <summary>
        /// Even reading these properties triggers creation of the real explorer if it does not
        /// exist yet.
        /// </summary>
        public IExplorer CurrentDeviceExplorer { get { return RealArchiveExplorer.CurrentDeviceExplorer; } }
        public IExplorer PcExplorer { get { return RealArchiveExplorer.PcExplorer; } }

        public void InitializeArchiveNodeCopyConverters()
        {
            RealArchiveExplorer.InitializeArchiveNodeCopyConverters();
        }

        public void ResetPcExplorer()
        {
            RealArchiveExplorer.ResetPcExplorer();
        }

        public void ResetCurrentDeviceExplorer()
        {
            RealArchiveExplorer.ResetCurrentDeviceExplorer();
        }

        public void ConnectDeviceExplorerToFrameworkArchive()
        {
            RealArchiveExplorer.ConnectDeviceExplorerToFrameworkArchive();
        }

        public Framework.Archive.BL.Interfaces.IArchive Archive { get { return RealArchiveExplorer.Archive; } }
    }
}
