/*
 * Connects the currently connected device to an archive tree and its storage. At construction the
 * explorer finds, by reflection over assemblies in the application directory, the structure
 * description type whose attribute matches the device's driver name, and builds the tree
 * description and command set from it. InitializeThreadSafeOperations must run before
 * AddObberaFrameworkArchiveTree, since it creates the DevicePersistencyManager the tree is built
 * on; otherwise that method throws. Add, paste and remove events on the tree mark the node and
 * call AutoSave, which may run the tree's store command. DevicePersistencyManager locates a device
 * storage type the same way, delegates Load and Store to it, and keeps the root node data that
 * Store writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Input;
using Common.Logging;
using Obbera.Base;
using Obbera.Base.StructureDescription;
using Obbera.BusinessObjects.Archive;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.BusinessObjects.Instrument.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.DataAccess.Interfaces;
using Obbera.Framework.Archive.BL;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.DA;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces.Description;
using Obbera.Framework.Archive.VM.Interfaces;
using ElnoRex;
using Obbera.Modules.Interfaces;
using Config = Obbera.DB.Config;
using ILog = Common.Logging.ILog;
using LogManager = Common.Logging.LogManager;
using NodeType = Obbera.Base.StructureDescription.NodeType;

namespace Obbera.Modules
{
    /// <summary>
    /// Explorer for one device; its names, description and commands are fixed at construction from
    /// the device connected at that time, and stay empty or null when no device is connected.
    /// </summary>
    public class DeviceExplorer : IExplorer
    {
        #region Private Data
        private IArchiveTreeVm _treeViewModel; // Der Treeview, der auf dem MVC-Modul beruht.
        private ArchiveTree _obberaFrameWorkArchiveTree; // Der Treeview-Container also Model aus MVC
        private IObberaArchiveTreeDescription _obberaArchiveTreeDescription; // Die Beschreibung meines Archiv-Treeview (Welche Nodes sind vorhanden, welche Daten, ...)

        private IArchiveExplorer _archiveExplorer; // Davon mein Archivbaum ein Kind ist
        private IArchive _frameworkArchive; // Das Archiv vom Framework

        private CommandDescriptions _frameworkCommandDescriptions;
        private readonly ProgramType _programType;
        private string _strDeviceName;
        private string _strDriverName;
        private readonly Config _config;
        private readonly IConnectionInformer _connectionInformer;
        private IProtocolManager _protocolManager;
        #endregion

        private RegisterObberaArchiveNodePasteHandler PasteHandlers { get; set; }

        /// <summary>
        /// Any exception from SetExplorerDescription is caught and dropped, so a missing device or
        /// a failed type search leaves _obberaArchiveTreeDescription null; CreateCommands then adds
        /// nothing, but the command collection still exists.
        /// </summary>
        public DeviceExplorer(IArchiveExplorer archiveExplorer, ProgramType programType, Config config, IConnectionInformer connectionInformer, IArchive frameworkArchive,
                              IProtocolManager protocolManager, RegisterObberaArchiveNodePasteHandler pasteHandlers)
        {
            _programType = programType;
            _frameworkCommandDescriptions = null;
            _connectionInformer = connectionInformer;

            _frameworkArchive = frameworkArchive;
            _archiveExplorer = archiveExplorer;

            PersistencyManager = null;
            _strDeviceName = string.Empty;
            _strDriverName = string.Empty;
            _protocolManager = protocolManager;
            _config = config;
            PasteHandlers = pasteHandlers;

            try
            {
                SetExplorerDescription();
            }
            catch
            {
            }

            // The collection must exist before CreateCommands, which fills it.
            _frameworkCommandDescriptions = new CommandDescriptions();
            CreateCommands();
        }

        #region IArchivWorker Member

        public IPersistencyManager PersistencyManager { get; private set; }

        public IObberaArchiveTreeDescription ExplorerDescription
        {
            get { return _obberaArchiveTreeDescription; }
            set { _obberaArchiveTreeDescription = value; }
        }

        public IArchiveTree ObberaFrameworkArchiveTree
        {
            get { return _obberaFrameWorkArchiveTree; }
        }

        public IArchiveTreeVm FrameworkTreeViewModel
        {
            get { return _treeViewModel; }
            set { _treeViewModel = value; }
        }

        /// <summary>
        /// Must be called before AddObberaFrameworkArchiveTree. When SetExplorerDescription did not
        /// set a device name, a localized default is used. The persistency manager built here runs
        /// its own storage type search, which throws if the driver name is null or no single
        /// storage type matches.
        /// </summary>
        public void InitializeThreadSafeOperations()
        {
            ResourceManager rm = ResourceHandler.GetResourceManager();

            if (_strDeviceName.Length == 0)
            {
                _strDeviceName = Localize.GetText(rm, "Archive.Device.Text");
            }

            PersistencyManager = new DevicePersistencyManager(_strDeviceName, _strDriverName, _config, rm, _connectionInformer.CurrentDevice, _obberaArchiveTreeDescription, _protocolManager);
        }

        /// <summary>
        /// Get whether the framework archive has unsaved changes
        /// </summary>
        public bool IsDirty
        {
            // Stays false until a tree view model is assigned through FrameworkTreeViewModel.
            get { return _treeViewModel != null && _treeViewModel.BusinessTree.HasUnstoredData; }
        }

        public ICommandDescriptions FrameworkCommandDescriptions
        {
            get { return _frameworkCommandDescriptions; }
        }

        /// <summary>
        /// Alle Daten des Devices werden gespeichert
        /// </summary>
        public void Save()
        {
            // Stores only when there are unsaved changes, the tree and view model both exist and
            // the tree is valid; otherwise nothing happens. The wait cursor is reset when the
            // using block ends, even if the store command throws.
            if (IsDirty && ObberaFrameworkArchiveTree != null && FrameworkTreeViewModel != null && FrameworkTreeViewModel.IsTreeValid)
            {
                using (new OverrideCursor(Cursors.Wait))
                {
                    ObberaFrameworkArchiveTree.StoreCmnd.Execute(null);
                }
            }
        }

        public void AutoSave()
        {
            // With no description, or with AutomaticSave off, edits stay unsaved until Save is
            // called directly.
            if (_obberaArchiveTreeDescription != null && _obberaArchiveTreeDescription.StructureDescription.AutomaticSave)
            {
                Save();
            }
        }

        /// <summary>
        ///     Baut den Framework-Baum im geerbten Archiv zusammen
        /// </summary>
        /// <param name="archive">Archiv vom Framework</param>
        public void AddObberaFrameworkArchiveTree(IArchive archive, IPersistencyManager persistencyManagerDummy)
        {
            // The archive is recorded before the initialization check, so the field changes even
            // when the method then throws.
            _frameworkArchive = archive;

            if (PersistencyManager == null)
            {
                throw new InvalidOperationException("The DeviceExplorer has not been initialized.");
            }

            // The tree uses the framework part of the description and the persistency manager made
            // in InitializeThreadSafeOperations.
            _obberaFrameWorkArchiveTree = new ArchiveTree(archive, _obberaArchiveTreeDescription.FrameworkArchiveTreeDescription, PersistencyManager);

            // Add and remove share one handler; paste has its own handler, which ends by calling
            // the shared one.
            _obberaFrameWorkArchiveTree.AfterAdd += ObberaFrameWorkArchiveTree_AfterCmd;
            _obberaFrameWorkArchiveTree.AfterPaste += ObberaFrameWorkArchiveTree_AfterPasteCmd;
            _obberaFrameWorkArchiveTree.AfterRemove += ObberaFrameWorkArchiveTree_AfterCmd;
            _obberaFrameWorkArchiveTree.IsMarkedChanged += _obberaFrameWorkArchiveTree_IsMarkedChanged;
            // The root shows the connected device's name, or the localized default.
            _obberaFrameWorkArchiveTree.RootNode.Name = _strDeviceName;
            _obberaFrameWorkArchiveTree.RootNode.IsExpanded = true;




            // The tree is attached to the archive only after its handlers and root node are set
            // up.
            archive.Add(ObberaFrameworkArchiveTree);
        }

        /// <summary>
        /// Copies a node's marked state to its direct children. The root, which has no parent, is
        /// skipped. Every other node reported here is cast to IArchiveNodeParent, so such nodes
        /// must implement it.
        /// </summary>
        private void _obberaFrameWorkArchiveTree_IsMarkedChanged(IArchiveNode node)
        {
            if (node.Parent == null)
            {
                return;
            }

            foreach (IArchiveNode an in ((IArchiveNodeParent)node).Children)
            {
                an.IsMarked = node.IsMarked;
            }
        }

        /// <summary>
        /// For remove, e is the removed node. Device nodes are named with the current time in the
        /// current culture's format, DeviceSettings nodes get the fixed name "ROOT", and the node
        /// is marked before AutoSave.
        /// </summary>
        void ObberaFrameWorkArchiveTree_AfterCmd(IArchiveNode e)
        {
            e.IsMarked = true;

            if (ExplorerDescription.GetNodeType(e) == NodeType.Device)
            {
                e.Data.Name = DateTime.Now.ToString();
            }

            if (ExplorerDescription.GetNodeType(e) == NodeType.DeviceSettings)
            {
                e.Data.Name = "ROOT";
            }

            AutoSave();
        }

        void ObberaFrameWorkArchiveTree_AfterPasteCmd(IArchiveNode e)
        {
            // When pasting nodes between devices the node may be moved to the other archive.
            // Therefore we need to make a copy of the file.

            string strFileName = ExplorerDescription.GetStringValue((e.Data as ArchiveNodeData), StringAttributeType.GeneratedMeasurementFileName);
            // If a file name is stored in the node
            if (!string.IsNullOrEmpty(strFileName))
            {
                // And the file exists
                if (File.Exists(strFileName))
                {
                    // Copy to a different file
                    string reservedTempFile = Path.GetTempFileName();
                    // GetTempFileName creates an empty file under a unique name; the copy reuses
                    // that base name with the source's extension, e.g. tmpA1B2.tmp and meas.csv
                    // give tmpA1B2.csv. The reserved file is deleted so no empty file is left
                    // behind.
                    string newTempFile = Path.ChangeExtension(reservedTempFile, Path.GetExtension(strFileName));
                    File.Delete(reservedTempFile);
                    Log.InfoFormat("AfterPasteCmnd: Node \"{0}\" copy {1} to {2} to have it still available if it's original is deleted.", e.Name, strFileName, newTempFile);
                    // File.Copy without overwrite throws if the target path already exists.
                    File.Copy(strFileName, newTempFile);

                    // And store the new path in the node
                    ExplorerDescription.SetStringValueToNode(e, StringAttributeType.GeneratedMeasurementFileName, newTempFile);

                    // Done implicitly when using setter, but order is essential. So we trigger this here again.
                    ExplorerDescription.SetStringValueToNode(e, StringAttributeType.LastFileName, newTempFile);

                    // Marking the pasted node New makes it count as new data when it is next
                    // stored.
                    e.ModificationState = Modification.New;
                }
                else
                {
                    // A missing file is only logged; the node still goes through the regular
                    // handling below with its old path.
                    Log.ErrorFormat("AfterPasteCmnd: Node \"{0}\" with file name {1} can't be copied because the file doesn't exist!", e.Name, strFileName);
                }
            }
            
            // Regular handling without special cases now.
            ObberaFrameWorkArchiveTree_AfterCmd(e);
        }

        #endregion

        /// <summary>
        ///     Alle Device-spezifischen Einstellungen setzen
        /// </summary>
        private void SetExplorerDescription()
        {
            IDeviceDescription device;

            // Only the device connected at construction time is used; later connection changes do
            // not update this explorer.
            device = _connectionInformer.CurrentDevice;

            // Returning here leaves both names empty and the description null, which the
            // constructor and CreateCommands accept.
            if (device == null || device.ConnectionState != ConnectionState.Connected)
            {
                return;
            }

            _strDeviceName = device.DeviceName;
            _strDriverName = device.DriverName;


            // A connected device with an empty or null driver name is rejected; the constructor
            // catches this exception.
            if (string.IsNullOrEmpty(_strDriverName))
            {
                throw new ArgumentException("No correct device name could be identified.");
            }

            try
            {
                // Scans each DLL in the application base directory whose file name has the given
                // prefix, loads it, and keeps non-abstract IStructureDescription types with a
                // DeviceStructureAttribute. The attribute's DeviceType must equal the driver name
                // exactly, including case, unlike the case-insensitive search in
                // CreateDeviceStorage. The query is lazy, so loading happens when Single runs.
                var devicestorage =
                    from assemblyFile in
                        new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).GetFiles("*.dll")
                            .Where(f => f.Name.StartsWith("ElnoRex."))
                    let assemblies = Assembly.LoadFrom(assemblyFile.FullName)
                    from type in assemblies.GetTypes()
                    let attribute = (DeviceStructureAttribute)type.GetCustomAttributes(typeof(DeviceStructureAttribute), false).FirstOrDefault()
                    where typeof(IStructureDescription).IsAssignableFrom(type) && !type.IsAbstract && attribute != null
                    select
                        new { t = type, deviceType = attribute.DeviceType }
                    into storageInfo
                    where storageInfo.deviceType == _strDriverName
                    select storageInfo.t;

                // Single throws InvalidOperationException on zero or several matches, and the
                // catch below rewraps that with the driver name. Load or reflection errors of
                // other types pass through unchanged.
                Type deviceStorageType = devicestorage.Single();

                object[] parameters = null;
                
                // Only the two driver names listed get the config as a constructor argument,
                // matched case-sensitively; any other driver gets null parameters.
                switch (_strDriverName)
                {
                    case "Vellevia":
                    case "Soldalin":
                        parameters = new object[] { _config };
                        break;
                }

                // The device builds its storage structure from the found type, and the tree
                // description is then created from that structure.
                device.CreateStorageStructure(deviceStorageType, parameters);

                _obberaArchiveTreeDescription = new ObberaArchiveTreeDescription(device.StorageStructure);
            }
            catch (InvalidOperationException ex)
            {
                throw new InvalidOperationException(
                    "Für Device ID " + _strDriverName + " wurde entweder keine oder zu viele Implementierungen für StorageStructure gefunden. Bitte die Benutzung von DeviceStructureAttribute überprüfen.",
                    ex);
            }
        }

        /// <summary>
        /// Erstellt die für das Device gewünschten Kommandos für die Buttons in der 
        /// Toolbar, dem DropDownButton"Extras" und des Kontextmenüs.
        /// </summary>
        private void CreateCommands()
        {
            // No description means no device was connected or the type search failed, so no
            // commands are added.
            if (_obberaArchiveTreeDescription == null)
            {
                return;
            }

            // The driver name is upper-cased so the match ignores case: "Vellevia" becomes
            // "VELLEVIA" and gets the first command set, with protocol manager and config. Every
            // other driver, including the second name in SetExplorerDescription's switch, gets the
            // default set.
            string lower= _strDriverName.ToUpperInvariant();
            switch (lower)
            {
                case "VELLEVIA":
                    _frameworkCommandDescriptions.CreateEasyklimaDeviceCommands(this, _obberaArchiveTreeDescription, _archiveExplorer,
                                                                                _frameworkArchive, _protocolManager, _config);
                    break;
                default:
                    _frameworkCommandDescriptions.CreateEasykoolDeviceCommands(this, _obberaArchiveTreeDescription,
                                                                                _archiveExplorer, _frameworkArchive);
                    break;
            }
        }

        /// <summary>
        /// A static logger shared by all instances; the paste handler writes to it.
        /// </summary>
        private static ILog Log = LogManager.GetCurrentClassLogger();
    }

    /// <summary>
    /// Loads the archive from a device and stores it back through an IDeviceStorage chosen by
    /// driver name. It holds the root node data that Store writes.
    /// </summary>
    public class DevicePersistencyManager : IPersistencyManager
    {
        #region Private Data

        private IDeviceStorage _deviceStorage; // Schnittstelle zum Device
        private IObberaArchiveTreeDescription _obberaArchiveTreeDescription; // In der Archiverstellung werden Nodes und Baumstrukturen beschrieben. Die stelle ich hier künstlich vom Framework-Modell zum Datenmodell nach Obbera

        private IArchiveNodeData _frameworkRootNodeData; // In der Framework-Terminologie ist das mein RootNode "Archive"
        private string _strDeviceName;
        private string _strDriverName;
        private Config _config;
        private IDeviceDescription _deviceDescription;
        private ResourceManager _resourceManager;
        private IProtocolManager _protocolManager;

        #endregion

        /// <summary>
        /// The storage is created right away, so an unknown driver name makes the constructor
        /// throw. The localized measurement prefix is then set on the storage, which must exist by
        /// this point.
        /// </summary>
        public DevicePersistencyManager(string strDeviceName, string strDriverName, Config config, ResourceManager rm, IDeviceDescription deviceDecription, IObberaArchiveTreeDescription obberaArchiveTreeDescription,
                                        IProtocolManager protocolManager)
        {
            _resourceManager = rm;

            _frameworkRootNodeData = null;
            _deviceStorage = null;

            _strDeviceName = strDeviceName;
            _strDriverName = strDriverName;

            _deviceDescription = deviceDecription;

            _config = config;

            _protocolManager = protocolManager;

            _obberaArchiveTreeDescription = obberaArchiveTreeDescription;
            CreateDeviceStorage();

            // Store the localized name used as prefix
            // for storing measurement data.
            _deviceStorage.DefaultMeasurementPrefix = Localize.GetText(_resourceManager, "Enum.Archive.Node.Measurement");
        }

        #region IPersistencyWorker Member

        /// <summary>
        ///     Laedt Daten aus dem Device
        /// </summary>
        public IArchiveNodeData Load()
        {
            using (new OverrideCursor(Cursors.Wait))
            {
                // Whatever Load returns becomes the root data that a later Store writes back,
                // replacing anything set by CreateRootNodeData.
                _frameworkRootNodeData = _deviceStorage.Load(_strDeviceName, _obberaArchiveTreeDescription, _obberaArchiveTreeDescription.FrameworkArchiveTreeDescription.Data.RootNodeDescription , _config, _deviceDescription);
                if (_frameworkRootNodeData != null)
                {
                    // Marking the root New makes the whole loaded archive count as changed.
                    _frameworkRootNodeData.Modification = ModificationData.New; // damit wird das ganze Archiv als aendernswert angesehen
                }
            }
            return _frameworkRootNodeData;
        }

        /// <summary>
        /// Fragt das Storage (Device) ob Storable Daten vorhaden sind.
        /// </summary>
        public bool StoredDataExists
        {
            // Creates the storage first if it does not exist yet, then asks it.
            get
            {
                if (_deviceStorage == null)
                {
                    CreateDeviceStorage();
                }

                return _deviceStorage.StoredDataExists;
            }
        }


        /// <summary>
        ///     Speichert Daten des Archiven ins Device
        /// </summary>
        public void Store()
        {
            // Create the device storage if it doesn't exist yet.
            if (_deviceStorage == null)
            {
                CreateDeviceStorage();
            }

            try
            {
                using (new OverrideCursor(Cursors.Wait))
                {
                    // Writes the root node data from Load or CreateRootNodeData; if neither has
                    // run, null is passed.
                    _deviceStorage.Store(_frameworkRootNodeData, _deviceDescription);
                }
            }
            catch (DeviceException devEx)
            {
                // Not-enough-space errors show message 30010, and every other device error shows
                // 30011. No exception escapes, so a caller such as Save cannot tell that storing
                // failed.
                DeviceError de= devEx.DeviceError;
                switch (de)
                {
                    case DeviceError.ErrDevStorageNotEnoughSpace:
                        ErrorBox.ShowError(ResourceHandler.GetResourceManager(), 30010);
                        break;
                    default:
                        ErrorBox.ShowError(ResourceHandler.GetResourceManager(), 30011);
                        break;
                }
            }
            catch
            {
                // Non-device exceptions also show 30011 and are not rethrown.
                ErrorBox.ShowError(ResourceHandler.GetResourceManager(), 30011);
            }
        }

        public IDeviceStorage DeviceStorage
        {
            get { return _deviceStorage; }
        }

        public IDeviceDescription DeviceDescription
        {
            get { return _deviceDescription; }
        }

        #endregion

        #region Support

        /// <summary>
        /// Reflection search like the explorer's, but it matches IDeviceStorage types with a
        /// DeviceStorageAttribute and compares names ignoring case. The found type must have a
        /// constructor that accepts the protocol manager.
        /// </summary>
        private void CreateDeviceStorage()
        {
            IEnumerable<Type> deviceStorage;


            {
                // Only a null driver name is rejected here; an empty one simply finds no match.
                // For example, "Soldalin" lower-cases to "soldalin", which matches an attribute of
                // "SOLDALIN".
                string strLowerCaseDeviceName= _strDriverName == null ? null : _strDriverName.ToLowerInvariant();


                if (strLowerCaseDeviceName == null)
                {
                    throw new ArgumentException("No correct device name could be identified.");
                }

                try
                {
                    deviceStorage =
                        from assemblyFile in
                            new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).GetFiles("*.dll")
                                .Where(f => f.Name.StartsWith("ElnoRex."))
                        let assemblies = Assembly.LoadFrom(assemblyFile.FullName)
                        from type in assemblies.GetTypes()
                        let attribute =
                            (DeviceStorageAttribute)
                            type.GetCustomAttributes(typeof(DeviceStorageAttribute), false).FirstOrDefault()
                        where typeof(IDeviceStorage).IsAssignableFrom(type) && !type.IsAbstract && attribute != null
                        select new {t = type, deviceType = attribute.DeviceType}
                        into storageInfo where storageInfo.deviceType.ToLowerInvariant() == strLowerCaseDeviceName
                        select storageInfo.t;

                    // Zero or several matching storage types make Single throw, and the catch
                    // rewraps that with the driver name.
                    Type deviceStorageType= deviceStorage.Single();

                    // The protocol manager is the only constructor argument; a missing matching
                    // constructor throws from Activator, outside the InvalidOperationException
                    // handler.
                    _deviceStorage = (IDeviceStorage) Activator.CreateInstance(deviceStorageType, _protocolManager);
                }
                catch (InvalidOperationException ex)
                {
                    throw new InvalidOperationException("Could not create instance of the ElnoRex storage for "+strLowerCaseDeviceName, ex);
                }
            }
        }

        #endregion

        #region Create Node Data

        /// <summary>
        ///     Erstellt einen Node --Wird aus dem Framework aufgerufen
        /// </summary>
        /// <param name="strName">Bezeichner des Nodes</param>
        /// <param name="descriptionData">Beschreibung des Nodes</param>
        public IArchiveNodeData CreateNodeData(string strName, IArchiveNodeDescriptionData descriptionData)
        {
            // Creates node data without touching this manager's state.
            return new ArchiveNodeData(strName, descriptionData);
        }

        /// <summary>
        ///     Erstellt einen Root-Node --Wird aus dem Framework aufgerufen
        /// </summary>
        /// <param name="strName">Rootbezeichner</param>
        public IArchiveNodeData CreateRootNodeData(string strName, IArchiveNodeDescriptionData descriptionData)
        {
            // Replaces the root data that Store writes.
            _frameworkRootNodeData = new ArchiveNodeData(strName, descriptionData);
            return _frameworkRootNodeData;
        }


        #endregion
    }


}
