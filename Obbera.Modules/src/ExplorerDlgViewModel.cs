/*
 * Saves the protocol currently held by the protocol manager as a new measurement node in the PC
 * archive tree. The constructor builds the view, derives a default name from the protocol start
 * time and wraps the PC explorer's business tree in an ExplorerArchiveTreeVm. The view's tree
 * selection is forwarded to that wrapper, and its selected ArchiveNodeVm decides whether OK is
 * enabled. On OK, a child node is created under the selected node and filled with attributes that
 * depend on the program type. The protocol is then written to an XML file in the database data
 * folder, the PC archive is saved, and the dialog closes.
 */
using System;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;

using Autofac;

using NValidate.Framework;

using Obbera.Base;
using Obbera.Base.StructureDescription;
using Obbera.BusinessObjects.Archive;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.DataAccess.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.VM;
using Obbera.Framework.Archive.VM.Interfaces;
using Obbera.Modules.Interfaces;
using Obbera.DB;
using NodeType = Obbera.Base.StructureDescription.NodeType;

namespace Obbera.Modules
{
    public class ExplorerDlgViewModel : ObberaDialogBase
    {
        private IProtocolManager _protocolManager;
        private readonly IDatabase _database;
        private IArchiveTree _archiveTree;
        private ExplorerArchiveTreeVm _explorerArchiveTreeVm;
        private ResourceManager _rm;
        private string _defaultName;
        private readonly ProgramType _programType;

        private IArchiveExplorer ArchiveExplorer { get; set; }
        public ExplorerDlgViewModel(
            IArchiveExplorer archiveExplorer,
            IProtocolManager protocolManager,
            IDatabase database,
            string defaultName,
            IProgramTypeProvider programTypeProvider) : base(ResourceHandler.GetResourceManager())
        {
            _view = new ExplorerDlg();
            _programType = programTypeProvider.ProgramType;

            Demand.That(archiveExplorer, "ArchiveExplorer").IsNotNull();
            Demand.That(database,"database").IsNotNull();

            _protocolManager = protocolManager;
            _database = database;
            _rm = localize.ResourceManager;
            _defaultName = defaultName;
            // GetDefaultName reads _defaultName and _protocolManager, so both fields must be
            // assigned before this call.
            _NameMeasurement = GetDefaultName();
            ArchiveExplorer = archiveExplorer;

            // The backing field is set directly without a change notification because the
            // DataContext is only assigned at the end of the constructor, so no binding exists
            // yet.
            _ArchiveTreeVm = ArchiveExplorer.PcExplorer.FrameworkTreeViewModel;
            // Everything below that reads _explorerArchiveTreeVm (ArchiveNodes, Children, _ok,
            // _canOK, OnSelectedItemChanged) depends on this branch having run.
            if (archiveExplorer.PcExplorer.FrameworkTreeViewModel.BusinessTree != null)
            {
                _archiveTree = ArchiveExplorer.PcExplorer.FrameworkTreeViewModel.BusinessTree;
                IObberaArchiveNodeDescription obberaArchiveNodeDescription = ArchiveExplorer.PcExplorer.ExplorerDescription.ObberaArchiveNodeDescriptions[NodeType.Measurement];
                _explorerArchiveTreeVm = new ExplorerArchiveTreeVm(_archiveTree, ArchiveExplorer, obberaArchiveNodeDescription, ArchiveExplorer.Archive.LocalizationDispatcher);
            }

            _view.DataContext = this;
        }

        public CollectionView ArchiveNodes
        {
            get { return _explorerArchiveTreeVm.ArchiveNodes; }
        }

        public CollectionView Children
        {
            // Children comes from the ArchiveNodeParentVm side of the tree wrapper, which is why
            // the cast is needed.
            get { return ((ArchiveNodeParentVm)_explorerArchiveTreeVm).Children; }
        }

        private IArchiveTreeVm _ArchiveTreeVm;

        public IArchiveTreeVm ArchiveTreeVm
        {
            get { return _ArchiveTreeVm; }
            set
            {
                _ArchiveTreeVm = value;
                OnPropertyChanged("ArchiveTreeVm");
            }
        }

        protected override void _ok(object parameter)
        {
            // The node selected in the dialog's tree becomes the parent of the new measurement
            // node.
            var archiveNodeParent = _explorerArchiveTreeVm.ArchiveNodeVm;
            // The EasyCool duration rule is checked before any node is created.
            if (_programType != ProgramType.WinControl && _protocolManager.Protocol.EndTime <= _protocolManager.Protocol.StartTime)
                throw new InvalidDataException("Measurement duration error");
            // Each OK takes a fresh file name, so saves never share a file name and counter values
            // are not reused.
            string measurementfile = GetNextFile();
            IArchiveNode newMeasurement = archiveNodeParent.ArchiveNode.CreateChild(ArchiveExplorer.PcExplorer.ExplorerDescription.ObberaArchiveNodeDescriptions[NodeType.Measurement].FrameworkNodeDescription);
            UIHelper.ReplaceDefaultGuid(newMeasurement);
            newMeasurement.Name = NameMeasurement;

            var description = ArchiveExplorer.PcExplorer.ExplorerDescription;
            // WinControl stores the absolute path under DataFolder as both MeasurementFile and
            // ExportFile, and records row and channel counts as numbers.
            if (_programType == ProgramType.WinControl)
            {
                var path1 = Path.Combine(_database.DataFolder, measurementfile);
                description.SetStringValueToNodeType(newMeasurement, NodeType.Measurement, StringAttributeType.MeasurementFile, path1);
                description.SetStringValueToNodeType(newMeasurement, NodeType.Measurement, StringAttributeType.ExportFile, path1);
                description.SetLongValueToNodeType(newMeasurement, NodeType.Measurement, LongAttributeType.NrSamples, _protocolManager.Protocol.MeasureDataRows.Count);
                description.SetLongValueToNodeType(newMeasurement, NodeType.Measurement, LongAttributeType.NrChannels, _protocolManager.Protocol.Channels.Count);
            }
            else
            {
                // die Attribute für die Anzeige der Messdateien müssen gesetzt werden.
                EasyKoolSetMeasurementNodeAttributes(archiveNodeParent, measurementfile, newMeasurement, description);
            }

            // The file is written only after every attribute is set, so an exception from the
            // EasyCool branch leaves before the XML is written and before PcExplorer.Save runs.
            // base._ok is reached only after both the write and the save.
            _protocolManager.SaveOnlineProtocolIntoXMLFile(Path.Combine(_database.DataFolder, measurementfile));
            ArchiveExplorer.PcExplorer.Save();
            base._ok(null);
        }

