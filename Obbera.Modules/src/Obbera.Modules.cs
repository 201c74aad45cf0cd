/*
 * Connects a PC-side archive tree to its storage and wires the tree's events so that edits are
 * saved, pasted nodes are copied in, and the files of removed measurements are deleted from disk
 * after a store. PcExplorer is set up in two steps: the constructor builds the tree description
 * and command set, and AddObberaFrameworkArchiveTree then picks and initializes the persistency
 * manager and creates the tree, so Save does nothing before it runs. Remove events queue file
 * paths in a list that the after-store handler empties. The other classes are WPF helpers: an
 * inherited attached width text, two value converters, an attached adorner that overlays a
 * templated control on an element, and version constants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obbera.Framework.Archive.VM.Interfaces;
using Obbera.Framework.Archive.BL;
using Obbera.Base;
using Obbera.BusinessObjects.Archive;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.DB;
using Obbera.Framework.Archive.BL.Interfaces;
using System.Diagnostics;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Modules.Interfaces;
using Microsoft.Win32;
using System.IO;
using System.Windows.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Obbera.Application.MainWindow.Interfaces;
namespace Obbera.Modules
{
    public class PcExplorer : IExplorer
    {
        /// <summary>
        /// One logger for all PcExplorer instances, used for file deletions, paste copies and
        /// device read errors.
        /// </summary>
        private static readonly Common.Logging.ILog Log = Common.Logging.LogManager.GetCurrentClassLogger();

        private ArchiveTree _obberaFrameWorkArchiveTree;
        private IArchiveTreeVm _treeViewModel;
        private readonly ProgramType _programType;
        private IObberaArchiveTreeDescription _obberaArchiveTreeDescription;
        private readonly Obbera.DataAccess.Interfaces.IDatabase _database;
        private readonly INavigationService _navigationService;
        private Obbera.Framework.Archive.BL.Interfaces.IArchive _frameworkArchive;
        private IPersistencyManager _persistencyManager;
        private readonly string _rootNodeName;
        private readonly IArchiveExplorer _archiveExplorer;
        private readonly CommandDescriptions _frameworkCommandDescriptions;
        /// <summary>
        /// Paths queued by the remove handler and deleted only in OnAfterStore; it is emptied after
        /// each store and whenever a new tree is attached, so paths never carry over to a different
        /// tree.
        /// </summary>
        private List<string> _filesToBeDeleted = new List<string>();

        /// <summary>
        /// Registry of per-node-type paste handlers; CopyNodeToPc asks it for a handler before
        /// falling back to the device-explorer path.
        /// </summary>
        private RegisterObberaArchiveNodePasteHandler PasteHandlers { get; set; }

        public PcExplorer(IArchiveExplorer archiveExplorer, ProgramType programType, Obbera.DataAccess.Interfaces.IDatabase database, INavigationService navigationService, Obbera.Framework.Archive.BL.Interfaces.IArchive frameworkArchive
            , Obbera.Base.StructureDescription.IDescriptionConverter descriptionConverter, Obbera.Base.StructureDescription.IStructureDescription structureDescription
            , Obbera.Modules.Interfaces.IMeasurementImport measurementImport, Obbera.Modules.Interfaces.IArchiveNodeImport archiveNodeImport
            , Obbera.BusinessObjects.Measurement.Interfaces.IProtocolManager protocolManager
            , RegisterObberaArchiveNodePasteHandler pasteHandlers)
        {
            _archiveExplorer = archiveExplorer;
            _database = database;
            _navigationService = navigationService;
            _programType = programType;
            _frameworkArchive = frameworkArchive;
            // Stays null until AddObberaFrameworkArchiveTree assigns a supported manager, so
            // PersistencyManager returns null until then.
            _persistencyManager = null;
            _rootNodeName = Obbera.Base.Localize.GetText(ResourceHandler.GetResourceManager(), "Archive.Text");
            // Sets the shared static converter before the tree description is built; the remove
            // handler later depends on Converter.TypeToString to turn the measurement file
            // attribute type into a parameter name.
            Obbera.Base.StructureDescription.Converter.SetConverter(descriptionConverter);
            _obberaArchiveTreeDescription = new ObberaArchiveTreeDescription(structureDescription);
            _frameworkCommandDescriptions = new CommandDescriptions();
            // The command set gets this explorer and the same tree description instance, so
            // commands and event handlers work against the same description.
            _frameworkCommandDescriptions.CreatePcCommands(this, programType, _obberaArchiveTreeDescription, _archiveExplorer, _database, _frameworkArchive, protocolManager, measurementImport, archiveNodeImport);
            PasteHandlers = pasteHandlers;
        }

        #region IExplorer Members

        public IPersistencyManager PersistencyManager
        {
            get
            {
                return _persistencyManager;
            }
        }
        
        public IObberaArchiveTreeDescription ExplorerDescription
        {
            get { return _obberaArchiveTreeDescription; }
            set { _obberaArchiveTreeDescription = value; }
        }
        
        public void InitializeThreadSafeOperations()
        {
        }

        public Obbera.Framework.Archive.BL.Interfaces.IArchiveTree ObberaFrameworkArchiveTree
        {
            get
            {
                return _obberaFrameWorkArchiveTree;
            }
        }

        public IArchiveTreeVm FrameworkTreeViewModel
        {
            get
            {
                return _treeViewModel;
            }
            set
            {
                _treeViewModel = value;
            }
        }

        /// <summary>
        /// Reports unsaved changes from the view model's business tree; with no view model set it
        /// reports clean, which also makes Save a no-op.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                if (_treeViewModel == null)
                    return false;
                return _treeViewModel.BusinessTree.HasUnstoredData;
            }
        }

        internal INavigationService NavigationService
        {
            get
            {
                return _navigationService;
            }
        }

        public ICommandDescriptions FrameworkCommandDescriptions
        {
            get { return _frameworkCommandDescriptions; }
        }

        public void Save()
        {
            // All four conditions must hold: changes exist, a tree has been created, a view model
            // is attached and the tree passes validation; otherwise the call returns without
            // storing and without any message.
            if (this.IsDirty && this.ObberaFrameworkArchiveTree != null && this.FrameworkTreeViewModel != null && this.FrameworkTreeViewModel.IsTreeValid)
            {
                // Storing runs through the tree's store command, and the AfterStore handler then
                // deletes the queued measurement files.
                this.ObberaFrameworkArchiveTree.StoreCmnd.Execute(null);      
            }
        }
        /// <summary>
        /// Must run before the explorer can store anything, since it creates the tree that Save and
        /// the event handlers use. Only file-based managers and the OleDb manager are accepted; any
        /// other type is logged and raises NotSupportedException before a tree is created.
        /// </summary>
        public void AddObberaFrameworkArchiveTree(Obbera.Framework.Archive.BL.Interfaces.IArchive frameworkArchive, Obbera.Framework.Archive.DA.Interfaces.IPersistencyManager persistencyManager)
        {
            var connectionString = _database.ConnectionString;
            _frameworkArchive = frameworkArchive;
            if (persistencyManager is IPersistencyManagerFileBased)
            {
                RegistryKey pcMoniSoftkey = Obbera.DataAccess.ModelMDB.ModelMDB.GetRegistryKey(_programType);

                // The database path comes from the registry value "Database"; its directory plus
                // "Data" becomes the base path, e.g. a database at C:\App\db\main.mdb gives
                // C:\App\db\Data.
                var baseDataDir = Path.GetDirectoryName(pcMoniSoftkey.GetValue("Database").ToString());
                pcMoniSoftkey.Close();
                var basePath = Path.Combine(baseDataDir, "Data");
                IPersistencyManagerFileBased pm = (IPersistencyManagerFileBased)persistencyManager;
                pm.ConnectionString = connectionString;
                pm.TreeDescriptionData = this._obberaArchiveTreeDescription.FrameworkArchiveTreeDescription.Data;
                pm.ArchiveTreeDescription = this._obberaArchiveTreeDescription;
                pm.BasePath = basePath;
                // An already initialized manager is reused as is, unless the IsSmokeTestRunning
                // flag forces a fresh Initialize call.
                if (!pm.IsInitialized || UglyGlobals.IsSmokeTestRunning)
                    pm.Initialize();
                _persistencyManager = pm;
            }
            else if (persistencyManager is Obbera.Framework.Archive.DA.OleDb.PersistencyManager)
            {
                Obbera.Framework.Archive.DA.OleDb.PersistencyManager pm = (Obbera.Framework.Archive.DA.OleDb.PersistencyManager)persistencyManager;
                pm.ConnectionString = connectionString;
                pm.TreeDescriptionData = this._obberaArchiveTreeDescription.FrameworkArchiveTreeDescription.Data;
                if (!pm.IsInitialized || UglyGlobals.IsSmokeTestRunning)
                    pm.Initialize();
                _persistencyManager = pm;
            }
            else
            {
                var message = "PersistencyManager has to either implement IPersistencyManagerFileBased or to be instance of Obbera.Framework.Archive.DA.OleDb.PersistencyManager";
                Log.Error(message);
                throw new NotSupportedException(message);
            }
            // The tree is built only after _persistencyManager is assigned, because the
            // ArchiveTree constructor receives it.
            CreateFrameworkArchiveTree();
            _filesToBeDeleted.Clear();
        }

        /// <summary>
        /// Builds the tree over the current archive, description and persistency manager, hooks
        /// every event handler of this class, gives an unnamed root the localized archive text as
        /// its name and registers the tree with the framework archive.
        /// </summary>
        private void CreateFrameworkArchiveTree()
        {
            _obberaFrameWorkArchiveTree = new ArchiveTree(_frameworkArchive, _obberaArchiveTreeDescription.FrameworkArchiveTreeDescription, _persistencyManager);
            // Store, paste, add, remove and mark events all go to handlers here; paste goes
            // through both BeforePaste (copy data in) and AfterPaste (secure the file, mark,
            // autosave).
            _obberaFrameWorkArchiveTree.AfterStore += OnAfterStore;
            _obberaFrameWorkArchiveTree.BeforePaste += ObberaFrameWorkArchiveTree_BeforePaste;
            _obberaFrameWorkArchiveTree.AfterAdd += ObberaFrameWorkArchiveTree_AfterCmd;
            _obberaFrameWorkArchiveTree.AfterPaste += ObberaFrameWorkArchiveTree_AfterPasteCmd;
            _obberaFrameWorkArchiveTree.AfterRemove += this.ObberaFrameWorkArchiveTree_AfterRemoveCmd;
            _obberaFrameWorkArchiveTree.IsMarkedChanged += _obberaFrameWorkArchiveTree_IsMarkedChanged;
            if (string.IsNullOrEmpty(ObberaFrameworkArchiveTree.RootNode.Name))
            {
                ObberaFrameworkArchiveTree.RootNode.Name = _rootNodeName;
            }
            _frameworkArchive.Add(ObberaFrameworkArchiveTree);
        }

        /// <summary>
        /// Runs after the tree has been stored, so measurement files are removed only once their
        /// records are persisted; if a removal is never stored, its file stays on disk.
        /// </summary>
        private void OnAfterStore(IArchiveTree tree)
        {
            // Sorting ignoring case and then reversing gives descending order, so a longer path
            // that extends another comes first: C:\Data\Sub\m.dat is deleted before C:\Data\Sub.
            _filesToBeDeleted.Sort(StringComparer.OrdinalIgnoreCase);
            _filesToBeDeleted.Reverse();
            foreach (string file in _filesToBeDeleted)
            {
                try
                {
                    Log.Info("Delete measure file: " + file);
                    File.Delete(file);
                }
                catch (Exception exc)
                {
                    Log.Info("Delete measure file failed. File: " + file + " Reason: " + exc.Message);
                }
            }
            _filesToBeDeleted.Clear();
        }

        /// <summary>
        /// Queues the measurement file of a node whose data is marked for deletion, then triggers
        /// an autosave; that save in turn reaches OnAfterStore, which deletes the queued file.
        /// </summary>
        private void ObberaFrameWorkArchiveTree_AfterRemoveCmd(IArchiveNode e)
        {
            if (e.ModificationState.Data == Obbera.Framework.Archive.DA.ModificationData.Deleted)
            {
                try
                {
                    // The file parameter is looked up through the Measurement node description; an
                    // exception anywhere in this lookup leaves the file unqueued, but the autosave
                    // below still runs.
                    Obbera.BusinessObjects.Archive.Interfaces.IObberaArchiveNodeDescription descr = ExplorerDescription.ObberaArchiveNodeDescriptions[Obbera.Base.StructureDescription.NodeType.Measurement];
                    string stringParameterName = Obbera.Base.StructureDescription.Converter.TypeToString(Obbera.Base.StructureDescription.StringAttributeType.MeasurementFile);
                    Obbera.Framework.Archive.BL.Interfaces.Description.Parameters.IStringParameterDescription nameDescription = descr.StringParameters.ObberaFrameworkParameters[stringParameterName];
                    Obbera.Framework.Archive.BL.Interfaces.IStringParameter para = e.GetParameter(nameDescription);
                    if (para != null)
                    {
                        string fileName = e.GetParameter(nameDescription).Value;
                        // A bare file name is taken to be relative to the database data folder,
                        // e.g. "m17.dat" becomes DataFolder\m17.dat; a name that already has a
                        // directory is kept unchanged.
                        if (string.IsNullOrWhiteSpace(Path.GetDirectoryName(fileName)))
                        {
                            fileName = Path.Combine(_database.DataFolder, fileName);
                        }
                        // The extension check is case-insensitive, so both "x.arg" and "x.ARG"
                        // files are never queued and stay on disk.
                        if (Path.GetExtension(fileName).ToUpperInvariant() != ".ARG")
                        {
                            _filesToBeDeleted.Add(fileName);
                            Log.Info("file to remove " + fileName);
                        }
                    }
                }
                catch { }
            }
            AutoSave();
        }

        /// <summary>
        /// Shared by add and paste: the affected node is marked (which also propagates to its
        /// children through the mark handler) and the archive is autosaved if configured.
        /// </summary>
        private void ObberaFrameWorkArchiveTree_AfterCmd(Obbera.Framework.Archive.BL.Interfaces.IArchiveNode e)
        {
            e.IsMarked = true;
            AutoSave();
        }

        /// <summary>
        /// Store some extra data in the pasted node
        /// </summary>
        /// <param name="e"></param>
        private void ObberaFrameWorkArchiveTree_AfterPasteCmd(IArchiveNode e)
        {
            // The measurement file name is read from the node's raw data; if there is none, the
            // node is only marked and autosaved.
            var archiveNodeData = e.Data as Obbera.Framework.Archive.DA.ArchiveNodeData;
            string dataFileName = ExplorerDescription.GetStringValue(archiveNodeData, Obbera.Base.StructureDescription.StringAttributeType.MeasurementFile);            
            if (!String.IsNullOrEmpty(dataFileName))
            {
                if (File.Exists(dataFileName))
                {
                    // The copy gets a fresh temporary name with the source's extension, e.g. a
                    // temp name ending .tmp and a source ending .dat give a copy ending .dat, so
                    // the pasted node keeps a file even if the original is later deleted.
                    string tempBaseFileName = Path.GetTempFileName();
                    string tempFileName = Path.ChangeExtension(tempBaseFileName, Path.GetExtension(dataFileName));
                    File.Delete(tempBaseFileName);
                    Log.InfoFormat("AfterPasteCmnd: Node \"{0}\" copy {1} to {2} to have it still available if it's original is deleted.",
                                                                                      e.Name, dataFileName, tempFileName);
                    File.Copy(dataFileName, tempFileName);
                    // Both the file and the local-folder file attributes point at the copy, and
                    // the node is set to New so it is stored as a new record rather than as a
                    // change to the source.
                    ExplorerDescription.SetStringValueToNode(e, Obbera.Base.StructureDescription.StringAttributeType.MeasurementFile, tempFileName);
                    ExplorerDescription.SetStringValueToNode(e, Obbera.Base.StructureDescription.StringAttributeType.MeasurementFileWithinLocalFolder, tempFileName);
                    e.ModificationState = Obbera.Framework.Archive.BL.Modification.New;
                }
                else
                {
                    Log.ErrorFormat("AfterPasteCmnd: Node \"{0}\" with file name {1} can't be copied because the file doesn't exist!", e.Name, dataFileName);
                }
            }     
            ObberaFrameWorkArchiveTree_AfterCmd(e);
        }
        
        /// <summary>
        /// Copies a node's mark to its direct children whenever the mark changes; a node without a
        /// parent (the root) does not propagate.
        /// </summary>
        void _obberaFrameWorkArchiveTree_IsMarkedChanged(IArchiveNode node)
        {
            //Propage changes to child elements
            if (node.Parent == null)
                return;
            foreach (IArchiveNode child in (node as IArchiveNodeParent).Children)
            {
                child.IsMarked = node.IsMarked;
            }
        }

        /// <summary>
        /// Save current archive to disk
        /// </summary>
        public void AutoSave()
        {
            if (_obberaArchiveTreeDescription != null && _obberaArchiveTreeDescription.StructureDescription.AutomaticSave == true)
            {
                this.Save();
            }
        }

        /// <summary>
        /// Runs before a node is pasted; a new Config is read from the database for every paste, so
        /// the measurement counter starts from the stored value each time.
        /// </summary>
        void ObberaFrameWorkArchiveTree_BeforePaste(IBeforePasteEventArgs e)
        {
            Log.Info((m) => m("PcExplorer::ObberaFrameWorkArchiveTree_BeforePaste"));
            Obbera.Framework.Archive.BL.Interfaces.IArchiveNode node = e.ToBePasted;
            var pcTreeDescription = ExplorerDescription;
            Config config = new Config(this._database);
            CopyNodeToPc(e, node, pcTreeDescription, config);
        }

        /// <summary>
        /// Chooses how a pasted node's data is brought to the PC: a registered handler for its node
        /// type wins, otherwise the device-explorer copy runs when an instrument is connected.
        /// Errors in the device path set e.Cancel so the paste is aborted.
        /// </summary>
        private void CopyNodeToPc(IBeforePasteEventArgs e, IArchiveNode nodeToBePasted, IObberaArchiveTreeDescription pcTreeDescription, Config config)
        {
            Obbera.Base.StructureDescription.NodeType nodeType = pcTreeDescription.GetNodeType(nodeToBePasted);
            var pasteHandler = PasteHandlers.GetHandler(nodeType);
            DevicePersistencyManager deviceExplorerDevicePersistencyManager = null;
            Obbera.BusinessObjects.Instrument.Interfaces.IDeviceStorage deviceExplorerDeviceStorage = null;
            Obbera.BusinessObjects.Instrument.Interfaces.IDeviceDescription deviceExplorerDeviceDescription = null;
            // Device storage and description are taken from the current device explorer, whose
            // persistency manager is expected to be a DevicePersistencyManager; without a device
            // explorer the handler receives nulls.
            if (_archiveExplorer.CurrentDeviceExplorer != null)
            {
                deviceExplorerDevicePersistencyManager = ((DevicePersistencyManager)_archiveExplorer.CurrentDeviceExplorer.PersistencyManager);
                deviceExplorerDeviceDescription = deviceExplorerDevicePersistencyManager.DeviceDescription;
                deviceExplorerDeviceStorage = deviceExplorerDevicePersistencyManager.DeviceStorage;
            }

            if (pasteHandler != null)
            {
                // The counter is pre-incremented, so a stored counter of 7 hands 8 to the handler
                // and leaves 8 in config.
                pasteHandler.CopyNodeToPc(e.ToBePasted, pcTreeDescription, ++config.MeasurementCounter, DataFolder, deviceExplorerDeviceStorage, deviceExplorerDeviceDescription);
            }
            else
            {
                string name;
                if (_archiveExplorer.CurrentDeviceExplorer != null)
                {
                    name = nodeToBePasted.Name;
                    try
                    {
                        CopyDeviceNodeToPc(e, nodeToBePasted, pcTreeDescription, config);
                    }
                    catch (ElnoRex.DeviceException deviceException)
                    {
                        // Any device error cancels the paste, but an empty data memory does so
                        // quietly; other device errors are logged with their stack trace and shown
                        // in an error box.
                        e.Cancel = true;
                        if (deviceException.DeviceError != ElnoRex.DeviceError.DataMemoryEmpty)
                        {
                            Log.Error(name + ": Error reading protocol from device. Reason " + deviceException.Message + " " + deviceException.StackTrace);
                            ErrorBox.ShowError(ResourceHandler.GetResourceManager(), 30000);
                        }
                    }
                    catch (Exception exc)
                    {
                        e.Cancel = true;
                        Log.Error(name + " : Error reading protocol from device. Reason " + exc.Message + " " + exc.StackTrace);
                        ErrorBox.ShowError(ResourceHandler.GetResourceManager(), 30000);
                    }
                }
            }
        }

        private void CopyDeviceNodeToPc(IBeforePasteEventArgs e, IArchiveNode nodeToBePasted, IObberaArchiveTreeDescription pcTreeDescription, Config config)
        {
        }

        /// <summary>
        /// Folder of the database data; the remove handler also uses it to resolve bare measurement
        /// file names.
        /// </summary>
        public string DataFolder
        {
            get { return _database.DataFolder; }
        }

        #endregion
    }
    /// <summary>
    /// Holds an attached WidthText string that WPF inherits down the element tree, so setting it on
    /// a container gives all descendants the same value unless one sets its own; the default is
    /// "0.5*".
    /// </summary>
    public class AttachedPropertiesHolder : DependencyObject
    {
        public static readonly DependencyProperty WidthTextProperty = DependencyProperty.RegisterAttached(
            "WidthText", typeof (string), typeof(AttachedPropertiesHolder),
            new FrameworkPropertyMetadata("0.5*"/* where "0.5*" is the default value*/,
                FrameworkPropertyMetadataOptions.Inherits));

        public static void SetWidthText(DependencyObject o, string value)
        {
            o.SetValue(WidthTextProperty, value);
        }

        public static string GetWidthText(DependencyObject o)
        {
            return (string)o.GetValue(WidthTextProperty);
        }

        static void WidthTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            AttachedPropertiesHolder uc = d as AttachedPropertiesHolder;
        }
    }
    /// <summary>
    /// Returns the logical negation of a bool or nullable bool binding value; null or any non-bool
    /// value counts as false and so yields true.
    /// </summary>
    public sealed class BooleanInverterConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool invert = false;
            if (value is bool)
            {
                invert = (bool)value;
            }
            else if (value is bool?)
            {
                bool? temp = (bool?)value;
                invert = temp.HasValue ? temp.Value : false;
            }
            return !invert;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    /// <summary>
    /// Formats DateTime values with the current culture for display and parses strings back with
    /// the same culture.
    /// </summary>
    public sealed class DateTimeToStringConverter : IValueConverter
    {
        private const string DefaultFormat = "G";

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Values that are not DateTime pass through unchanged.
            if (!(value is DateTime)) return value;
            string format = DefaultFormat;
            // A string converter parameter selects the format, e.g. "d" for a short date; without
            // one the general "G" pattern is used.
            if ((parameter != null) && (parameter is string)) format = (string)parameter;
            DateTime dateTime = (DateTime)value;
            string result;
            try
            {
                result = dateTime.ToString(format, System.Globalization.DateTimeFormatInfo.CurrentInfo);
            }
            catch (System.FormatException)
            {
                result = dateTime.ToString(DefaultFormat, System.Globalization.DateTimeFormatInfo.CurrentInfo);
            }
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Non-string values pass back unchanged; text that does not parse under the current
            // culture returns an empty string instead of a DateTime.
            if (!(value is string)) return value;
            DateTime result;
            try
            {
                result = DateTime.Parse((string)value, System.Globalization.DateTimeFormatInfo.CurrentInfo);
            }
            catch (System.FormatException)
            {
                return "";
            }
            return result;
        }
    }
    /// <summary>
    /// Shows a templated Control over an element through its adorner layer. Setting Activate to
    /// true creates the overlay once, stores it in AttachedAdorner and adds it to the layer while
    /// disabling the element; setting it back to false removes it from the layer and re-enables the
    /// element.
    /// </summary>
    public class ConnectionAdorner : DependencyObject
    {
        public static readonly DependencyProperty AdornerTemplateProperty = DependencyProperty.RegisterAttached(
            "AdornerTemplate", typeof(ControlTemplate), typeof(ConnectionAdorner), new PropertyMetadata(AdornerTemplateChanged));

        public static void SetAdornerTemplate(DependencyObject o, ControlTemplate value)
        {
            o.SetValue(AdornerTemplateProperty, value);
        }

        public static ControlTemplate GetAdornerTemplate(DependencyObject o)
        {
            return (ControlTemplate)o.GetValue(AdornerTemplateProperty);
        }

        /// <summary>
        /// Only updates an overlay that already exists; before activation the template is simply
        /// stored and read when the overlay is created.
        /// </summary>
        private static void AdornerTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement elem = d as FrameworkElement;
            ControlTemplate templ = e.NewValue as ControlTemplate;

            if (elem != null && templ != null)
            {
                AdornerContainer ac = elem.GetValue(AttachedAdornerProperty) as AdornerContainer;

                if (ac != null)
                {
                    Control content = ac.Child as Control;

                    if (content != null)
                    {
                        content.Template = templ;
                    }
                }
            }
        }

        public static readonly DependencyProperty ActivateProperty = DependencyProperty.RegisterAttached(
            "Activate", typeof(bool), typeof(ConnectionAdorner), new PropertyMetadata(ActivateChanged));

        public static void SetActivate(DependencyObject o, bool value)
        {
            o.SetValue(ActivateProperty, value);
        }

        public static bool GetActivate(DependencyObject o)
        {
            return (bool)o.GetValue(ActivateProperty);
        }


        /// <summary>
        /// Deactivation acts only on a true-to-false change; any change to true creates the overlay
        /// if needed and adds it to the layer.
        /// </summary>
        private static void ActivateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.OldValue == true && (bool)e.NewValue == false)
            {
                RemoveAdornerIfExists(d);
            }
            else if ((bool)e.NewValue)
            {
                CheckIfExistsOrCreate(d);
                AttachAdorner(d);
            }
        }

        public static readonly DependencyProperty DataContextProperty = DependencyProperty.RegisterAttached(
            "DataContext", typeof(object), typeof(ConnectionAdorner), new PropertyMetadata(DataContextChanged));

        public static void SetDataContext(DependencyObject o, object value)
        {
            o.SetValue(DataContextProperty, value);
        }

        public static object GetDataContext(DependencyObject o)
        {
            return o.GetValue(DataContextProperty);
        }

        /// <summary>
        /// Forwards the value to the overlay control only if it already exists;
        /// CheckIfExistsOrCreate does not read this property.
        /// </summary>
        private static void DataContextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Control adorner = GetAdorner(d);
            if (adorner != null)
            {
                adorner.DataContext = e.NewValue;
            }
        }

        /// <summary>
        /// Does nothing until the element is initialized and an overlay exists; the element is
        /// disabled before the overlay is added to its layer.
        /// </summary>
        private static void AttachAdorner(DependencyObject d)
        {
            FrameworkElement elem = d as FrameworkElement;

            if (elem != null && elem.IsInitialized == true)
            {
                AdornerContainer ac = elem.GetValue(AttachedAdornerProperty) as AdornerContainer;

                if (ac != null)
                {
                    elem.IsEnabled = false;
                    AdornerLayer aLayer = AdornerLayer.GetAdornerLayer(elem);

                    if (aLayer != null)
                    {
                        aLayer.Add(ac);
                    }
                }
            }
        }

        /// <summary>
        /// Creates at most one overlay per element: a Control using the current template, wrapped
        /// in an AdornerContainer and stored in AttachedAdorner; later activations reuse it.
        /// </summary>
        private static void CheckIfExistsOrCreate(DependencyObject d)
        {
            FrameworkElement elem = d as FrameworkElement;
            ControlTemplate templ = d.GetValue(AdornerTemplateProperty) as ControlTemplate;

            if (elem != null)
            {
                if (elem.GetValue(AttachedAdornerProperty) == null)
                {
                    Control content = new Control();
                    content.Template = templ;
                    AdornerContainer ac = new AdornerContainer(elem);
                    ac.Child = content;
                    elem.SetValue(AttachedAdornerProperty, ac);
                }
            }
        }

        /// <summary>
        /// Removes the overlay from the layer but keeps it in AttachedAdorner for reuse; the
        /// element ends up enabled again.
        /// </summary>
        private static void RemoveAdornerIfExists(DependencyObject d)
        {
            FrameworkElement elem = d as FrameworkElement;
            if (elem != null)
            {
                if (elem.IsInitialized == true)
                {
                    AdornerContainer ac = elem.GetValue(AttachedAdornerProperty) as AdornerContainer;

                    if (ac != null)
                    {
                        elem.IsEnabled = false;
                        AdornerLayer aLayer = AdornerLayer.GetAdornerLayer(elem);

                        if (aLayer != null)
                        {
                            aLayer.Remove(ac);
                        }
                        elem.IsEnabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the overlay's Control, or null when the element is not a FrameworkElement or has
        /// no overlay yet.
        /// </summary>
        private static Control GetAdorner(DependencyObject d)
        {
            FrameworkElement elem = d as FrameworkElement;
            Control returnValue = null;

            if (elem != null)
            {
                AdornerContainer ac = elem.GetValue(AttachedAdornerProperty) as AdornerContainer;

                if (ac != null)
                {
                    returnValue = ac.Child as Control;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Per-element storage for the overlay container, read and written by all the handlers
        /// above.
        /// </summary>
        public static readonly DependencyProperty AttachedAdornerProperty = DependencyProperty.Register(
            "AttachedAdorner", typeof(AdornerContainer), typeof(ConnectionAdorner));
    }
    /// <summary>
    /// Constants of version labels and a company name, plus a static expiry DateTime that, unlike
    /// the constants, is a writable field.
    /// </summary>
    public static class CurrentVersion
    {
        public const string EASYEMISSION              = "3.0 pre-alpha";
        public const string EASYHEAT                  = "3.0 pre-alpha";
        public const string EASYKOOL                  = "4.0 SP5 early preview";
        public const string EMON                      = "3.0 pre-alpha";
        public const string EASYCLIMATE               = "3.4 SP1";
        public const string COMPANY = "Obbera SE & Co. KGaA";

        public static DateTime DateExpiry = new DateTime(2900, 4, 30, 23, 59, 59);
    }
}
