/*
 * Drives a C1Chart that plots a protocol's measurement channels on four Y axes, each run by an
 * AxisConfiguration. Activate subscribes to the protocol's channel collection, to its Started
 * event and to every axis configuration's events, and Deactivate removes those subscriptions. On
 * the first start, the model loads a stored chart configuration keyed by the channel set, or
 * builds defaults from the channels' distinct units, and tells each axis configuration to activate
 * its channels. The axis configurations then raise events that create, show or hide Series in a
 * shared dictionary, rebuild the color palette, route autoscale and date ranges back to the
 * matching axis, and switch the crosshair.
 */
namespace Obbera.Modules.Instrument.MeasurementViewer
{

    using C1.WPF.C1Chart;

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Resources;
    using System.Windows;
    using System.Windows.Input;

    using Obbera.BusinessObjects.Measurement;
    using Obbera.BusinessObjects.Measurement.Interfaces;
    using Obbera.BusinessObjects.Measurement.Interfaces.PMV;
    using Obbera.DB;
    using Obbera.Library.Measurement;

    using GalteDor;

    /// <summary>
    /// Translations come from the base class's localize indexer, which is built from the
    /// ResourceManager handed to the constructor.
    /// </summary>
    public class ChartModel:OnlineViewModel
    {
        #region Instance Variables

        private readonly C1Chart _chart;
        private readonly ChartHelper _chartHelp;
        private readonly Obbera.BusinessObjects.Measurement.Interfaces.IProtocol _protocol;
        private readonly IChartConfigurationStorage _storage;
        /// <summary>
        /// Built from the channel set in OnOnlineStarted and reused by OnAxisConfigChanged, so
        /// every later save lands under the key the configuration was loaded with.
        /// </summary>
        private string _storeKey;
        /// <summary>
        /// Stays false until the first start has been handled, and is cleared again while loading,
        /// so configuration events raised by the initial activation are not written back to
        /// storage.
        /// </summary>
        private bool _listeningForChangesForStorage;
        /// <summary>
        /// Set only after the first start loads without an exception; it blocks a second load and
        /// keeps channel collection changes from rebuilding the axes before then.
        /// </summary>
        private bool _configRead;
        /// <summary>
        /// Holds every series ever created, keyed through SeriesKeyComparer. Entries are never
        /// removed; deactivation only takes a series off the chart, so reactivating the channel
        /// reuses the same object and its event subscriptions.
        /// </summary>
        private readonly Dictionary<SeriesKey, Series> _activeSeries = new Dictionary<SeriesKey, Series>(new SeriesKeyComparer());
        /// <summary>
        /// Cleared while DeferColorUpdateAfterWorkFinished runs, so a batch of activations rebuilds
        /// the palette once instead of once per series.
        /// </summary>
        private bool _updateColors = true;
        private bool _showComments;
        private readonly Obbera.DB.Config _config;
        private bool _configShown = true;
        /// <summary>
        /// Makes Activate idempotent, so a repeated call cannot subscribe the handlers twice and
        /// make each event fire them twice.
        /// </summary>
        private bool isActivated;
        private readonly AxisConfigurationController _axesController;

        #endregion Instance Variables

