/*
 * Hosts the archive explorer page. ExplorerViewModel creates the Explorer view, sets itself as the
 * view's DataContext and wraps the PC archive and the connected device's archive in
 * MeasurementTreeTreeVm objects, which are shown side by side. On activation the PC tree is built
 * at once. The device tree is built after a background initialization and rebuilt whenever the
 * connection changes. The copy commands move nodes between the two trees through
 * CopyUserInteraction; device progress events drive the progress bar and pass on a one-shot cancel
 * flag. Deactivate checks tree validity and unsaved changes before the page may be left.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Obbera.Modules.Explorer;
using Obbera.Modules.Interfaces;
using System.Windows.Controls;
using System.ComponentModel;
using Obbera.BusinessObjects.Instrument.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.VM;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.Base.StructureDescription;
using System.Windows.Input;
using Obbera.BusinessObjects.Measurement.Interfaces;
using ElnoRex.Interfaces;
using Obbera.Modules.Instrument;
using NValidate.Framework;
using Obbera.Base;
using Obbera.Base.StructureDescription;
using Obbera.BusinessObjects.Instrument.Interfaces;
using Obbera.DB;
using Obbera.Framework.Archive.BL;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.VM;

namespace Obbera.Modules.Archive
{
#region view

    /// <summary>
    /// Interaction logic for Explorer.xaml
    /// </summary>
    public partial class Explorer : UserControl
    {
        public Explorer()
        {
            InitializeComponent();
        }
    }
    #endregion region "view"

#region view model
    public class ExplorerViewModel : ObberaPage
    {
        private readonly IConnectionInformer _connectionInformer;
        private readonly IArchiveExplorer _archiveExplorer;
        private readonly System.Resources.ResourceManager _rm;
        private readonly Explorer _wpfPage;
        private readonly ProgramType _programType;

#region init

        /// <summary>
        /// Creates its own Explorer view and makes itself that view's DataContext, so the XAML
        /// bindings (tree view models, ActualProgress, Resttime) resolve against this class. The
        /// trees themselves are not built here; that waits for ActivateWPF.
        /// </summary>
        public ExplorerViewModel(IConnectionInformer connectionInformer,
            IArchiveExplorer archiveExplorer, IProgramTypeProvider progTypeProvider)
            : base(ResourceHandler.GetResourceManager())
        {
            this._programType = progTypeProvider.ProgramType;
            this._connectionInformer = connectionInformer;
            this._archiveExplorer = archiveExplorer;
            this._rm = Localizer.ResourceManager;
            this._wpfPage = new Explorer();
            _cancelPending = false;
            Page = this._wpfPage;
            Page.DataContext = this;
            this._pcSearchControlVm = null;
            this._deviceSearchControlVm = null;
            CreateCommands();
        }

#endregion init

        /// <summary>
        /// Returns whether the page may be left. It always refuses while a device-to-PC copy is
        /// running. For each tree, an invalid tree triggers a question: answering yes discards and
        /// reconnects that tree, answering no keeps the page. Valid trees are auto-saved. Finally,
        /// unsaved changes lead to the save question, unless both trees were just reconnected.
        /// </summary>
        public override bool Deactivate()
        {
            bool isDeviceReconnected = false;
            bool isPcReconnected = false;
            bool iContinue = false;
            // isDeviceReconnected is still false here, so this returns false and the page stays
            // active.
            if (IsDataReading) return isDeviceReconnected;
            if (_archiveExplorer.PcExplorer != null)
            {
                // If the tree isn´t valid don´t save
                // Ask the user wether to reconnect the tree or not
                if (!_archiveExplorer.PcExplorer.FrameworkTreeViewModel.IsTreeValid)
                {
                    if (ErrorBox.ShowYesNo(_rm, 24010) == WPFMessageBoxResult.Yes)
                    {
                        ResetPcTree();
                        isPcReconnected = true;
                    }
                    else
                        return isDeviceReconnected;
                }
                _archiveExplorer.PcExplorer.AutoSave();
            }
            if (_archiveExplorer.CurrentDeviceExplorer != null)
            {
                // If the tree isn´t valid don´t save
                // Ask the user wether to reconnect the tree or not
                if (_archiveExplorer.CurrentDeviceExplorer.FrameworkTreeViewModel != null && !_archiveExplorer.CurrentDeviceExplorer.FrameworkTreeViewModel.IsTreeValid)
                {
                    if (ErrorBox.ShowYesNo(_rm, 24011) == WPFMessageBoxResult.Yes)
                    {
                        ResetDeviceTree();
                        isDeviceReconnected = true;
                    }
                    else
                        return isDeviceReconnected;
                }
                _archiveExplorer.CurrentDeviceExplorer.AutoSave();
            }

            // The save question is skipped only when both flags are true. Reconnecting just one
            // tree still asks about the other tree's changes.
            if (AnyExplorerDirty() && (!isDeviceReconnected || !isPcReconnected))
                iContinue = AskAndSave();
            else
                iContinue = true;
            return iContinue;
        }

        /// <summary>
        /// Yes saves the PC archive, and the device archive only if one exists and is writable. No
        /// discards dirty trees through ResetTrees. Cancel or any other answer returns false and
        /// keeps the page active.
        /// </summary>
        private bool AskAndSave()
        {
            bool isDeactivate = true;
            var result = ErrorBox.ShowYesNoCancel(_rm, 24003);
            switch (result)
            {
                case WPFMessageBoxResult.Yes:
                    this._archiveExplorer.PcExplorer.Save();
                    if (_archiveExplorer.CurrentDeviceExplorer != null && !DeviceReadOnly)
                         this._archiveExplorer.CurrentDeviceExplorer.Save();
                    break;
                case WPFMessageBoxResult.No:
                    ResetTrees();
                    break;
                default:
                    isDeactivate = false;
                    break;
            }
            return isDeactivate;
        }

        /// <summary>
        /// False whenever no device object is reachable through the connection informer. Otherwise
        /// it reports the read-only mode of the device description captured by the last
        /// SetupDeviceView.
        /// </summary>
        public Boolean DeviceReadOnly
        {
            get
            {
                bool readOnly = false;
                if (_connectionInformer != null && _connectionInformer.CurrentDevice != null && _connectionInformer.CurrentDevice.Device != null)
                    readOnly = this._deviceDescription.Device.IsReadOnlyMode;
                return readOnly;
            }
        }

        /// <summary>
        /// Set from DeviceReadOnly each time the device tree view model is built.
        /// </summary>
        private Boolean _deviceWritePermission;

        public Boolean DeviceWritePermission
        {
            get
            {
                return _deviceWritePermission;
            }
            set
            {
                _deviceWritePermission = value;
                OnPropertyChanged("DeviceWritePermission");
            }
        }

#region activate
        /// <summary>
        /// The order matters here. The page is shown first, then the connection handler is attached
        /// once, and only then are the trees built. The help expander gets this view model as its
        /// DataContext. The Config built from the database is what the measurement viewer later
        /// receives.
        /// </summary>
        public override void ActivateWPF(Frame frame, Obbera.DataAccess.Interfaces.IDatabase database, object parameter = null)
        {
            Demand.That(frame, "frame").IsNotNull();
            Demand.That(_archiveExplorer, "ArchiveExplorer").IsNotNull();
            _config = new Obbera.DB.Config(database);

            frame.Navigate(Page);
            AttachToConnectionInformer();
            SetupViews();
            _wpfPage.ucHelp.DataContext = this;
        }

        /// <summary>
        /// Created on every activation and handed to the viewer when a PC measurement is
        /// double-clicked.
        /// </summary>
        private Config _config;
        /// <summary>
        /// A snapshot of the connection informer's current device, refreshed by SetupDeviceView.
        /// </summary>
        private IDeviceDescription _deviceDescription;
        private bool _isDeviceConnected;
        /// <summary>
        /// True while the background device initialization runs. InitializeDeviceTreeVm uses it to
        /// avoid starting a second run.
        /// </summary>
        private bool _isDeviceExplorerDisabled;
        /// <summary>
        /// Keeps repeated activations from subscribing OnConnectionChanged more than once.
        /// </summary>
        private bool _isAttachedToConnectionInformer;

        /// <summary>
        /// Set by the cancel command and consumed by the next progress event.
        /// </summary>
        private bool _cancelPending;

        public bool IsDeviceConnected
        {
            get { return _isDeviceConnected; }
            set
            {
                _isDeviceConnected = value;
                OnPropertyChanged("IsDeviceConnected");
            }
        }

        public bool IsDeviceExplorerDisabled
        {
            get { return _isDeviceExplorerDisabled; }
            private set
            {
                // Skips the change notification when the value is unchanged.
                if (value == _isDeviceExplorerDisabled)
                    return;
                _isDeviceExplorerDisabled = value;
                OnPropertyChanged("IsDeviceExplorerDisabled");
            }
        }
#endregion activate

        public LocalizerClass Localizer
        {
            get { return localize; }
        }

#region revised

        public override string GetName()
        {
            return localize["Name.ArchiveExplorer.Text"];
        }

        public override ImageSource GetImageSource()
        {
            return base.GetImageSource("NavigationIconExplorer");
        }
        public override int GetIndex()
        {
            return 2000;
        }
        public override string GetCategory()
        {
            return localize["Category.Archive.Text"];
        }
        public string InfoText
        {
            get
            {
                return PreviewText(string.Empty);
            }
        }
        public string InfoHeader
        {
            get
            {
                return PreviewHeader(string.Empty);
            }
        }
        public override string PreviewHeader(string applicationName)
        {
            return localize["Preview.ArchiveExplorer.Header"];
        }
        public override string PreviewText(string applicationName)
        {
            // Joins three localized help fragments, separated by single spaces.
            return localize["Preview.ArchiveExplorer.Help1"] + @" " + localize["Preview.ArchiveExplorer.Help2"] + @" " + localize["Preview.ArchiveExplorer.Help3"];
        }
        public override ImageSource PreviewImage(string applicationName)
        {
            return new System.Windows.Media.Imaging.BitmapImage(new Uri(@"pack://application:,,,/Obbera.Modules.Archive;component/images/PreviewArchiveExplorer.png", UriKind.RelativeOrAbsolute));
        }

#endregion revised


        public MeasurementTreeTreeVm PcArchiveTreeViewModel
        {
            get { return _pcArchiveTreeViewModel; }
            private set
            {
                _pcArchiveTreeViewModel = value;
                OnPropertyChanged("PcArchiveTreeViewModel");
            }
        }

        public MeasurementTreeTreeVm DeviceArchiveTreeViewModel
        {
            get { return _deviceArchiveTreeViewModel; }
            private set
            {
                _deviceArchiveTreeViewModel = value;
                OnPropertyChanged("DeviceArchiveTreeViewModel");
            }
        }

        private void SetupViews()
        {
            SetupPcView();
            SetupDeviceView();

        }

        /// <summary>
        /// Does nothing if the PC tree view model already exists, so reactivation reuses it. It
        /// also returns without building anything when the PC explorer has no framework tree or
        /// business tree. Otherwise it expands the root, wires double-click and search handling,
        /// and creates the search control view model only once.
        /// </summary>
        private void SetupPcView()
        {
            if (_pcArchiveTreeViewModel != null)
                return;
            var frameworkTreeViewModel = _archiveExplorer.PcExplorer.FrameworkTreeViewModel;
            IArchiveTree tree = null;

            if (frameworkTreeViewModel != null)
                tree = _archiveExplorer.PcExplorer.FrameworkTreeViewModel.BusinessTree;

            if (tree == null)
                return;
            PcArchiveTreeViewModel = new MeasurementTreeTreeVm(_rm, tree, _archiveExplorer, false, false, false);
            tree.RootNode.IsExpanded = true;
            tree.MeasurementDoubleClick += OnpcFrameworkTreeMeasurementDoubleClick;
            _pcArchiveTreeViewModel.SearchDialog.PropertyChanged += OnSearchDialogPcPropertyChanged;

            if (_pcSearchControlVm == null)
                _pcSearchControlVm = new EasySoftSearchControlVm(_archiveExplorer.PcExplorer.ObberaFrameworkArchiveTree, _archiveExplorer.PcExplorer, _archiveExplorer.Archive.LocalizationDispatcher);

            _archiveExplorer.InitializeArchiveNodeCopyConverters();
        }

        /// <summary>
        /// Builds the device tree only when the current device reports ConnectionState.Connected
        /// and no device tree view model exists yet. A null device counts as not connected.
        /// </summary>
        private void SetupDeviceView()
        {
            _deviceDescription = _connectionInformer.CurrentDevice;
            IsDeviceConnected = _deviceDescription != null && (_deviceDescription.ConnectionState == ConnectionState.Connected);
            if (IsDeviceConnected && DeviceArchiveTreeViewModel == null)
            {
                InitializeDeviceTreeVm();
            }
        }

        private void AttachToConnectionInformer()
        {
            if (!_isAttachedToConnectionInformer)
            {
                _connectionInformer.ConnectionChanged += OnConnectionChanged;
                _isAttachedToConnectionInformer = true;
            }
        }

        /// <summary>
        /// Runs InitializeThreadSafeOperations on a BackgroundWorker while the device explorer is
        /// marked disabled. RunWorkerCompleted is raised through the synchronization context
        /// captured by RunWorkerAsync, which is the UI thread when this is called from the UI. The
        /// view model is built there, and the explorer is enabled again afterwards.
        /// </summary>
        private void InitializeDeviceTreeVm()
        {
            if (_isDeviceExplorerDisabled)
                return;
            // The explorer is captured now. The completion handler reads _archiveExplorer again
            // when it runs.
            var exp = _archiveExplorer.CurrentDeviceExplorer;
            SetDeviceDisabled(true);
            var bw = new BackgroundWorker();
            bw.DoWork += (s, e) =>
            {
                exp.InitializeThreadSafeOperations();
            };
            bw.RunWorkerCompleted += (s, e) =>
            {
                if (e.Error == null)
                    FinalizeInitializationOfDevice(_archiveExplorer);
                else
                    IsDeviceConnected = false;
                SetDeviceDisabled(false);
            };
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Connects the device explorer to the framework archive, then builds the device tree view
        /// model. Every missing piece sets IsDeviceConnected to false, and so does an
        /// InvalidOperationException, so the device side stays unused. For a Obbera175 device the
        /// tree view model is created with the logger-in-progress flag set.
        /// </summary>
        private void FinalizeInitializationOfDevice(IArchiveExplorer archiveExplorer)
        {
            try
            {
                if (archiveExplorer == null)
                    return;
                archiveExplorer.ConnectDeviceExplorerToFrameworkArchive();
                archiveExplorer.InitializeArchiveNodeCopyConverters();
                var currentExplorer = archiveExplorer.CurrentDeviceExplorer;
                if (currentExplorer == null)
                {
                    IsDeviceConnected = false;
                    return;
                }
                var explTreeVm = currentExplorer.FrameworkTreeViewModel;
                if (explTreeVm == null)
                {
                    IsDeviceConnected = false;
                    return;
                }

                var tree = explTreeVm.BusinessTree;
                if (tree != null)
                {
                    bool isLoggerInProgress = false;
                    if (_deviceDescription.DeviceType == DeviceType.Obbera175)
                    {
                        isLoggerInProgress = true;
                    }
                        
                    tree.RootNode.IsExpanded = true;
                    DeviceArchiveTreeViewModel = new MeasurementTreeTreeVm(_rm, tree, _archiveExplorer, true, isLoggerInProgress, DeviceReadOnly);
                    // Write permission is simply the opposite of read-only mode.
                    DeviceWritePermission = !DeviceReadOnly;
                }

                if (DeviceArchiveTreeViewModel == null)
                {
                    IsDeviceConnected = false;
                    return;
                }
                _deviceArchiveTreeViewModel.SearchDialog.PropertyChanged += OnSearchDialogDevicePropertyChanged;

                // Created only once. ResetDeviceTree clears it so the next build creates a fresh
                // one.
                if (_deviceSearchControlVm == null)
                    _deviceSearchControlVm = new EasySoftSearchControlVm(_deviceArchiveTreeViewModel.BusinessTree, _archiveExplorer.CurrentDeviceExplorer, _archiveExplorer.Archive.LocalizationDispatcher);
            }
            catch(System.InvalidOperationException)
            {
                // if this kind of exception comes up when trying to connect, the device isnt really usable
                IsDeviceConnected = false;
            }
        }

        private void SetDeviceDisabled(bool isDisabled)
        {
            IsDeviceExplorerDisabled = isDisabled;
        }

        /// <summary>
        /// On any connection change the device tree is discarded first. SetupDeviceView then finds
        /// no view model and rebuilds it, but only if the new state is Connected.
        /// </summary>
        private void OnConnectionChanged(object sender, ConnectionChangedEventArgs args)
        {
            ResetDeviceTree();
            SetupDeviceView();
        }

        /// <summary>
        /// Opens the viewer for exactly one measurement. A list holding that node is passed,
        /// together with the PC explorer, the program type and the Config, to OnLinkModul with the
        /// index 2010.
        /// </summary>
        private void OnpcFrameworkTreeMeasurementDoubleClick(IArchiveNode measurementNode)
        {
            if (measurementNode != null)
            {
                List<IArchiveNode> measurementNodes = new List<IArchiveNode>();
                measurementNodes.Add(measurementNode);
                OnLinkModul(new LinkModulEventArgs(2010,
                    new Obbera.Modules.Explorer.MeasurementViewerParameter(_archiveExplorer.PcExplorer, measurementNodes, _programType, this._config)));
            }
        }

        /// <summary>
        /// Discards only the trees that have unsaved changes. The device tree is considered only
        /// while a device is connected.
        /// </summary>
        private void ResetTrees()
        {
            if (_archiveExplorer.PcExplorer.IsDirty)
                ResetPcTree();
            if (IsDeviceConnected && _archiveExplorer.CurrentDeviceExplorer.IsDirty)
                ResetDeviceTree();
        }

        /// <summary>
        /// True when the PC archive is dirty and has no automatic save, or when a connected,
        /// writable device archive is dirty and has no automatic save. It always returns false
        /// while the smoke test flag is set.
        /// </summary>
        private bool AnyExplorerDirty()
        {
            return ((_archiveExplorer.PcExplorer.IsDirty && !_archiveExplorer.PcExplorer.ExplorerDescription.StructureDescription.AutomaticSave)
                || (IsDeviceConnected && _archiveExplorer.CurrentDeviceExplorer.IsDirty && !DeviceReadOnly && !_archiveExplorer.CurrentDeviceExplorer.ExplorerDescription.StructureDescription.AutomaticSave)) && !UglyGlobals.IsSmokeTestRunning;
        }

        /// <summary>
        /// Expects PcArchiveTreeViewModel to be set. The double-click handler is removed before the
        /// view model is dropped, so the old tree no longer opens the viewer. Clearing the search
        /// control view model makes SetupPcView build a new one.
        /// </summary>
        private void ResetPcTree()
        {
            PcArchiveTreeViewModel.BusinessTree.MeasurementDoubleClick -= OnpcFrameworkTreeMeasurementDoubleClick;
            PcArchiveTreeViewModel = null;
            _archiveExplorer.ResetPcExplorer();

            _pcSearchControlVm = null;
        }

        /// <summary>
        /// Setting the view model to null is what allows SetupDeviceView to build a new one later.
        /// </summary>
        private void ResetDeviceTree()
        {
            DeviceArchiveTreeViewModel = null;
            _archiveExplorer.ResetCurrentDeviceExplorer();

            _deviceSearchControlVm = null;
        }
        private MeasurementTreeTreeVm _pcArchiveTreeViewModel;
        private MeasurementTreeTreeVm _deviceArchiveTreeViewModel;

        #region search

        private void OnSearchDialogPcPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnSearchDialogPropertyChanged(sender, e, this._pcArchiveTreeViewModel, this._pcSearchControlVm);
        }

        private void OnSearchDialogDevicePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnSearchDialogPropertyChanged(sender, e, this._deviceArchiveTreeViewModel, this._deviceSearchControlVm);
        }

        /// <summary>
        /// Reacts only to Visibility changes of a tree's search dialog. Showing it opens a modeless
        /// SearchWindow owned by the main window and subscribes search-result double-clicks on both
        /// trees. Closing the window hides the tree's search dialog again, which unsubscribes them.
        /// </summary>
        private void OnSearchDialogPropertyChanged(object sender, PropertyChangedEventArgs e, MeasurementTreeTreeVm tree, EasySoftSearchControlVm searchControlVm)
        {
            if (e.PropertyName == "Visibility")
            {
                if (tree.SearchDialog.Visibility == Visibility.Visible)
                {
                    SearchWindow searchWindow = new SearchWindow(searchControlVm);
                    searchWindow.Owner = System.Windows.Application.Current.MainWindow;
                    searchWindow.Closed += (s, a) => tree.SearchDialog.Visibility = Visibility.Hidden;
                    if (DeviceArchiveTreeViewModel != null)
                        DeviceArchiveTreeViewModel.BusinessTree.SearchResultDoubleClick += OnDeviceTreeSearchResultDoubleClick;
                    if (PcArchiveTreeViewModel != null)
                        PcArchiveTreeViewModel.BusinessTree.SearchResultDoubleClick += OnPcTreeSearchResultDoubleClick;

                    searchWindow.Show();
                }
                else
                {
                    if (DeviceArchiveTreeViewModel != null)
                        DeviceArchiveTreeViewModel.BusinessTree.SearchResultDoubleClick -= OnDeviceTreeSearchResultDoubleClick;
                    if (PcArchiveTreeViewModel != null)
                        PcArchiveTreeViewModel.BusinessTree.SearchResultDoubleClick -= OnPcTreeSearchResultDoubleClick;
                }
            }
        }

        /// <summary>
        /// Finds the named MeasurementTree control inside the page, which must match an x:Name in
        /// Explorer.xaml, and then the TreeView named tvMeasurements inside it. It expands the
        /// whole tree and selects the item whose data matches the node, comparing by the Guid
        /// string parameters of the explorer's node descriptions.
        /// </summary>
        private void SearchResultDoubleClickGeneral(IArchiveNode node, IExplorer iExplorer, string treeViewXamlName)
        {
            string typeString = Converter.TypeToString(StringAttributeType.Guid);
            List<IStringParameterDescription> guidStringParameters = GetGuidNodeDescriptionsList(typeString, iExplorer);

            DependencyObject dependencyObject = Page;
            DependencyObject deviceTreeElement = UIHelper.FindChildElement<DependencyObject>(dependencyObject, treeViewXamlName);
            var treeView = UIHelper.FindChildElement<TreeView>(deviceTreeElement, "tvMeasurements");
            if (treeView != null)
            {
                UIHelper.ExpandTreeView(treeView);
                UIHelper.SetSelectedItemByDataContext(treeView, node, guidStringParameters);
            }
        }
        
        private void OnPcTreeSearchResultDoubleClick(IArchiveNode node)
        {
            SearchResultDoubleClickGeneral(node, _archiveExplorer.PcExplorer, "grdPcMeasureSites");
        }

        private void OnDeviceTreeSearchResultDoubleClick(IArchiveNode node)
        {
            SearchResultDoubleClickGeneral(node, _archiveExplorer.CurrentDeviceExplorer, "grdDeviceMeasureSites");
        }

        /// <summary>
        /// Checks every NodeType value and collects the string parameter description registered
        /// under strType for that node type. Node types without a description or without that
        /// parameter are skipped, so the list may be empty.
        /// </summary>
        public static List<IStringParameterDescription> GetGuidNodeDescriptionsList(string strType, IExplorer currentExplorer)
        {
            List<IStringParameterDescription> guidList = new List<IStringParameterDescription>();
            IStringParameterDescription desc;
            foreach (NodeType nodeType in Enum.GetValues(typeof(NodeType)))
            {
                desc = GetOneParamDescription(strType, currentExplorer, nodeType);
                if (desc != null)
                    guidList.Add(desc);
            }
            return guidList;
        }

        private static IStringParameterDescription GetOneParamDescription(string strType, IExplorer currentExplorer, NodeType nodeType)
        {
            IStringParameterDescription foundDesc = null;
            if (currentExplorer.ExplorerDescription.ObberaArchiveNodeDescriptions.ContainsKey(nodeType))
            {
                IObberaArchiveNodeDescription description = currentExplorer.ExplorerDescription.ObberaArchiveNodeDescriptions[nodeType];
                if (description != null && description.StringParameters.ObberaFrameworkParameters.ContainsKey(strType))
                {
                    foundDesc = description.StringParameters.ObberaFrameworkParameters[strType];
                }
            }
            return foundDesc;
        }

        #endregion search
        private EasySoftSearchControlVm _pcSearchControlVm;
        private EasySoftSearchControlVm _deviceSearchControlVm;
        
        #region Commands
        private ICommand _cancelTransferCmd;
        private ICommand _copyFromPcToDeviceCmd;
        private ICommand _copyFromDeviceToPCCmd;

        /// <summary>
        /// A no-op delegate queued through Dispatcher.Invoke so that higher-priority pending work,
        /// such as rendering, runs first.
        /// </summary>
        private static Action emptyDelegate = delegate { };

        /// <summary>
        /// Both copy commands are always executable. The cancel command has no CanExecute.
        /// </summary>
        private void CreateCommands()
        {
            this.CopyFromDeviceToPCCmd = new RelayCommand(a => ExecuteCopyFromDeviceToPC(), b => CanExecuteCopyFromDeviceToPC());
            this.CopyFromPcToDeviceCmd = new RelayCommand(a => ExecuteCopyFromPcToDevice(), b => CanExecuteCopyFromPcToDevice());
            this.CancelTransferCmd = new RelayCommand(a => CancelTransfer());
        }

        public ICommand CancelTransferCmd
        {
            get
            {
                return _cancelTransferCmd;
            }
            set
            {
                _cancelTransferCmd = value;
                OnPropertyChanged("CancelTransferCmd");
            }
        }

        /// <summary>
        /// Only takes effect through OnProgressChanged, which means only during a device-to-PC copy
        /// that raises progress events.
        /// </summary>
        private void CancelTransfer()
        {
            _cancelPending = true;
        }

        public ICommand CopyFromPcToDeviceCmd
        {
            get
            {
                return _copyFromPcToDeviceCmd;
            }
            set
            {
                _copyFromPcToDeviceCmd = value;
                OnPropertyChanged("CopyFromPcToDeviceCmd");
            }
        }
        public ICommand CopyFromDeviceToPCCmd
        {
            get
            {
                return _copyFromDeviceToPCCmd;
            }
            set
            {
                _copyFromDeviceToPCCmd = value;
                OnPropertyChanged("CopyFromDeviceToPCCmd");
            }
        }

        /// <summary>
        /// Runs synchronously on the calling thread. IsDataReading stays true for the whole copy,
        /// so Deactivate refuses to leave meanwhile. The device's Progress event is subscribed only
        /// for the duration of the copy, and it requires CurrentDevice.Device to be non-null. The
        /// copy happens only when a PC tree exists, and afterwards the device explorer is
        /// auto-saved.
        /// </summary>
        private void ExecuteCopyFromDeviceToPC()
        {
            var device = this._connectionInformer.CurrentDevice.Device;
            IsDataReading = true;
            device.Progress += OnProgressChanged;
            try
            {
                if (_pcArchiveTreeViewModel != null)
                {
                    using (new OverrideCursor(System.Windows.Input.Cursors.Wait))
                    {
                        IArchiveExplorer archiveExplorer = _archiveExplorer;
                        IExplorer currentDeviceExplorer = _archiveExplorer.CurrentDeviceExplorer; // source tree
                        IExplorer destExplorer = _archiveExplorer.PcExplorer; // destination tree
                        bool shouldCopyFromDeviceToPC = true;
                        CopyUserInteraction copyUserInteraction = new CopyUserInteraction();
                        copyUserInteraction.InsertNodesWithUserInteraction(archiveExplorer, destExplorer, currentDeviceExplorer, _pcArchiveTreeViewModel, shouldCopyFromDeviceToPC);
                        _archiveExplorer.CurrentDeviceExplorer.AutoSave();
                    }
                }
            }
            finally
            {
                device.Progress -= OnProgressChanged;
                IsDataReading = false;
            }
        }

        /// <summary>
        /// Raised by the device during a copy. A pending cancel is handed over once and then
        /// cleared, so it affects a single progress event and not later transfers.
        /// </summary>
        private void OnProgressChanged(object sender, ProgressEventArgs e)
        {
            Resttime = e.RestTime;
            ActualProgress = e.Percent;
            e.CancelRequest = _cancelPending;
            _cancelPending = false;
        }

        private bool CanExecuteCopyFromDeviceToPC()
        {
            return true;
        }

        private bool _isDataReading;

        public bool IsDataReading
        {
            get { return _isDataReading; }
            set { _isDataReading = value;
            OnPropertyChanged("IsDataReading");
            }
        }
        

        private int _resttime;

        /// <summary>
        /// Rounds the remaining seconds down for display. Above 120 it rounds to whole minutes: 185
        /// becomes 60 * 3 = 180. Above 30 it rounds to steps of five: 47 becomes 5 * 9 = 45. Values
        /// of 30 or less pass through unchanged.
        /// </summary>
        public int Resttime
        {
            get
            {
                return _resttime;
            }
            set
            {
                if (value > 120)   // > 2 Minutes -> 60 Seconds Steps
                    _resttime = (60 * (value / 60));
                else if (value > 30)
                    _resttime = (5 * (value / 5));
                else
                    _resttime = value;
                // These blocking empty invokes let the dispatcher process pending layout and
                // rendering, so the label updates while the copy keeps the UI thread busy.
                _wpfPage.resttime.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, emptyDelegate);
                _wpfPage.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, emptyDelegate);
                OnPropertyChanged("Resttime");
            }
        }

        private int _actualProgress;

        public int ActualProgress
        {
            get
            {
                return this._actualProgress;
            }
            set
            {
                this._actualProgress = value;
                // Same as in Resttime: the blocking empty invoke lets the progress bar repaint
                // during the synchronous copy.
                _wpfPage.progressbar.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, emptyDelegate);
                OnPropertyChanged("ActualProgress");
            }

        }

        /// <summary>
        /// Copies from the PC tree into the device tree and then auto-saves the device explorer,
        /// but only when a device tree exists. Unlike the other direction, it neither sets
        /// IsDataReading nor listens to progress events.
        /// </summary>
        private void ExecuteCopyFromPcToDevice()
        {
            if (_deviceArchiveTreeViewModel != null)
            {
                IArchiveExplorer archiveExplorer = _archiveExplorer;

                IExplorer currentExplorer = _archiveExplorer.CurrentDeviceExplorer; // target tree
                IExplorer opposedExplorer = _archiveExplorer.PcExplorer; // source tree
                bool shouldCopyFromDeviceToPC = false;
                
                CopyUserInteraction copyUserInteraction = new CopyUserInteraction();
                copyUserInteraction.InsertNodesWithUserInteraction(archiveExplorer, currentExplorer, opposedExplorer, _deviceArchiveTreeViewModel, shouldCopyFromDeviceToPC);
                _archiveExplorer.CurrentDeviceExplorer.AutoSave();
            }
        }

        private bool CanExecuteCopyFromPcToDevice()
        {
            return true;
        }
        #endregion
    }
    #endregion region "view model"
}
