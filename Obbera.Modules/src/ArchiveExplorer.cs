namespace Obbera.Modules
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;

    using Autofac;
    using Base;
    using Base.StructureDescription;

    using BusinessObjects.Archive;
    using BusinessObjects.Archive.Interfaces;
    using BusinessObjects.Instrument.Interfaces;
    using BusinessObjects.Measurement.Interfaces;

    using DataAccess.Interfaces;

    using DB;

    using Framework.Archive.BL;
    using Framework.Archive.BL.Interfaces;
    using Framework.Archive.DA.Interfaces;
    using Framework.Archive.VM;
    using Framework.Archive.VM.Interfaces;

    using Modules.Interfaces;

    using Application;
    using Application.MainWindow.Interfaces;
    using NodeType = Obbera.Base.StructureDescription.NodeType;

    /// <summary>
    /// This is the entry point from the module into the framework
    /// </summary>
    public class ArchiveExplorer : IArchiveExplorer
    {
        private readonly ProgramType _programType;

        private readonly IDatabase _database;

        private readonly INavigationService _navigationService;

        private readonly IConnectionInformer _connectionInformer;

        private readonly Archive _frameworkArchive;

        private readonly ILocalizer _localizer;

        private readonly IDescriptionConverter _descriptionConverterPc;

        private readonly IStructureDescription _structureDescriptionOnPc;

        private readonly IPersistencyManager _persistencyManagerOnPc;

        private readonly IMeasurementImport _measurementImportPc;

        private readonly IArchiveNodeImport _archiveNodeImport;

        private DeviceExplorer _deviceExplorer;

        private PcExplorer _pcExplorer;

        private readonly ArchiveVm _archiveVm;

        private bool _converterInitialized;

        private IProtocolManager _protocolManager;

        private RegisterObberaArchiveNodePasteHandler _pasteHandlers;

        /// <summary>
        /// The constructor of obbera archive explorer
        /// </summary>
        /// <param name="programType">The current program type.</param>
        /// <param name="database">The database which should be used</param>
        /// <param name="navigationService">The navigtaion ervice of the application</param>
        /// <param name="connectionInformer">The informer which client is the current connected one.</param>
        /// <param name="protocolManager">Protocol manager</param>
        /// <param name="descriptionConverter">The required description converter</param>
        /// <param name="structureDescription">The required structure treeCreator</param>
        /// <param name="persistencyManager">The persistency manager for fram work </param>
        /// <param name="measurementImport">Measurement import</param>
        /// <param name="archiveNodeImport">Archive node import</param>
        public ArchiveExplorer(
            ProgramType programType,
            IDatabase database,
            INavigationService navigationService,
            IConnectionInformer connectionInformer,
            IProtocolManager protocolManager,
            IDescriptionConverter descriptionConverter,
            IStructureDescription structureDescription,
            IPersistencyManager persistencyManager,
            IMeasurementImport measurementImport,
            IArchiveNodeImport archiveNodeImport)
        {
            _database = database;
            _protocolManager = protocolManager;
            _navigationService = navigationService;
            _connectionInformer = connectionInformer;
            _localizer = CreateLocalizer();
            _programType = programType;
            _descriptionConverterPc = descriptionConverter;
            _structureDescriptionOnPc = structureDescription;
            _persistencyManagerOnPc = persistencyManager;
            _measurementImportPc = measurementImport;
            _archiveNodeImport = archiveNodeImport;

            // create the archive 
            _frameworkArchive = new Archive(_localizer);

            _archiveVm = new ArchiveVm(_frameworkArchive, _localizer);
            _archiveVm.Trees.CollectionChanged += OnAnyTreeCollectionChanged;

            _pcExplorer = null;
            _deviceExplorer = null;
            _converterInitialized = false;

            _pasteHandlers = new RegisterObberaArchiveNodePasteHandler(_programType);
        }

        /// <summary>
        /// Sets both the explorer. This method should only be called from a unit test. Otherwise it will destroy the program
        /// </summary>
        /// <param name="pcExplorer">The explorer on pc</param>
        /// <param name="deviceExplorer">The explorer of the device</param>
        public void SetExplorersOnlyForUnitTests(PcExplorer pcExplorer, DeviceExplorer deviceExplorer)
        {
            _pcExplorer = pcExplorer;
            _deviceExplorer = deviceExplorer;
        }

        /// <summary>
        /// The current explorer of the pc.
        /// </summary>
        public virtual IExplorer PcExplorer
        {
            get
            {
                if (_pcExplorer != null)
                {
                    return _pcExplorer;
                }

                return CreatePcExplorer();
            }
        }

        /// <summary>
        /// The current explorer of the connected device
        /// </summary>
        public IExplorer CurrentDeviceExplorer
        {
            get
            {
                // if the user calls this function twice we don't need to recreate the explorer. 
                if (_deviceExplorer != null)
                {
                    return _deviceExplorer;
                }

                if (!IsDeviceConnected())
                {
                    _deviceExplorer = null;
                    return null;
                }

                // create the explorer on the current connected device
                return CreateDeviceExplorer();
            }
        }

        /// <summary>
        /// Initializes the archive nodes converters for copy&paste from one explorer to another. 
        /// The converters have to created after both explorers are initialized. Otherwise we don't know
        /// the structure descriptions of both explorer which is required to create the converters
        /// </summary>
        public void InitializeArchiveNodeCopyConverters()
        {
            if (!BothArchiveExplorersAvailable())
            {
                return;
            }

            var convertersJoin = from pcNodeDescription in PcExplorerNodeDescriptions()
                                 join deviceNodeDescription in DeviceExplorerNodeDescriptions()
                                 on pcNodeDescription.Key equals deviceNodeDescription.Key
                                 let deviceNode = deviceNodeDescription.Value
                                 let pcNode = pcNodeDescription.Value
                                 select IntroduceNodeConverters(deviceNode, pcNode);

            convertersJoin.ToList();

            _converterInitialized = true;
        }

        private Dictionary<NodeType, IObberaArchiveNodeDescription> DeviceExplorerNodeDescriptions()
        {
            return CurrentDeviceExplorer.ExplorerDescription.ObberaArchiveNodeDescriptions;
        }

        private Dictionary<NodeType, IObberaArchiveNodeDescription> PcExplorerNodeDescriptions()
        {
            return PcExplorer.ExplorerDescription.ObberaArchiveNodeDescriptions;
        }

        private static Tuple<ObberaArchiveNodeConverter, ObberaArchiveNodeConverter> IntroduceNodeConverters(
            IObberaArchiveNodeDescription deviceNode,
            IObberaArchiveNodeDescription pcNode)
        {
            return Tuple.Create<ObberaArchiveNodeConverter, ObberaArchiveNodeConverter>(new ObberaArchiveNodeConverter(deviceNode, pcNode), 
                new ObberaArchiveNodeConverter(pcNode, deviceNode));
        }

        private bool BothArchiveExplorersAvailable()
        {
            return !_converterInitialized && PcExplorer != null && 
                CurrentDeviceExplorer != null && PcExplorer.FrameworkTreeViewModel != null && 
                CurrentDeviceExplorer.FrameworkTreeViewModel != null
                   && CurrentDeviceExplorer.ExplorerDescription != null && PcExplorer.ExplorerDescription != null;
        }

        private ILocalizer CreateLocalizer()
        {
            return new Localizer(ResourceHandler.GetResourceManager());
        }

        private void OnAnyTreeCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action != NotifyCollectionChangedAction.Add)
            {
                return;
            }

            foreach (IArchiveTreeVm newTreeVm in e.NewItems)
            {
                if (_pcExplorer != null && TreeDescriptionComparison(_pcExplorer, newTreeVm))
                {
                    // The PC archive tree has to be the current one in this case
                    PcExplorer.FrameworkTreeViewModel = newTreeVm;
                }

                if (_deviceExplorer != null && TreeDescriptionComparison(_deviceExplorer, newTreeVm))
                {
                    CurrentDeviceExplorer.FrameworkTreeViewModel = newTreeVm;
                }
            }
        }

        private static bool TreeDescriptionComparison(IExplorer explorer, IArchiveTreeVm newTreeVm)
        {
            return explorer.ExplorerDescription.FrameworkArchiveTreeDescription
                        .Equals(newTreeVm.BusinessTree.Description);
        }

        private IExplorer CreatePcExplorer()
        {
            _pcExplorer = new PcExplorer(
                this, 
                _programType, 
                _database, 
                _navigationService, 
                _frameworkArchive, 
                _descriptionConverterPc, 
                _structureDescriptionOnPc, 
                _measurementImportPc,
                _archiveNodeImport,
                _protocolManager,
                _pasteHandlers);

            // add the framework archive to pc explorer
            _pcExplorer.AddObberaFrameworkArchiveTree(_frameworkArchive, _persistencyManagerOnPc);

            // The arachive node converter will not be correctly if the explorer is created
            // after the archive explorer was initialized
            _converterInitialized = false;
            return _pcExplorer;
        }
        

        private IExplorer CreateDeviceExplorer()
        {
            var config = new Config(_database);
            _deviceExplorer = new DeviceExplorer(
                this, 
                _programType, 
                config, 
                _connectionInformer, 
                _frameworkArchive,
                _protocolManager,
                _pasteHandlers);

            // na copy clonveter has to be initialized again because we also created a new device explorer
            _converterInitialized = false;
            return _deviceExplorer;
        }

        private bool IsDeviceConnected()
        {
            IDeviceDescription curDev = _connectionInformer.CurrentDevice;

            return curDev != null && curDev.ConnectionState == ConnectionState.Connected;
        }

        public void ConnectDeviceExplorerToFrameworkArchive()
        {
            if (_deviceExplorer != null)
            {
                _deviceExplorer.AddObberaFrameworkArchiveTree(_frameworkArchive, null);
            }
        }

        public void ResetPcExplorer()
        {
            _pcExplorer = null;
        }

        public void ResetCurrentDeviceExplorer()
        {
            _deviceExplorer = null;
        }

        public IArchive Archive
        {
            get { return _frameworkArchive; }
        }


    }
}