        /// <summary>
        ///  Create chart model with a chart
        /// </summary>
        /// <param name="chart">chart</param>
        /// <param name="crossHair">crosshair support of the chart</param>
        /// <param name="protocol">protocol</param>
        /// <param name="rm">resource manager, for translations</param>
        /// <param name="config"></param>
        public ChartModel(C1Chart chart, CrossHair crossHair, IProtocol protocol, ResourceManager rm, Config config):base(rm)
        {
            _config = config;
            _chart = chart;
            _showComments = true;
            _chartHelp = new ChartHelper(chart);
            this.crossHairSupport = crossHair;
            _protocol = protocol;

            // make sure, we have a working storage
            _storage = new DatabaseBasedChartConfigurationStorage(_config);
            _configRead = false;


            // Each configuration is bound to the chart axis named Y1 to Y4; these names must match
            // the YAxis strings that OnMinMaxChanged and OnStartStopMeasureDateChanged switch on.
            this.Config1 = CreateAxisConfiguration(this.localize["ChartModel.yAxis1.Text"], "Y1");
            this.Config2 = CreateAxisConfiguration(this.localize["ChartModel.yAxis2.Text"], "Y2");
            this.Config3 = CreateAxisConfiguration(this.localize["ChartModel.yAxis3.Text"], "Y3");
            this.Config4 = CreateAxisConfiguration(this.localize["ChartModel.yAxis4.Text"], "Y4");

            // The controller receives the configurations in Y1 to Y4 order. InitializePerConfig
            // looks up persisted axes by the index the controller passes, and InitializePerDefault
            // hands out one unit to each configuration the controller visits.
            this._axesController = new AxisConfigurationController(new[] { this.Config1, this.Config2, this.Config3, this.Config4 });

            // The X axis configuration gets this same dictionary instance, so it sees series that
            // are added later.
            this.XAxisConfig = new XAxisConfiguration(_chartHelp, this._activeSeries, rm);
        }

        #region Properties

        /// <summary>
        /// Get or set, whether the user has chosen to show or hide the measurement notes
        /// </summary>
        public bool ShowComments
        {
            get
            {
                return _showComments;
            }
            set
            {
                // Only a real change is pushed to every existing series and raises a notification.
                // Series created later read the current value when they are built, while limit
                // series always start with comments off.
                if (_showComments != value)
                {
                    _showComments = value;
                    foreach (var series in _activeSeries.Values)
                    {
                        series.CommentUiActive = value;
                    }
                    OnPropertyChanged("ShowComments");
                }
            }
        }

        /// <summary>
        /// Forwards the helper's zoom mode change as a property change, because ZoomModeActive has
        /// no setter of its own to raise one.
        /// </summary>
        private void ChartHelpZoomModeChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("ZoomModeActive");
        }

        /// <summary>
        /// Must run before the protocol raises Started, since OnOnlineStarted is the only place the
        /// stored or default configuration gets loaded.
        /// </summary>
        public void Activate()
        {
            if (!this.isActivated)
            {
                this.isActivated = true;
                _chartHelp.ZoomModeChanged += ChartHelpZoomModeChanged;

                _protocol.Channels.CollectionChanged += this.OnChannelsCollectionChanged;
                _protocol.Started += this.OnOnlineStarted;
                this.ActivateConfigs();
            }
        }

        /// <summary>
        /// Subscribes the same seven handlers that DeactivateConfig removes; both lists must stay
        /// in step, or a handler stays attached after Deactivate.
        /// </summary>
        private void ActivateConfigs()
        {
            this.ActivateConfig(this.Config1);
            this.ActivateConfig(this.Config2);
            this.ActivateConfig(this.Config3);
            this.ActivateConfig(this.Config4);
        }

        private void ActivateConfig(AxisConfiguration axisConfiguration)
        {
            axisConfiguration.ChannelReadyForDisplay += OnChannelReady;
            axisConfiguration.AxisVisibilityChanged += OnAxisVisibilityChanged;
            axisConfiguration.ChannelDeactivated += OnChannelDeactivated;
            axisConfiguration.CrossHairActivated += OnCrossHairActivated;
            axisConfiguration.AxisConfigurationChanged += OnAxisConfigChanged;
            axisConfiguration.LimitChannelReadyForDisplay += OnLimitChannelReady;
            axisConfiguration.LimitChannelDeactivated += OnLimitChannelDeactivated;
        }

        /// <summary>
        /// No isActivated check is needed here, because removing a handler that was never added is
        /// a no-op for C# events. Series already in the dictionary and on the chart are left as
        /// they are.
        /// </summary>
        public void Deactivate()
        {
            _protocol.Channels.CollectionChanged -= this.OnChannelsCollectionChanged;
            _protocol.Started -= this.OnOnlineStarted;
            _chartHelp.ZoomModeChanged -= ChartHelpZoomModeChanged;
            this.DeactivateConfigs();
            this.isActivated = false;
        }

        private void DeactivateConfigs()
        {
            this.DeactivateConfig(this.Config1);
            this.DeactivateConfig(this.Config2);
            this.DeactivateConfig(this.Config3);
            this.DeactivateConfig(this.Config4);
        }

