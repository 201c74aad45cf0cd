/*
 * Backs a table view of a measurement protocol. It hosts an OnlineTable bound to itself and
 * mirrors the protocol's channels into column header strings and its measure data rows into
 * MeasureDataModel rows. It also exposes commands to save, export, save comments and open the
 * computed-channel dialogs. The constructor subscribes to the protocol's Channels and
 * MeasureDataRows collection events, and those handlers keep HeadersData and MeasureData in step.
 * Headers are built once per channel set, guarded by a flag that channel removal, replacement or
 * reset clears. The file also declares small interfaces for chart storage, report images and point
 * lookup.
 */
using Common.Logging;
using NodeType = Obbera.Base.StructureDescription.NodeType;
using Microsoft.Win32;
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.DataAccess.Interfaces;
using Obbera.Library.Measurement;
using Obbera.Modules.Interfaces;
using Obbera.Modules.Explorer;
using GalteDor;
using Obbera.Base;
using Obbera.BusinessObjects.Measurement.Interfaces.ComputedChannel;
using ElnoRex;
using Obbera.DB;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.Report;
using Obbera.Base.StructureDescription;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    /// <summary>
    /// View model for the table tab; the grid's first column is the date/time and each further
    /// column is one channel label.
    /// </summary>
    public class OnlineTableViewModel : OnlineViewModel
    {
        /// <summary>
        /// Set once HeadersData holds the date/time header plus channel labels; while set, both
        /// SetGridColumnHeaders overloads return at once, and only OnChannelsChanged clears it.
        /// </summary>
        private bool _headersDefined;
        private Base.IProgramTypeProvider _programTypeProvider;

        /// <summary>
        /// CreateCommandProperties runs before the fields are assigned, which works because the
        /// command delegates read the fields only when invoked. The two event subscriptions attach
        /// to the protocol instance held by protocolManager at this moment.
        /// </summary>
        public OnlineTableViewModel(IProtocolManager protocolManager, IArchiveExplorer archiveExplorer, IDatabase database, bool readonlyMode,
            MeasurementViewerParameter parameter, Base.IProgramTypeProvider programTypeProvider)
            : base(ResourceHandler.GetResourceManager())
        {
            ReadonlyMode = readonlyMode;
            _programTypeProvider = programTypeProvider;
            ObberaTabItem = new ObberaTabItem
            {
                Header = localize["Tab.Table.Text"]
            };
            // The view's DataContext is this instance, so the grid binds directly to HeadersData,
            // MeasureData and the commands.
            var onlineTable = new OnlineTable { DataContext = this };
            ObberaTabItem.Content = onlineTable;
    
            MeasureData = new ObservableCollection<MeasureDataModel>();
            // Starts with an unpadded date/time label so the grid has a first column before any
            // channel arrives; SetterGridColumnHeaders later replaces it with the padded form.
            HeadersData = new ObservableCollection<string>(new[] { localize["Label.DateTime.Text"] });
            
            CreateCommandProperties();
            _protocol = protocolManager.Protocol;
            _protocolManager = protocolManager;
            _protocolManager.Protocol.Channels.CollectionChanged += OnChannelsChanged;
            _protocolManager.Protocol.MeasureDataRows.CollectionChanged += OnMeasureDataRowsChanged;
            _archiveExplorer = archiveExplorer;
            _database = database;
            _parameter = parameter;
        }

        public IProtocol CurrentProtocol
        {
            get
            {
                return _protocol;
            }
        }

        #region ReadonlyMode
        public bool ReadonlyMode { get; private set; }
        /// <summary>
        /// Inverse of ReadonlyMode, for bindings that need the negated value.
        /// </summary>
        public bool NotReadonlyMode { get{return !ReadonlyMode;} }
        #endregion

        #region HeadersData

        public ObservableCollection<string> HeadersData
        {
            get;             
            private set;
        }
        /// <summary>
        /// Each read creates a new CommentEditor over the current localizer.
        /// </summary>
        public ICellEditorProvider CellEditor
        {
            get
            {
                

                return new CommentEditor(localize);
            }
        }

        #endregion

        #region HeadersDefined
        /// <summary>
        /// Derives headers from the protocol's current Channels collection; does nothing while
        /// headers are already defined.
        /// </summary>
        private void SetGridColumnHeaders()
        {
            if (_headersDefined)
            {
                return;
            }

            var gridHeaders = _protocolManager.Protocol.Channels.Select(y => y.GetUniqueLabel());
            SetterGridColumnHeaders(gridHeaders);
        }

        /// <summary>
        /// Derives headers from the order of one row's measure values rather than from the Channels
        /// collection; the caller passes the first row of an added batch.
        /// </summary>
        private void SetGridColumnHeaders(IMeasureDataRow measureDataRow)
        {
            if (_headersDefined)
            {
                return;
            }
            var gridHeaders = measureDataRow.MeasureValues.Select(v => v.Channel.GetUniqueLabel());
            SetterGridColumnHeaders(gridHeaders);
        }
       

        /// <summary>
        /// Rebuilds HeadersData from scratch, clearing it and then adding the padded date/time
        /// header followed by each label in the order given, and then marks headers as defined.
        /// </summary>
        private void SetterGridColumnHeaders(IEnumerable<string> gridHeaders)
        {
            if (!_headersDefined)
            {
                HeadersData.Clear();
                HeadersData.Add(CreateDateTimeHeader());
                foreach (var gridHeader in gridHeaders)
                {
                    HeadersData.Add(gridHeader);
                }
                _headersDefined = true;
            }
        }

        /// <summary>
        /// Centres the date/time label in about 28 characters. For a 9-character label, lendiff is
        /// 19 and addhalf is 9, so PadLeft(18) and then PadRight(27) yields 27 characters. A label
        /// of 28 or more characters is returned as is, and a null label stays null.
        /// </summary>
        private string CreateDateTimeHeader()
        {
            string single = localize["Label.DateTime.Text"];
            if (single != null)
            {
                int len = single.Length;
                int lendiff = 28 - len;
                // some padding
                if (lendiff > 0)
                {
                    int addhalf = lendiff / 2;
                    single = single.PadLeft(len + addhalf);
                    single = single.PadRight(len + addhalf + addhalf);
                }
            }
            return single;
        }

        /// <summary>
        /// Appends one header per added channel without checking or changing the defined flag; null
        /// entries are skipped, and an entry that is not an IChannel makes the foreach cast throw.
        /// </summary>
        private void AddGridColumnHeaders(System.Collections.IList channelsAdded)
        {
            foreach (IChannel channel in channelsAdded)
            {
                if (channel == null) continue;

                var header = channel.GetUniqueLabel();

                HeadersData.Add(header);
            }
        }
        #endregion

        #region DeleteViewModel
        /// <summary>
        /// Assigned from outside; it must be set before DeleteComputedChannelCommand executes,
        /// because the execute method sets IsOpen on it directly.
        /// </summary>
        internal Table.ComputedChannel.DeleteDialogViewModel DeleteViewModel {get;set;}

        #endregion

        #region EditorViewModel
        /// <summary>
        /// Assigned from outside; the new-channel command stays disabled while it is null, and the
        /// change command uses it without a check.
        /// </summary>
        internal Table.ComputedChannel.FormulaEditorViewModel EditorViewModel { get; set; }
        #endregion

        #region DeleteComputedChannelCommand
        private ICommand deleteComputedChannelCommand;
        public ICommand DeleteComputedChannelCommand
        {
            get
            {
                // Created lazily on first read, so bindings always get the same command instance.
                return deleteComputedChannelCommand
                       ?? (deleteComputedChannelCommand = new RelayCommand(param => deleteComputedChannelCommandExecute(param),
                                                                           param => deleteComputedChannelCanCommandExecute(param)));
            }
        }

        /// <summary>
        /// Enabled only when the protocol is not measuring and at least one channel is an
        /// IComputedChannel.
        /// </summary>
        private bool deleteComputedChannelCanCommandExecute(object param)
        {
            if (!_protocolManager.Protocol.IsMeasuring)
            {
                var noOfComputedChannels = Channels.Where(channel => channel is IComputedChannel).Count();

                return noOfComputedChannels > 0;
            }

            return false;
        }

        private void deleteComputedChannelCommandExecute(object param)
        {
            DeleteViewModel.IsOpen = true; 
        }
        #endregion

        #region ChangeComputedChannelCommand
        private ICommand changeComputedChannelCommand;
        public ICommand ChangeComputedChannelCommand
        {
            get
            {
                return changeComputedChannelCommand
                       ?? (changeComputedChannelCommand = new RelayCommand(param => changeComputedChannelCommandExecute(param),
                                                                           param => changeComputedChannelCanCommandExecute(param)));
            }
        }

        private bool changeComputedChannelCanCommandExecute(object param)
        {
            if (!_protocolManager.Protocol.IsMeasuring)
            {
                var noOfComputedChannels = Channels.Where(channel => channel is IComputedChannel).Count();

                return noOfComputedChannels > 0;
            }

            return false;
        }

        /// <summary>
        /// Opening the editor with ModeRedefineComputedChannels true puts it in redefine mode; the
        /// new-channel command opens the same dialog with false.
        /// </summary>
        private void changeComputedChannelCommandExecute(object param)
        {
            EditorViewModel.ModeRedefineComputedChannels = true;
            EditorViewModel.IsOpen = true; 
        }
        #endregion

        #region NewComputedChannelCommand
        private ICommand newComputedChannelCommand;
        public ICommand NewComputedChannelCommand
        {
            get
            {
                return newComputedChannelCommand
                       ?? (newComputedChannelCommand = new RelayCommand(param => newComputedChannelCommandExecute(param),
                                                                           param => newComputedChannelCanCommandExecute(param)));
            }
        }

        private bool newComputedChannelCanCommandExecute(object o)
        {
            // Needs the editor view model, an idle protocol and at least one channel of any kind.
            return EditorViewModel != null && !_protocolManager.Protocol.IsMeasuring && (Channels.Count() > 0);
        }

        private void newComputedChannelCommandExecute(object o)
        {
            EditorViewModel.ModeRedefineComputedChannels = false;
            EditorViewModel.IsOpen = true;
        }
        #endregion

        #region Channels
        /// <summary>
        /// Returns the protocol's own collection, so additions or removals made through it raise
        /// OnChannelsChanged.
        /// </summary>
        public ObservableCollection<IChannel> Channels
        {
            get
            {
                return _protocol.Channels;
            }
        }
        #endregion

        #region MeasureData
        public ObservableCollection<MeasureDataModel> MeasureData { get; private set; }
        #endregion

        #region ISaveableData
        /// <summary>
        /// May run both steps in one call: the explorer save dialog, when an archive explorer
        /// exists and there are rows and no measurement, then the comment XML save, when a single
        /// protocol has dirty comments.
        /// </summary>
        public override void SaveData()
        {
            if (_archiveExplorer != null)
            {
                if (CanSaveProtocol(_parameter))
                {
                    SaveProtocol(_parameter);
                }
            }

            if (CanSaveComments(_parameter))
            {
                DoSaveComments(_parameter);
            }
        }

        #endregion

        #region Event Handler
        /// <summary>
        /// Remove and Replace rebuild everything: rows are cleared, the flag is reset, headers come
        /// from the current channels, and every existing row is re-wrapped with its timestamp
        /// prepended. Reset rebuilds headers but leaves MeasureData empty. Add only appends
        /// headers, and it falls back to SetGridColumnHeaders, which does nothing once headers
        /// exist, when NewItems is null. Move changes nothing but the notification.
        /// </summary>
        private void OnChannelsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                    MeasureData.Clear();
                    _headersDefined = false;
                    SetGridColumnHeaders();
                    foreach (IMeasureDataRow measureDataRow in _protocol.MeasureDataRows)
                    {
                        // A new Config over the database is created for each row model.
                        var databaseConfig = new Obbera.DB.Config(_database);
                        MeasureData.Add(new MeasureDataModel(databaseConfig, measureDataRow).PrependValue(measureDataRow.DateTime));
                    }
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    MeasureData.Clear();
                    _headersDefined = false;
                    SetGridColumnHeaders();
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    if (e.NewItems != null)
                    {
                        AddGridColumnHeaders(e.NewItems);
                    }
                    else
                    {
                        SetGridColumnHeaders();
                    }
                    break;
            }
            // Raised for every action, including Move.
            OnPropertyChanged(() => Channels);
        }

        /// <summary>
        /// Only Reset and Add are handled; removed or replaced rows leave MeasureData unchanged.
        /// Reset clears the rows but keeps the headers.
        /// </summary>
        private void OnMeasureDataRowsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    MeasureData.Clear();
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    if (!_headersDefined)
                    {
                        // When no headers exist yet, for example after a channel reset, the first
                        // added row supplies the column labels, so every row in the batch is
                        // expected to share that channel order.
                        SetGridColumnHeaders(e.NewItems[0] as IMeasureDataRow);
                    }
                    foreach (IMeasureDataRow measureDataRow in e.NewItems)
                    {
                        // Timing is logged per row, and the message carries the size of the whole
                        // batch.
                        DateTime t1 = DateTime.Now;
                        var databaseConfig = new Obbera.DB.Config(_database);
                        MeasureData.Add(new MeasureDataModel(databaseConfig, measureDataRow).PrependValue(measureDataRow.DateTime));
                        Log.Info("MeasureData.Add " + (DateTime.Now - t1).TotalMilliseconds + " msec, rows: " + e.NewItems.Count);
                    }
                    break;
            }
        }
        #endregion

        #region CreateCommandProperties
        /// <summary>
        /// One static logger shared by all instances of this view model.
        /// </summary>
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Binds the save, comment, Excel and clipboard commands to the method pairs below.
        /// SaveProtocol and CanSaveProtocol are also called directly by SaveData.
        /// </summary>
        private void CreateCommandProperties()
        {
            SaveCmd = new RelayCommand(SaveProtocol, CanSaveProtocol);
            SaveComments = new RelayCommand(DoSaveComments, CanSaveComments);
            ExportExcelCmd = new RelayCommand(ExportExcel, CanExportExcel);
            ExportClipboardCmd = new RelayCommand(ExportClipboard, CanExportClipboard);
        }
        #endregion

        #region ExportClipboardCommand
        public ICommand ExportClipboardCmd { get; private set; }

        private void ExportClipboard(object parameter)
        {
            _protocolManager.CopyToClipboard();
        }

        private bool CanExportClipboard(object parameter)
        {
            // Copying needs at least one row and a protocol that is not measuring.
            return (_protocolManager.Protocol.MeasureDataRows.Count > 0) && !_protocol.IsMeasuring;
        }
        #endregion

        #region ExportExcelCommand
        public ICommand ExportExcelCmd { get; private set; }

        /// <summary>
        /// A cancelled dialog returns before anything is written. Failures are logged with the file
        /// name and shown through ErrorBox; they are not rethrown.
        /// </summary>
        private void ExportExcel(object parameter)
        {
            // ProtocolManager.SaveAsExcel writes .xlsx (ClosedXML) and .csv, not the old .xls format.
            var fileDlg = new SaveFileDialog();
            fileDlg.Filter = localize["ExcelFile2007"] + " (*.xlsx)|*.xlsx|CSV (*.csv)|*.csv";
            if (fileDlg.ShowDialog() == false)
            {
                return;
            }
            try
            {
                DateTime t1 = DateTime.Now;
                var measurementCreatedOn = NodeType.Protocol;
                IDictionary<string, string> dict = null;
                var CurParm = _parameter;
                // A different non-null command parameter replaces the stored one. If that
                // parameter is not a MeasurementViewerParameter, the as cast leaves CurParm null
                // and dict stays null.
                if (CurParm != parameter && parameter != null)
                {
                    // might not be the object for remote mode
                    CurParm = (parameter as MeasurementViewerParameter);
                }
                if (CurParm != null)
                {
                    // Gathers the protocol-level print data that SaveAsExcel receives alongside
                    // the file name.
                    dict = CurParm.GetDataforPrintStringTest(measurementCreatedOn, BoolAttributeType.None);
                }
                _protocolManager.SaveAsExcel(fileDlg.FileName, dict);
                Log.Info("Duration for saving as Excel file: " + (DateTime.Now - t1).TotalMilliseconds + " msec");
            }
            catch (Exception ex)
            {
                Log.Info("Saving as Excel file " + fileDlg.FileName + " failed. Reason " + ex.Message);
                //Show information box
                ErrorBox.ShowError(localize.ResourceManager, 24033, ex.Message);
            }
        }

        private bool CanExportExcel(object parameter)
        {
            return (_protocolManager.Protocol.MeasureDataRows.Count > 0) && !_protocol.IsMeasuring;
        }

        #endregion

        #region SaveCommand
        public ICommand SaveCmd { get; private set; }

        /// <summary>
        /// Opens the archive explorer dialog preset with the protocol's name; the command parameter
        /// is ignored.
        /// </summary>
        private void SaveProtocol(object parameter)
        {
            // save to Explorer
            var explorerDlgViewModel = new ExplorerDlgViewModel(_archiveExplorer, _protocolManager, _database, _protocol.Name,
                _programTypeProvider);
            explorerDlgViewModel.ShowDialog();
        }

        private bool CanSaveProtocol(object parameter)
        {
            // Needs an archive explorer, at least one row and a protocol that is not measuring.
            return _archiveExplorer != null && (_protocolManager.Protocol.MeasureDataRows.Count > 0) && !_protocol.IsMeasuring;
        }
        #endregion

        #region SaveComments
        public ICommand SaveComments { get; private set; }

        /// <summary>
        /// Writes the protocol XML to the first protocol file name, then clears the dirty flag; if
        /// SaveAsXml throws, the flag stays set.
        /// </summary>
        private void DoSaveComments(object parameter)
        {
            _protocolManager.SaveAsXml(_parameter.ProtocolFileNames[0]);
            _protocol.AreCommentsDirty= false;
        }

        private bool CanSaveComments(object parameter)
        {
            // The single-protocol condition makes ProtocolFileNames[0] the file that
            // DoSaveComments writes to.
            return _parameter != null && _parameter.ContainsSingleProtocol && _protocol.AreCommentsDirty;
        }

        #endregion
        #region SaveToExplorerCommand
        /// <summary>
        /// Same rule as the export commands: at least one row and no running measurement.
        /// </summary>
        private bool CanSaveToExplorer(object parameter)
        {
            return (_protocolManager.Protocol.MeasureDataRows.Count > 0) && !_protocol.IsMeasuring;
        }
        #endregion

        #region Database
        public IDatabase Database
        {
            get
            {
                return _database;
            }
        }
        #endregion

        #region private objects
        /// <summary>
        /// Captured from protocolManager.Protocol in the constructor; the Channels property and the
        /// handlers read from it.
        /// </summary>
        private readonly IProtocol _protocol;
        private readonly IDatabase _database;
        private readonly IProtocolManager _protocolManager;
        private readonly IArchiveExplorer _archiveExplorer;
        private readonly MeasurementViewerParameter _parameter;
        #endregion
    }

    /// <summary>
    /// Persists chart settings under a string key; Save takes a ChartModel, while Load returns the
    /// stored ChartConfigurationPersistence.
    /// </summary>
    public interface IChartConfigurationStorage
    {
        void Save(string storeKey, ChartModel chartModel);
        ChartConfigurationPersistence Load(string storeKey);
    }

    /// <summary>
    /// Supplies chart and legend images as streams for report output.
    /// </summary>
    public interface IReportRequirements
    {
        System.IO.Stream GetChartImage();
        System.IO.Stream GetLegendImage();
    }

    /// <summary>
    /// Maps a mouse event position to a SeriesPoint.
    /// </summary>
    public interface ISeriesPointResolver
    {
        SeriesPoint Resolve(MouseEventArgs position);
    }

    /// <summary>
    /// Signature for handlers that receive MinMaxEventArgs.
    /// </summary>
    delegate void MinMaxEventHandler(object sender, MinMaxEventArgs e);
}
