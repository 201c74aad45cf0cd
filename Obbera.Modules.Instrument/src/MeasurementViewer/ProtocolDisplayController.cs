/*
 * Builds and manages the list of tab view models for one measurement record, either for archive
 * viewing or for live viewing. SetupTabs clears the list, fills it in a fixed order and remembers
 * the positions of the table, online chart and report designer models. Saving, dirty checks, tab
 * selection, chart activation and the tab-switch event all work through that list and those
 * positions. A setup method must run first, because every index-based member reads positions that
 * only setup records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Common.Logging;
using Obbera.Base;
using Obbera.BusinessObjects.Instrument.Interfaces;
using Obbera.BusinessObjects.Measurement;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.Base.StructureDescription;
using NodeType = Obbera.Base.StructureDescription.NodeType;

using Obbera.DataAccess.Interfaces;
using Obbera.Modules.Explorer;
using Obbera.DB;
using Obbera.Modules.Instrument.MeasurementViewer.Report;
using Obbera.Modules.Instrument.MeasurementViewer.Turbulence;

using Obbera.Modules.Interfaces;
using GalteDor;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
	public class ProtocolDisplayController
	{
        /// <summary>
        /// Position-based state: every entry of _currentModels is later addressed by its index, and
        /// each entry's position becomes its tab's TabIndex.
        /// </summary>
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();
        private readonly IProgramTypeProvider _programTypeProvider;
        private readonly List<OnlineViewModel> _currentModels = new List<OnlineViewModel>();
        private IArchiveExplorer _archiveExplorer;
        /// <summary>
        /// Set only in the archive probe case, the archive default case and online setup; it stays
        /// null on a fresh controller whose archive node is a partial measurement or diagram.
        /// </summary>
        private int? _indexTableViewModel = null;
        private int?  _indexOnlineChartViewModel = null;
        private int _indexReportDesigener;
        private IDatabase _database = null;

        public ProtocolDisplayController(IProgramTypeProvider progProvider)
        {
            _programTypeProvider = progProvider;
        }

        public IDatabase Database
        {
            get { return _database; }
            set { _database = value; }
        }

        public bool IsSetup
        {
            get { return _currentModels.Count > 0; }
        }

        /// <summary>
        /// True as soon as any non-null model reports unsaved changes. FindIndex returns -1 when
        /// there is no match, so an empty list is not dirty.
        /// </summary>
        public bool IsDirty
        {
            get { return (_currentModels.FindIndex(o => o != null && o.IsDirty) >= 0); }
            set
            {
                foreach (var t in _currentModels)
                {
                    t.IsDirty = false;
                }
            }
        }

        public IArchiveExplorer OnlineArchiveExplorer
        {
            get { return _archiveExplorer; }
            set { _archiveExplorer = value; }
        }

        public MeasurementViewerParameter ViewerParameter { get; set; }

        /// <summary>
        /// Raised with the boxed tab index as sender rather than as event data, so subscribers must
        /// unbox the sender to get the target index.
        /// </summary>
        public event EventHandler SetIndexOfTab;

        public void SetIndex(int index)
        {
            if (SetIndexOfTab != null) SetIndexOfTab(index, new EventArgs());
        }

	    public void SetIndexReportDesigener()
	    {
            if (SetIndexOfTab != null) SetIndexOfTab(_indexReportDesigener, new EventArgs());
	    }
         
        public int? IndexTable
        {
           get { return _indexTableViewModel; }
        }

        public int? IndexOnlineChart
        {
            get { return _indexOnlineChartViewModel; }
        }

        public void SaveData()
        {
            foreach (var t in _currentModels)
            {
                t.SaveData();
            }
        }

        /// <summary>
        /// Saves a single model and then clears its dirty flag. An index outside the list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void SaveData(int index)
        {
            _currentModels[index].SaveData();
            CleanModel(index);
        }

        public void CleanModel(int index)
        {
            _currentModels[index].IsDirty = false;
        }

        /// <summary>
        /// Does nothing before setup. Otherwise it pushes the same selected index to every non-null
        /// model, and shows a wait cursor until the using block disposes it.
        /// </summary>
        public void SetSelectedTabIndex(int value)
        {
            if (!IsSetup) return;

            using (var cursor = new OverrideCursor(Cursors.Wait))
            {
                _currentModels.ForEach(
                    cm =>
                        {
                            if (cm != null) cm.SelectedIndex = value;
                        }
                    );
            }
        }

        public IEnumerable<ITabAssociated> SetupTabsForArchiveViewing(IProtocolManager protocolManager)
        {
            return this.SetupTabs(protocolManager, false);
        }

        public IEnumerable<ITabAssociated> SetupTabsForOnlineViewing(IProtocolManager protocolManager)
        {
            return this.SetupTabs(protocolManager, true);
        }

        /// <summary>
        /// Adds models for the archive view based on the selected node type. All branches then end
        /// with the report template, the report and the report designer. For example, in the
        /// default case the information model is at 0, the common model at 1, WBGT at 2 and the
        /// table at 3, so _indexTableViewModel is 3. The template, report and designer follow at 4,
        /// 5 and 6, so _indexReportDesigener is 6.
        /// </summary>
        private void SetupArchiveTabs(IProtocolManager protocolManager, OnlineTableViewModel tableViewModel)
        {
            OnlineViewModel pmvModel = null;
            OnlineViewModel commonViewModel = new TurbulenceIntensityViewModel();

            var nodeTypeSelected = ViewerParameter.GetNodeTypeOfSelectedMeasurementNodes();

            switch (nodeTypeSelected)
            {
                // Partial measurements and diagrams get only the factory model before the report
                // tabs. The designer therefore lands at index 3 and no table index is recorded.
                case NodeType.PartialMeasurementEntry://Einzelmessung
                case NodeType.Diagram:
                    {
                        var tmpFactory = new ViewModelFactory();
                        commonViewModel = tmpFactory.CreateViewModel(nodeTypeSelected, protocolManager.Protocol, Database,
                                                           ViewerParameter);
                        _currentModels.Add(commonViewModel);
                        break;
                    }
                // Probe nodes get a PMV/PPD comfort model in place of the WBGT one. The order is
                // information 0, PMV 1, common 2, table 3.
                case NodeType.ProbeEntry://Sonde
                case NodeType.PartialProbeEntry://Einzelmessung(Sonde)
                case NodeType.PmvMeasurement:
                    {
                        _currentModels.Add(new MeasurementInformationViewModel(protocolManager.Protocol, _programTypeProvider.ProgramType));
                        var tmpFactory = new ViewModelFactory();

                        pmvModel = tmpFactory.CreatePmvPpdViewModel(protocolManager.Protocol, Database);
                        _currentModels.Add(pmvModel);

                        commonViewModel = tmpFactory.CreateViewModel(nodeTypeSelected, protocolManager.Protocol, Database,
                                                           ViewerParameter);
                        _currentModels.Add(commonViewModel);

                        _currentModels.Add(tableViewModel);
                        _indexTableViewModel = _currentModels.Count - 1;
                       
                        break;
                    }
                default:
                    {
                        _currentModels.Add(new MeasurementInformationViewModel(protocolManager.Protocol, _programTypeProvider.ProgramType));
                        var tmpFactory = new ViewModelFactory();
                        commonViewModel = tmpFactory.CreateViewModel(nodeTypeSelected, protocolManager.Protocol, Database,
                                                           ViewerParameter);
                        _currentModels.Add(commonViewModel);

                        OnlineViewModel wbgtViewModel = tmpFactory.CreateWbgtViewModel(protocolManager.Protocol);
                        _currentModels.Add(wbgtViewModel);

                        _currentModels.Add(tableViewModel);
                        _indexTableViewModel = _currentModels.Count - 1;
                        break;
                    }
            }

            _currentModels.Add(new ReportTemplateViewModel(protocolManager.Protocol, Database));
            // The as-casts yield null for a model that does not implement IReportRequirements, and
            // that null is passed on unchanged.
            var reportRequirementsMeasurement = commonViewModel as IReportRequirements;
            ReportViewModel reportViewModel;
            // pmvModel is non-null only after the probe branch, so only probe records give the
            // report the comfort requirements as well.
            if (pmvModel != null)
            {
                var pmvRequirements = pmvModel as IReportRequirements;
                reportViewModel = new ReportViewModel(protocolManager.Protocol, Database, ViewerParameter,
                                                    reportRequirementsMeasurement, pmvRequirements, _programTypeProvider.ProgramType);
            }
            else
            {
                reportViewModel = new ReportViewModel(protocolManager.Protocol, Database, ViewerParameter,
                                                    reportRequirementsMeasurement, _programTypeProvider.ProgramType);
            }

            _currentModels.Add(reportViewModel);
            // The report designer frame model exists in no part here: the report tab is the last one.
            _indexReportDesigener = _currentModels.Count - 1;
        }

        /// <summary>
        /// Online order is table 0, live display 1, chart 2 and display order 3, so IndexTable is 0
        /// and IndexOnlineChart is 2. The live display is given the table's HeadersData, so the
        /// table model has to exist first.
        /// </summary>
        private void SetupOnlineTabs(IProtocolManager protocolManager, OnlineTableViewModel tableViewModel)
        {
            _currentModels.Add(tableViewModel);
            _indexTableViewModel = this._currentModels.Count - 1;
            _currentModels.Add(new OnlineDisplayViewModel(new ObservableProtocol(protocolManager.Protocol), tableViewModel.HeadersData, Database));
            _currentModels.Add(new OnlineChartViewModel(protocolManager.Protocol, new Config(Database)));
            _indexOnlineChartViewModel = _currentModels.Count - 1;
            _currentModels.Add(new OnlineDisplayOrderViewModel(protocolManager.Protocol));
        }

        /// <summary>
        /// Clears the previous models before building, so repeated setups do not accumulate tabs.
        /// The table model is created in both modes, and its fourth argument is true only for
        /// archive viewing.
        /// </summary>
        private IEnumerable<ITabAssociated> SetupTabs(IProtocolManager protocolManager, bool onlineViewing)
        {
            _currentModels.Clear();
            _indexTableViewModel = null;
            _indexOnlineChartViewModel = null;

            var tableViewModel = new OnlineTableViewModel(protocolManager, _archiveExplorer, Database, !onlineViewing,
                                                          ViewerParameter, _programTypeProvider);
            if (onlineViewing)
            {
                this.SetupOnlineTabs(protocolManager, tableViewModel);
            }
            else
            {
                this.SetupArchiveTabs(protocolManager, tableViewModel);
            }

            foreach (var currentModel in _currentModels)
            {
                if (currentModel != null)
                {
                    currentModel.ProgramType = _programTypeProvider.ProgramType;
                }
            }

            // Select is deferred: each tab's TabIndex is assigned from its list position only when
            // the caller enumerates the result. The items yielded are the same model instances
            // held in _currentModels.
            return _currentModels.Select((ta, i) =>
            {
                if (ta != null)
                {
                    ta.ObberaTabItem.TabIndex = i;
                }
                return ta;
            });
        }

        /// <summary>
        /// Only acts when a chart index was recorded and the model at that position is an
        /// OnlineChartViewModel; in that case the live chart starts. Otherwise the call does
        /// nothing.
        /// </summary>
        public void Activate()
        {
            if (_indexOnlineChartViewModel.HasValue && _currentModels[_indexOnlineChartViewModel.Value] is OnlineChartViewModel)
                (_currentModels[_indexOnlineChartViewModel.Value] as OnlineChartViewModel).Activate();
        }

        public void Deactivate()
        {
            if (_indexOnlineChartViewModel.HasValue && _currentModels[_indexOnlineChartViewModel.Value] is OnlineChartViewModel)
                (_currentModels[_indexOnlineChartViewModel.Value] as OnlineChartViewModel).Deactivate();
        }
	}
}