        private void DeactivateConfig(AxisConfiguration axisConfiguration)
        {
            axisConfiguration.ChannelReadyForDisplay -= OnChannelReady;
            axisConfiguration.AxisVisibilityChanged -= OnAxisVisibilityChanged;
            axisConfiguration.ChannelDeactivated -= OnChannelDeactivated;
            axisConfiguration.CrossHairActivated -= OnCrossHairActivated;
            axisConfiguration.AxisConfigurationChanged -= OnAxisConfigChanged;
            axisConfiguration.LimitChannelReadyForDisplay -= OnLimitChannelReady;
            axisConfiguration.LimitChannelDeactivated -= OnLimitChannelDeactivated;
        }

        #region Commands
        public ICommand ResetScale
        {
            get
            {
                // A new command object is built on every read, each wrapping ResetScales.
                return new AdHocCommand(_ => ResetScales());
            }
        }

        /// <summary>
        /// Raises ZoomModeActive after the reset so bindings re-read the helper's InZoomMode.
        /// </summary>
        private void ResetScales()
        {
            _chartHelp.ResetAllScales();
            OnPropertyChanged("ZoomModeActive");
        }

        public ICommand ImageFromChart
        {
            get
            {
                // A new command is returned on each read, each bound to the chart element itself.
                return new ImageFromFrameworkElementCommand(_chart);
            }
        }
        #endregion

        #endregion Properties

        #region Configs

        public XAxisConfiguration XAxisConfig { get; private set; }

        public AxisConfiguration Config1 { get; private set; }

        public AxisConfiguration Config2 { get; private set; }

        public AxisConfiguration Config3 { get; private set; }

        public AxisConfiguration Config4 { get; private set; }

        #endregion Configs

        #region from config

        /// <summary>
        /// Series are matched to the axis by YAxisName and are shown or hidden without leaving the
        /// dictionary. The palette is rebuilt afterwards because UpdateChartColors counts only
        /// series that are shown.
        /// </summary>
        private void OnAxisVisibilityChanged(object sender, AxisVisibilityChangedEventArgs e)
        {
            foreach (var series in _activeSeries.Values.Where(s => s.YAxisName == e.AxisName))
            {
                if (e.Visible)
                {
                    series.AddSeriesToChart();
                }
                else
                {
                    series.RemoveFromChart();
                }
            }
            UpdateChartColors();
        }

        private AxisConfiguration CreateAxisConfiguration(string axisName, string index)
        {
            // If the chart has no axis with the given name, the configuration falls back to the
            // chart's main Y axis.
            return new AxisConfiguration(axisName, _chart.View.Axes[index] ?? _chart.View.AxisY, localize, _config);
        }

        /// <summary>
        /// Ignores changes before the first start and while loading. After that, each change saves
        /// the whole model under _storeKey.
        /// </summary>
        private void OnAxisConfigChanged(object sender, EventArgs e)
        {
            if (!_listeningForChangesForStorage)
                return;
            _storage.Save(_storeKey, this);
        }

        #endregion

