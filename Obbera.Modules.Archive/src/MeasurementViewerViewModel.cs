/*
 * Shows stored measurement records as tabs on the archive page, and guards leaving them while
 * report templates or comments are unsaved. ActivateWPF takes a MeasurementViewerParameter and
 * hands the database and parameter to a ProtocolDisplayController. It builds the tabs through that
 * controller, drops the tabs that need channels when the protocol has none, and navigates the
 * frame to the page. SelectedIndex and Deactivate share one prompt,
 * ReportTemplateWasEitherSavedOrThrownAway, which the controller's IsDirty flag triggers. For a
 * single loaded protocol the comment is captured on activation, so Deactivate can tell whether it
 * was edited and which file to save to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using Obbera.Base;
using Obbera.DataAccess.Interfaces;
using Obbera.Modules.Interfaces;
using Obbera.Modules.Explorer;
using Obbera.Modules.Instrument;
using Obbera.Modules.Instrument.MeasurementViewer;
using Obbera.BusinessObjects.Measurement.Interfaces;
using GalteDor;
using NValidate.Framework;



namespace Obbera.Modules.Archive
{
    public class MeasurementViewerViewModel : ObberaPage
    {
        private readonly ProtocolDisplayController _protocolDisplay;
        private readonly IProtocolManager _protocolManager;

        /// <summary>
        /// Captured in ActivateWPF only when the parameter holds a single protocol. A null file
        /// name means no such capture has been taken.
        /// </summary>
        private string _originalSingleProtocolComment;
        private string _singleProtocolFilename;

        private MeasurementViewerParameter _viewerParameter = null;

        private bool _isEnabled = false;
        private int _selectedIndex = 0;
        /// <summary>
        /// Position of the report designer tab in MeasurementViewerTabList, passed to the
        /// controller when saving or discarding the template. It keeps its last value if a later
        /// activation finds no designer tab, and if several designer tabs exist the last one wins.
        /// </summary>
        private int _indexReportDesignerViewModel = 0;

        public MeasurementViewerViewModel(IProgramTypeProvider progProvider, IProtocolManager protocolManager)
            : base(ResourceHandler.GetResourceManager())
        {
            Page = new MeasurementViewer() { DataContext = this };
            MeasurementViewerTabList = new ObservableCollection<ObberaTabItem>();
            _isEnabled = false;
            _protocolManager = protocolManager;

            _protocolDisplay = new ProtocolDisplayController(progProvider);
            // Tab changes raised by the controller go through the SelectedIndex setter, so they
            // also meet the unsaved-template prompt.
            _protocolDisplay.SetIndexOfTab += (a, b) => { SelectedIndex = (int)a; };
        }

        public ObservableCollection<ObberaTabItem> MeasurementViewerTabList { get; private set; }

        public int SelectedIndex
        {
            get
            {
                return _selectedIndex;
            }
            set
            {
                using (new OverrideCursor(Cursors.Wait))
                {
                    // A tab switch is allowed when the template is clean, or when the user saves
                    // or discards it. On Cancel, or when a save leaves the model dirty, the index
                    // and the controller's tab stay as they were and no change is raised.
                    bool viewHasChanged = true;
                    if (ReportTemplateWasModified)
                    {
                        viewHasChanged = ReportTemplateWasEitherSavedOrThrownAway();
                    }
                    if (viewHasChanged)
                    {
                        _selectedIndex = value;
                        _protocolDisplay.SetSelectedTabIndex(value);
                        OnPropertyChanged("SelectedIndex");
                    }
                }
            }
        }

        private bool ReportTemplateWasModified
        {
            get
            {
                return _protocolDisplay.IsDirty;
            }
        }

        public override void ActivateWPF(System.Windows.Controls.Frame frame, IDatabase database, object parameter = null)
        {
            Demand.That(frame, "frame").IsNotNull();
            Demand.That(database, "database").IsNotNull();

            // The controller is activated even when the method returns early below.
            _protocolDisplay.Activate();

            _isEnabled = true;
            // A parameter of another type, or null, leaves the previous _viewerParameter in place,
            // so reactivating without one rebuilds the tabs for the last records.
            if (parameter is MeasurementViewerParameter)
            {
                _viewerParameter = parameter as MeasurementViewerParameter;
                _viewerParameter.ChangeFilenamesToAbolutePaths(database.DataFolder);
                OnModulStateChanged(true);
            }            

            MeasurementViewerTabList.Clear();
			
            // These early exits leave the tab list empty and do not navigate the frame.
            if (UglyGlobals.IsSmokeTestRunning || _viewerParameter == null)
            {
                return;
            }
            
            if (_viewerParameter.IsEmpty)
            {
                return;
            }

            MeasurementViewerTabList.Clear();

            // The database and parameter must reach the controller, and the parameter must know
            // the protocol manager, before SetupTabsForArchiveViewing builds the tabs.
            _protocolDisplay.Database = database;
            _protocolDisplay.ViewerParameter = _viewerParameter;

	        _viewerParameter.AquaintWithProtocolManager(_protocolManager);

	        // Entries in tabs may be null; they are skipped here and in both helpers below.
	        var tabs = _protocolDisplay.SetupTabsForArchiveViewing(_protocolManager);

            foreach (var tab in tabs)
            {
                if (tab != null)
                {
                    MeasurementViewerTabList.Add(tab.ObberaTabItem);
                }
            }

	        // Data is added only after the tabs exist, and the channel count is read after that,
	        // so it reflects the loaded records.
	        _viewerParameter.AddDataToProtocol();

            if (_protocolManager.Protocol.Channels.Count == 0)
            {
                RemoveTabsRequiringChannels(tabs);
            }

            // The captured comment and the reset dirty flag give Deactivate a baseline, so only
            // edits made after this point lead to a save prompt. A merged view has no file to save to.
            _singleProtocolFilename = null;
            if (_viewerParameter.ContainsSingleProtocol)
            {
                _originalSingleProtocolComment = _protocolManager.Protocol.Comment;
                _singleProtocolFilename = _viewerParameter.ProtocolFileNames[0];
                _protocolManager.Protocol.AreCommentsDirty = false;
            }
            else
            {
                _originalSingleProtocolComment = null;
            }

            // Runs after the removal above, so the stored designer index matches the trimmed list.
            SetIndexReportDesignerViewModel(tabs);

            frame.Navigate(Page);
        }

        /// <summary>
        /// Types are matched exactly, so subclasses are not picked up. The measurement information
        /// tab gets the protocol comment as its remark.
        /// </summary>
        private void SetIndexReportDesignerViewModel(IEnumerable<ITabAssociated> tabs)
        {
            foreach (var tab in tabs)
            {
                if (tab != null)
                {
                    if (tab.GetType() == typeof(Obbera.Modules.Instrument.MeasurementViewer.Report.ReportViewModel))
                    {
                        _indexReportDesignerViewModel = MeasurementViewerTabList.IndexOf(tab.ObberaTabItem);
                    }

                    if (tab.GetType() == typeof(MeasurementInformationViewModel))
                    {
                        ((MeasurementInformationViewModel)tab).Remark = _protocolManager.Protocol.Comment;
                    }
                }
            }
        }

        /// <summary>
        /// Used when the protocol has no channels. It drops the table, chart and measurement
        /// information tabs, and any tab whose type name contains WbgtViewModel, then selects the
        /// report template tab instead.
        /// </summary>
        private void RemoveTabsRequiringChannels(IEnumerable<ITabAssociated> tabs)
        {
            int index = 0;

            foreach (var tab in tabs)
            {
                if (tab != null)
                {
                    index++;
                    if (tab.GetType() == typeof(OnlineTableViewModel) ||
                        tab.GetType() == typeof(OnlineChartViewModel) ||
                        tab.GetType() == typeof(MeasurementInformationViewModel) ||
                        tab.GetType().ToString().Contains("WbgtViewModel"))
                    {
                        MeasurementViewerTabList.Remove(tab.ObberaTabItem);
                    }

                    // Select ReportViewer
                    if (tab.GetType() == typeof(ReportTemplateViewModel))
                    {
                        // The index is read from the list as trimmed so far in this loop, because
                        // tabs later in the sequence have not been removed yet.
                        var selectedIndex = MeasurementViewerTabList.IndexOf(tab.ObberaTabItem);
                        tab.ObberaTabItem.IsSelected = true;
                        _protocolDisplay.SetSelectedTabIndex(selectedIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false to keep the page open. The checks run in order: each tab's own close veto,
        /// then the unsaved-template prompt, then the comment prompt. Any Cancel stops there with
        /// nothing torn down.
        /// </summary>
        public override bool Deactivate()
        {
            foreach (var tab in MeasurementViewerTabList)
            {
                if (!tab.CanCloseMethod())
                    return false;
            }

            bool viewDeactivationCanceled = false;

            if (ReportTemplateWasModified)
            {
                viewDeactivationCanceled = !ReportTemplateWasEitherSavedOrThrownAway();
            }
            
            if (viewDeactivationCanceled)
            {
                return false;
            }

            // Prompts, for a single protocol, when comments or computed channels are flagged as
            // changed, or when its comment differs from its captured value.
            if (_singleProtocolFilename != null && (_protocolManager.Protocol.AreCommentsDirty ||
                _protocolManager.Protocol.AreComputedChannelsChanged ||
                CommentHasChangedForSingleProtocol()))
            {
                var result = ErrorBox.ShowYesNoCancel(base.localize.ResourceManager, 24009);

                switch (result)
                {
                    case WPFMessageBoxResult.Cancel:
                        // The user has clicked 'Cancel', so do
                        // nothing and return.
                        return false;
                    case WPFMessageBoxResult.No:
                        // The user has clicked 'No', so do nothing.
                        break;
                    case WPFMessageBoxResult.Yes:
                        // The user has clicked 'Yes', so save the protocol,
                        // then carry on.

                        _protocolManager.SaveAsXml(_singleProtocolFilename);

                        if (_protocolDisplay.IsDirty)
                        {
                            _protocolDisplay.SaveData();
                        }
                        break;
                    default:
                        return false;
                }
            }

            // Goes through the SelectedIndex setter, so -1 reaches the controller and the dirty
            // check runs once more.
            SelectedIndex = -1;

            _isEnabled = false;

            OnModulStateChanged(false);

            _protocolDisplay.Deactivate();

            return true;
        }

        /// <summary>
        /// Asks whether to save the modified report template and returns whether the caller may go
        /// on. Yes saves the designer tab at _indexReportDesignerViewModel and succeeds only if the
        /// controller is no longer dirty afterwards. No discards the designer's changes through
        /// CleanModel. Cancel, or any other result, returns false.
        /// </summary>
        private bool ReportTemplateWasEitherSavedOrThrownAway()
        {
            WPFMessageBoxResult result = ErrorBox.ShowYesNoCancel(base.localize.ResourceManager, 14001);

            switch (result)
            {
                case WPFMessageBoxResult.Cancel:
                    return false;
                case WPFMessageBoxResult.Yes:
                    _protocolDisplay.SaveData(_indexReportDesignerViewModel);
                    return !_protocolDisplay.IsDirty;
                case WPFMessageBoxResult.No:
                    _protocolDisplay.CleanModel(_indexReportDesignerViewModel);
                    break;
                default:
                    return false;
            }
            return true;
        }

        public override string GetCategory()
        {
            return base.localize["Category.Archive.Text"];
        }

        public override ImageSource GetImageSource()
        {
            return GetImageSource("NavigationIconMeasurementViewer");
        }

        public override int GetIndex()
        {
            return 2010;
        }

        public override string GetName()
        {
            return base.localize["Name.MeasurementViewer.Text"];
        }

        public override bool IsEnabled()
        {
            // Enabled only between an activation that kept a parameter and the next successful
            // Deactivate.
            return _viewerParameter != null && _isEnabled;
        }

        /// <summary>
        /// Compares the current comment by value with the captured one. The file name check limits
        /// this to sessions where a single-protocol capture was taken.
        /// </summary>
        private bool CommentHasChangedForSingleProtocol()
        {
            return _originalSingleProtocolComment != _protocolManager.Protocol.Comment && _singleProtocolFilename != null;
        }
    }
}