        // use for EasyCool
        void EasyKoolSetMeasurementNodeAttributes(ExplorerArchiveNodeVm aNode, string measurementfile, IArchiveNode newMeasurement, IObberaArchiveTreeDescription description)
        {
            // The Remark attribute holds the number of measured rows as text, for example "120".
            description.SetStringValueToNodeType(newMeasurement, NodeType.Measurement, StringAttributeType.Remark, _protocolManager.Protocol.MeasureDataRows.Count.ToString());
            description.SetStringValueToNodeType(newMeasurement, NodeType.Measurement, StringAttributeType.Instrument, _protocolManager.Protocol.Instrument);
            // The measurement duration is end time minus start time and must be strictly positive.
            // A zero or negative span throws InvalidDataException.
            TimeSpan measurementDuration = _protocolManager.Protocol.EndTime - _protocolManager.Protocol.StartTime;
            if(0 < measurementDuration.CompareTo(new TimeSpan(0, 0, 0)))
            {
                // The span's ticks are formatted as a time of day, so whole days are dropped. For
                // example, 1 day 2 h 3 min is shown as "02:03:00".
                description.SetStringValueToNodeType(newMeasurement, NodeType.Measurement, StringAttributeType.MeasurementDuration, new DateTime(measurementDuration.Ticks).ToString("HH:mm:ss"));
            }
            else
            {
                throw new InvalidDataException("Measurement duration error");
            }
            // Unlike the WinControl branch, only the bare file name is stored here. The export
            // command later resolves it against DataFolder.
            description.SetStringValueToNodeType(newMeasurement, NodeType.Measurement, StringAttributeType.MeasurementFile, measurementfile);
            description.SetStringValueToNodeType(newMeasurement, NodeType.Measurement, StringAttributeType.PressureMode, _protocolManager.Protocol.OptionalInformations.PressureMode.ToString());
            description.SetStringValueToNodeType(newMeasurement, NodeType.Measurement, StringAttributeType.SerialNumber, _protocolManager.Protocol.SerialNumber);
            description.SetStringValueToNodeType(newMeasurement, NodeType.Measurement, StringAttributeType.Refrigerant, _protocolManager.Protocol.OptionalInformations.Refrigerant);            
            description.SetDateTimeValueToNodeType(newMeasurement, NodeType.Measurement, DateTimeAttributeType.MeasurementStart, _protocolManager.Protocol.StartTime);
            description.SetDateTimeValueToNodeType(newMeasurement, NodeType.Measurement, DateTimeAttributeType.MeasurementEnd, _protocolManager.Protocol.EndTime);
        }

        protected override bool _canOK(object parameter)
        {
            // OK is enabled only when a node is selected and that node offers at least one
            // measurement command.
            if (_explorerArchiveTreeVm.ArchiveNodeVm != null && _explorerArchiveTreeVm.ArchiveNodeVm.MeasurementCommands.Any())
                return true;
            else
                return false;
        }

        internal string GetDefaultName()
        {
            // The start time is formatted with the current culture's general "G" pattern (short
            // date plus long time), appended after a space.
            return _defaultName + " " + _protocolManager.Protocol.StartTime.ToString("G");
        }

        internal string GetNextFile()
        {
            var config = new Config(_database);
            // The counter is incremented before use. A counter value of 42 yields "M00000042.XML".
            // Values longer than eight digits are not truncated, only left-padded up to eight.
            var counter = ++config.MeasurementCounter;
            var relpath = "M" + counter.ToString().PadLeft(8, '0') + ".XML";
            return relpath;
        }

        private string _NameMeasurement;

        public string NameMeasurement
        {
            get { return _NameMeasurement; }
            set
            {
                _NameMeasurement = value;
                OnPropertyChanged("NameMeasurement");
            }
        }
        public System.Windows.Media.ImageSource InfoImage
        {
            get
            {
                // Every read of this property creates a new BitmapImage from the pack URI.
                return new BitmapImage(new Uri(@"pack://application:,,,/Obbera.Modules;component/images/info32.png", UriKind.RelativeOrAbsolute));
            }
        }

        public void OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Forwarding keeps the wrapper's ArchiveNodeVm in step with the tree view, which
            // _canOK and _ok both rely on.
            _explorerArchiveTreeVm.OnSelectedItemChanged(sender, e);
        }
    }
}