        #region Chart Series
        /// <summary>
        /// Runs only after the initial configuration is read. Add and Remove rerun the default
        /// setup over the full collection passed as sender, even when a persisted configuration was
        /// loaded first. Replace, Move and Reset are ignored, and so is a sender that is not an
        /// ObservableCollection&lt;IChannel&gt;.
        /// </summary>
        private void OnChannelsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_configRead)
            {
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                    case NotifyCollectionChangedAction.Remove:
                        {
                            var channels = sender as ObservableCollection<IChannel>;

                            if (channels != null)
                            {
                                InitializePerDefault(channels);
                            }
                            break;
                        }
                }
            }
        }

        #region Channel Activation
        /// <summary>
        /// An unknown key is ignored. A known series is only taken off the chart, so its data and
        /// handlers stay ready for reactivation.
        /// </summary>
        private void OnChannelDeactivated(object sender, ChannelEventArgs e)
        {
            var key = new SeriesKey(e);

            if (!_activeSeries.ContainsKey(key))
            {
                return;
            }
            Series s = _activeSeries[key];
            s.RemoveFromChart();
            UpdateChartColors();
        }

        /// <summary>
        /// On first activation, the series is built over the protocol's observable values for the
        /// channel. It takes the relative time flag at that moment, subscribes to its min/max and
        /// date events and joins the chart. Every call then applies a supplied color and ensures
        /// the series is shown, which a fresh series already is, so AddSeriesToChart is not
        /// repeated for it.
        /// </summary>
        private void OnChannelReady(object sender, ChannelEventArgs e)
        {
            var key = new SeriesKey(e);
            Series s;
            if (!_activeSeries.ContainsKey(key))
            {
                var measureValues = _protocol.GetObservableFor(e.Channel);

                s = new Series(_chart, e, measureValues, XAxisConfig.IsShowingRelative, this.localize) { CommentUiActive = ShowComments };

                s.MinMaxChanged += OnMinMaxChanged;
                s.StartStopMeasureDateChanged += OnStartStopMeasureDateChanged;
                s.AddSeriesToChart();

                _activeSeries.Add(key, s);
            }
            s = _activeSeries[key];
            if (e.HasColor)
            {
                s.SeriesColor = e.LineColor;
            }
            if (!s.ShownInChart)
            {
                s.AddSeriesToChart();
            }

            UpdateChartColors();
        }

        /// <summary>
        /// Passes a series' value range to the configuration of the axis it sits on. Axis names
        /// other than Y1 to Y4 are dropped.
        /// </summary>
        private void OnMinMaxChanged(object sender, MinMaxEventArgs e)
        {
            switch (e.YAxis)
            {
                case "Y1":
                    this.Config1.SetAutoscaleValues(e.Min, e.Max, e.Precision);
                    break;
                case "Y2":
                    this.Config2.SetAutoscaleValues(e.Min, e.Max, e.Precision);
                    break;
                case "Y3":
                    this.Config3.SetAutoscaleValues(e.Min, e.Max, e.Precision);
                    break;
                case "Y4":
                    this.Config4.SetAutoscaleValues(e.Min, e.Max, e.Precision);
                    break;
            }
        }

        /// <summary>
        /// Same routing as OnMinMaxChanged, for the measurement's start and stop times.
        /// </summary>
        private void OnStartStopMeasureDateChanged(object sender, StartStopMeasureDateEventArgs e)
        {
            switch (e.YAxis)
            {
                case "Y1":
                    this.Config1.SetStartStopMeasureDate(e.Start, e.Stop);
                    break;
                case "Y2":
                    this.Config2.SetStartStopMeasureDate(e.Start, e.Stop);
                    break;
                case "Y3":
                    this.Config3.SetStartStopMeasureDate(e.Start, e.Stop);
                    break;
                case "Y4":
                    this.Config4.SetStartStopMeasureDate(e.Start, e.Stop);
                    break;
            }
        }

        /// <summary>
        /// Hidden series are left out, so the palette holds only the PristineIndex and color of
        /// each series on the chart.
        /// </summary>
        private void UpdateChartColors()
        {
            if (!_updateColors)
            {
                return;
            }
            var colorList = _activeSeries.Values.Where(s => s.ShownInChart ).Select(s => Tuple.Create(s.PristineIndex, s.SeriesColor));
            _chartHelp.UpdateColorPalette(colorList);
        }

        /// <summary>
        /// The finally block turns color updates back on and rebuilds the palette once, even if the
        /// action throws.
        /// </summary>
        private void DeferColorUpdateAfterWorkFinished(Action<ChartModel> mAction)
        {
            try
            {
                this._updateColors = false;
                mAction(this);
            }
            finally
            {
                this._updateColors = true;
                UpdateChartColors();
            }
        }
        #endregion

        #region CrossHair
        /// <summary>
        /// Set once in the constructor. Series selection and deactivation both go through it.
        /// </summary>
        private readonly CrossHair crossHairSupport;

        /// <summary>
        /// Uses the indexer, so a key with no created series throws KeyNotFoundException. Otherwise
        /// the crosshair resolves points against that series.
        /// </summary>
        private void ActivateCrosshair(ChannelEventArgs e)
        {
            var key = new SeriesKey(e);
            var ser = _activeSeries[key];
            this.crossHairSupport.SetPointResolver(new SeriesPointResolver(this._chart, ser));
        }

        private void DeactivateAnyOtherCrosshair(AxisConfiguration sender)
        {
            // Clears crosshairs through the controller, with the sending configuration as the
            // second argument.
            this._axesController.SendCommandToAxisConfiguration(ax => ax.RemoveAnyCrossHair(), sender);
        }

        private Boolean NoCrossHairActiveAnywhere()
        {
            return !this._axesController.Any(xc => xc.AnyCrossHairActive());
        }

        /// <summary>
        /// The new series' resolver is set before the other axes are cleared, so at most one
        /// crosshair stays active. When one switches off, crosshair support is turned off only if
        /// no axis reports an active crosshair.
        /// </summary>
        private void OnCrossHairActivated(object sender, CrossHairActivatedEventArgs e)
        {
            if (e.CrossHairIsActive)
            {
                this.ActivateCrosshair(e);
                this.DeactivateAnyOtherCrosshair((AxisConfiguration)sender);
            }
            else
            {
                if (this.NoCrossHairActiveAnywhere())
                {
                    this.crossHairSupport.Deactivate();
                }
            }
        }
        #endregion
        #endregion Chart Series

        #region LimitChannels
        /// <summary>
        /// Mirrors OnChannelDeactivated: the limit series leaves the chart but stays in the
        /// dictionary.
        /// </summary>
        private void OnLimitChannelDeactivated(object sender, LimitChannelEventArgs e)
        {
            var key = new SeriesKey(e);

            if (_activeSeries.ContainsKey(key))
            {
                Series s = _activeSeries[key];
                s.RemoveFromChart();
                UpdateChartColors();
            }
        }

        /// <summary>
        /// A limit series is a flat line of two points at the protocol's start and end times. It
        /// does not subscribe to MinMaxChanged or StartStopMeasureDateChanged, so limits never
        /// drive autoscaling or the axis date range.
        /// </summary>
        private void OnLimitChannelReady(object sender, LimitChannelEventArgs e)
        {
            var key = new SeriesKey(e);
            if (!_activeSeries.ContainsKey(key))
            {
                var measureValues = CreateLimitMeasureValues(e.Channel, _protocol.StartTime, _protocol.EndTime, e.LimitChanelsModel.LimitValue);
                var s = new LimitSeries(_chart, e, measureValues, XAxisConfig.IsShowingRelative, this.localize) { CommentUiActive = false };
                s.SetLimitChannelModel(e.LimitChanelsModel);
                s.AddSeriesToChart();
                _activeSeries.Add(key, s);
            }
            {
                // This block runs for both new and existing limit series, applying a supplied
                // color and making sure the series is shown.
                Series s = _activeSeries[key];
                if (e.HasColor)
                {
                    s.SeriesColor = e.LineColor;
                }
                if (!s.ShownInChart)
                {
                    s.AddSeriesToChart();
                }

                UpdateChartColors();
            }
        }

        private IMeasureValue CreateLimitMeasureValue(IChannel channel, DateTime measuredAt, float value)
        {
            // Every point is marked valid and carries the channel and the limit value as given.
            IMeasureValue measureValue = new MeasureValue
            {
                Channel = channel,
                MeasError = MeasError.valid,
                MeasuredAt = measuredAt,
                ValueAsFloat = value
            };

            return measureValue;
        }

        /// <summary>
        /// MinValue and MaxValue count as unset and become the current time. If both ends are
        /// unset, DateTime.Now is read twice, so both points fall at almost the same instant and
        /// the line is close to zero length.
        /// </summary>
        private ObservableCollection<IMeasureValue> CreateLimitMeasureValues(IChannel channel, DateTime measuredFirst, DateTime measuredLast, float value)
        {
            var timeFirst = measuredFirst;
            var timeLast = measuredLast;

            if (timeFirst == DateTime.MinValue || timeFirst == DateTime.MaxValue)
            {
                timeFirst = DateTime.Now;
            }
            if (timeLast == DateTime.MinValue || timeLast == DateTime.MaxValue)
            {
                timeLast = DateTime.Now;
            }

            var coll = new ObservableCollection<IMeasureValue>();
            var measureValue1 = CreateLimitMeasureValue(channel, timeFirst, value);
            coll.Add(measureValue1);
            var measureValue2 = CreateLimitMeasureValue(channel, timeLast, value);
            coll.Add(measureValue2);

            return coll;
         }
        #endregion LimitChannels

        #region Protocol Events
        /// <summary>
        /// Handles only the first start. The sender is cast to IProtocol, so any other sender
        /// throws. A null load result means no stored layout, and defaults are used. _configRead
        /// stays false if loading throws, but storage listening is switched back on in the finally
        /// block either way.
        /// </summary>
        private void OnOnlineStarted(object sender, EventArgs e)
        {
            if (_configRead)
            {
                return;
            }

            _listeningForChangesForStorage = false;

            try
            {
                var protocol = (IProtocol)sender;
                var channels = protocol.Channels;
                _storeKey = StoreKeyMaker.CreateStoreKey(channels);
                var persistedConfig = _storage.Load(_storeKey);



                if (persistedConfig != null)
                {
                    InitializePerConfig(persistedConfig, channels);
                }
                else
                {
                    InitializePerDefault(channels);
                }
                _configRead = true;
            }
            finally
            {
                _listeningForChangesForStorage = true;
            }
        }

        #endregion Protocol Events

        #region Chart Configuration Initialization

        private void InitializePerConfig(ChartConfigurationPersistence persistedConfig, IList<IChannel> channels)
        {
            // Each axis configuration gets the persisted axis at the index the controller passes,
            // and the palette is rebuilt once after all four.
            this.DeferColorUpdateAfterWorkFinished(cm => this._axesController.SendCommandToAxisConfiguration((idx, ax) =>
                                                                                                            {
                                                                                                                var cfg = persistedConfig.Axes[idx];
                                                                                                                ax.ActivateChart(channels, cfg);
                                                                                                            }));
        }

        /// <summary>
        /// Each visited axis takes the first remaining unit and then removes it from the list,
        /// which the lambda captures. For units °C, %, °C, m/s, the list is [°C, %, m/s]: three
        /// configurations get one unit each and the fourth returns early because the list is empty.
        /// </summary>
        private void InitializePerDefault(IList<IChannel> channels)
        {
            var extraMeasurementParameters = _protocol.ExtraMeasurementParameters;

            var isPmvPpdMeasurement = this.IsPmvPpdMeasurement(extraMeasurementParameters);

            IList<Unit> units = isPmvPpdMeasurement ? this.CreatePmvPpdChannelsUnitList(channels) : this.CreateChannelsUnitList(channels);

            this.DeferColorUpdateAfterWorkFinished(cm =>
                this._axesController.SendCommandToAxisConfiguration(ax =>
                                                                    {
                                                                        // default(int) is 0, so this stops once every unit
                                                                        // has been handed out.
                                                                        if (units.Count == default(int))
                                                                        {
                                                                            return;
                                                                        }
                                                                        if (isPmvPpdMeasurement)
                                                                        {
                                                                            object pmvUnit;
                                                                            object ppdUnit;
                                                                            // Without both unit parameters, the axis is not
                                                                            // activated, but the unit is still removed below, so
                                                                            // it is skipped.
                                                                            if (extraMeasurementParameters.TryGetValue(PmvParameterKeys.PmvUnit, out pmvUnit) && extraMeasurementParameters.TryGetValue(PmvParameterKeys.PpdUnit, out ppdUnit))
                                                                            {
                                                                                // The units are compared through dynamic, with the
                                                                                // runtime types of the stored parameters deciding
                                                                                // which comparison runs.
                                                                                dynamic isPmvOrPpdUnit = units[0] == (dynamic)pmvUnit || units[0] == (dynamic)ppdUnit;
                                                                                ax.ActivateChart(channels, units[0], isPmvOrPpdUnit);
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            ax.ActivateChart(channels, units[0]);
                                                                        }

                                                                        units.RemoveAt(0);
                                                                    }));

            // PMV/PPD layouts use only the first two axes, so the last two configurations are
            // disabled after activation.
            if (isPmvPpdMeasurement)
            {
                this.Config3.ConfigEnabled = false;
                this.Config4.ConfigEnabled = false;
            }
        }

        private bool IsPmvPpdMeasurement(IDictionary<string, object> extraMeasurementParameters)
        {
            // Counts as PMV/PPD only when both column index parameters exist and both are zero or
            // greater. The values are compared through dynamic, so they must support a numeric
            // comparison.
            bool isPmvPpdMeasurement = false;
            
            {
                object pmvColIdx;
                object ppdColIdx;
                if (extraMeasurementParameters.TryGetValue(PmvParameterKeys.PmvColumnIndex, out pmvColIdx) && extraMeasurementParameters.TryGetValue(PmvParameterKeys.PpdColumnIndex, out ppdColIdx))
                {
                    isPmvPpdMeasurement = ((dynamic)pmvColIdx) >= 0 && ((dynamic)ppdColIdx) >= 0;
                }
            }

            return isPmvPpdMeasurement;
        }

        /// <summary>
        /// create a unit list, in which each unit is present only once
        /// </summary>
        /// <param name="channels"></param>
        /// <returns></returns>
        private IList<Unit> CreateChannelsUnitList(IEnumerable<IChannel> channels)
        {
            // Units with NoUnit are skipped, and the rest keep the order of their first
            // appearance. For channel units A, B, A, NoUnit, the result is [A, B].
            List<Unit> lst = new List<Unit>();
            foreach (var channel in channels)
            {
                Unit unit = channel.Unit;
                if (unit != Unit.NoUnit && !lst.Contains(unit))
                {
                    lst.Add(unit);
                }
            }

            return lst;
        }

        /// <summary>
        /// create special list for Pmv ppd measurement to add special unit for pmv (no unit) and ppd (percent)
        /// </summary>
        /// <param name="channels"></param>
        /// <returns></returns>
        private IList<Unit> CreatePmvPpdChannelsUnitList(IList<IChannel> channels)
        {
            // With six or more channels, the units of channels 4 and 5 go first, then channels 3
            // down to 0 in reverse order. For six distinct units A to F, the result is [E, F, D,
            // C, B, A]. With three channels, the loop starts at index 2 and gives [C, B, A]. With
            // none, it starts at -1 and the list stays empty.
            List<Unit> lst = new List<Unit>();

            if (channels.Count >= 6)
            {
                Unit unit = channels[4].Unit;
                if (unit != Unit.NoUnit && !lst.Contains(unit))
                {
                    lst.Add(unit);
                }
                Unit unit1 = channels[5].Unit;
                if (unit1 != Unit.NoUnit && !lst.Contains(unit1))
                {
                    lst.Add(unit1);
                }
            }

            for (int i = Math.Min(3, channels.Count - 1); i >= 0; i--)
            {
                Unit unit = channels[i].Unit;
                if (unit != Unit.NoUnit && !lst.Contains(unit))
                {
                    lst.Add(unit);
                }
            }

            return lst;
        }

        #endregion
        public bool ConfigShown
        {
            get
            {
                return _configShown;
            }

            // Raises a change on every set, including one that leaves the value the same.
            set
            {
                _configShown = value;
                OnPropertyChanged("ConfigShown");
            }
        }

        /// <summary>
        /// Escape resets every scale, which also ends zoom mode through ResetScales. Other keys are
        /// left alone, and the event is not marked handled.
        /// </summary>
        public void HandleKey(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.ResetScales();
            }
        }

        public bool ZoomModeActive
        {
            get
            {
                // Reads the helper's state on every access. Change notifications come from
                // ChartHelpZoomModeChanged and ResetScales.
                return _chartHelp.InZoomMode;
            }
        }

        //get from axisconfigurationcontroller
        public IEnumerable<Tuple<string, System.Windows.Media.Brush>> CurrentLegend
        {
            get
            {
                // Taken directly from the axis configuration controller.
                return _axesController.CurrentLegend;
            }
        }
    }
}
