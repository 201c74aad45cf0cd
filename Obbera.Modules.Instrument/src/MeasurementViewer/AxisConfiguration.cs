/*
 * Keeps one chart axis in step with its settings. ActivateChart filters and stores the channel
 * list and picks a unit. The SelectedUnit setter then rebuilds the compatible channel models and
 * both limit-line models and rewires their events. Those models report readiness, deactivation and
 * crosshair changes, and each report is re-raised with this axis's name filled in. Colour,
 * activity, scale, limit and visibility changes all end in AxisConfigurationChanged. Unit and
 * ConfigEnabled changes redraw the rotated title and keep the axis visibility in line with
 * configEnabled. ActivateChart has to run first, because the unit list and the channel models come
 * from the list it stores.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using C1.WPF.C1Chart;
using GalteDor;
using Obbera.Base;
using Obbera.BusinessObjects.Measurement;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.DB;
using Obbera.Library.Measurement;
using Obbera.Modules.Interfaces;


namespace Obbera.Modules.Instrument.MeasurementViewer
{
   public class AxisConfiguration : PropertyChangedNotifierObject, ILocalizeSupport, IDisposable
   {
      private readonly Config _config;
      private string axisName;
      private readonly Axis axis;
      private readonly int axisIndex;
      /// <summary>
      /// Null until an ActivateChart overload runs. Read it through Channels, which substitutes an
      /// empty list, so unit lookups before activation find nothing.
      /// </summary>
      private IList<IChannel> channels;
      private bool configEnabled;
      private ColorItem selectedColorForLimits;
      private bool showLimits;
      /// <summary>
      /// Both limit models are replaced on every unit change by AddLimitChannels. Code that uses
      /// them must therefore allow for null before the first unit selection.
      /// </summary>
      private LimitChannelModel lowerLimitChannelModel;
      private LimitChannelModel upperLimitChannelModel;
      private readonly LocalizerClass localizer;
      private Unit selectedUnit;
      private bool disposed;
      /// <summary>
      /// Both limits start as NaN, so limit models created before any limit is set receive NaN as
      /// their value.
      /// </summary>
      private float lowerLimit = float.NaN;
      private float upperLimit = float.NaN;
      /// <summary>
      /// Serializes Dispose calls, so the disposed flag is tested and set once even if Dispose and
      /// the finalizer race.
      /// </summary>
      private readonly object disposeLock = new object();

      /// <summary>
      /// The order matters here. The axis must be assigned before GetAxisIndex and AxisScale use
      /// it. The self-subscription to AxisVisibilityChanged makes visibility changes also raise
      /// AxisConfigurationChanged. The final update runs with configEnabled still false, so an axis
      /// that is visible at construction is hidden and a visibility event is raised.
      /// </summary>
      public AxisConfiguration(string axisName,
                               Axis currentAxis,
                               LocalizerClass currentLocalizer,
                               Config config)
      {
         _config = config;
         axis = currentAxis;
         AxisName = axisName;
         axisIndex = axis.GetAxisIndex();
         AxisScale = new AxisScaleModel(null, axis);
         AxisScale.AxisScaleConfigurationChanged += OnAxisScalePropertyChanged;
         AxisVisibilityChanged += OnAxisVisibilityChanged;
         SelectedColorForLimits = new ColorItem();
         localizer = currentLocalizer;
         CompatibleChannels = new ObservableCollection<ChannelModel>();
         UpdatesDueToConfigEnabledChange();
      }

      ~AxisConfiguration()
      {
         Dispose(false);
      }

      public string AxisName
      {
         get { return axisName; }
         set
         {
            axisName = value;
            this.OnPropertyChanged(() => AxisName);
         }
      }

      public AxisScaleModel AxisScale { get; private set; }

      public string NameOfAttachedAxis
      {
         get { return axis.Name; }
      }

      #region INotifying

      #region Channels

      /// <summary>
      /// Passes the data range and precision through to the scale model. Whether it has any effect
      /// while autoscale is off is decided in AxisScaleModel.
      /// </summary>
      public void SetAutoscaleValues(double minVal, double maxVal, int precision)
      {
         AxisScale.SetAutoscaleValues(minVal, maxVal, precision);
      }
      #endregion

      #endregion

      #region  [AxisConfigurationChanged Event]

      /// <summary>
      /// Copies the measurement time range to whichever limit models currently exist. Before the
      /// first unit selection, neither exists and nothing happens.
      /// </summary>
      public void SetStartStopMeasureDate(DateTime startDate, DateTime stopDate)
      {
         if (lowerLimitChannelModel != null)
         {
            lowerLimitChannelModel.MeasureStart = startDate;
            lowerLimitChannelModel.MeasureStop = stopDate;
         }
         if (upperLimitChannelModel != null)
         {
            upperLimitChannelModel.MeasureStart = startDate;
            upperLimitChannelModel.MeasureStop = stopDate;
         }
      }

      public event EventHandler<AxisVisibilityChangedEventArgs> AxisVisibilityChanged;

      public event EventHandler AxisConfigurationChanged;

      /// <summary>
      /// Any scale setting change reported by the scale model counts as an axis configuration
      /// change.
      /// </summary>
      private void OnAxisScalePropertyChanged(object sender, EventArgs e)
      {
         AxisConfigurationChanged.Raise(this);
      }

      private void OnAxisVisibilityChanged(object sender, AxisVisibilityChangedEventArgs e)
      {
         AxisConfigurationChanged.Raise(this);
      }

      /// <summary>
      /// The event carries the axis name and the current configEnabled value, not the value of
      /// axis.Visible.
      /// </summary>
      private void RaiseVisibilityEvent()
      {
         if (AxisVisibilityChanged != null)
         {
            AxisVisibilityChanged(this, new AxisVisibilityChangedEventArgs(axis.Name, configEnabled));
         }
      }

      #endregion

      #region Channel Selection

      public ObservableCollection<ChannelModel> CompatibleChannels { get; private set; }

      public event EventHandler<ChannelEventArgs> ChannelReadyForDisplay;

      public event EventHandler<LimitChannelEventArgs> LimitChannelReadyForDisplay;

      #region [ChannelDeactivated Event]

      public event EventHandler<ChannelEventArgs> ChannelDeactivated;

      public event EventHandler<LimitChannelEventArgs> LimitChannelDeactivated;

      #endregion
      private IEnumerable<IChannel> Channels
      {
         get
         {
            return channels ?? new List<IChannel>();
         }
      }

      /// <summary>
      /// Stamps this axis's name on the event args before forwarding, so chart handlers know which
      /// axis the channel belonged to. Nothing is forwarded when there are no subscribers.
      /// </summary>
      private void OnChannelDeactivated(object sender, ChannelEventArgs e)
      {
         if (ChannelDeactivated != null)
         {
            e.RelevantAxis = axis.Name;
            ChannelDeactivated(this, e);
         }
      }

      private void OnLimitChannelDeactivated(object sender, LimitChannelEventArgs e)
      {
         if (LimitChannelDeactivated != null)
         {
            e.RelevantAxis = axis.Name;
            LimitChannelDeactivated(this, e);
         }
      }

      /// <summary>
      /// The handler is copied to a local before the null test, so an unsubscribe between the test
      /// and the call cannot leave a null delegate.
      /// </summary>
      private void OnChannelReadyForDataDisplay(object sender, ChannelEventArgs e)
      {
         var localHandler = ChannelReadyForDisplay;
         if (localHandler != null)
         {
            e.RelevantAxis = axis.Name;
            localHandler(this, e);
         }
      }

      /// <summary>
      /// Both limit models raise through the single LimitChannelReadyForDisplay event. The args
      /// carry the lower model here, so subscribers can tell the two lines apart.
      /// </summary>
      private void OnLowerLimitChannelReadyForDataDisplay(object sender, LimitChannelEventArgs e)
      {
         var localHandler = LimitChannelReadyForDisplay;
         if (localHandler != null)
         {
            e.RelevantAxis = axis.Name;
            e.LimitChanelsModel = lowerLimitChannelModel;
            localHandler(this, e);
         }
      }

      private void OnUpperLimitChannelReadyForDataDisplay(object sender, LimitChannelEventArgs e)
      {
         var localHandler = LimitChannelReadyForDisplay;
         if (localHandler != null)
         {
            e.RelevantAxis = axis.Name;
            e.LimitChanelsModel = upperLimitChannelModel;
            localHandler(this, e);
         }
      }

      /// <summary>
      /// Only colour and activity changes mark the axis configuration as changed. Any other
      /// property change on a channel or limit model is ignored.
      /// </summary>
      private void OnChannelModelPropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         if (e.PropertyName == "SelectedColor" || e.PropertyName == "IsChannelActive")
         {
            AxisConfigurationChanged.Raise(this);
         }
      }

      /// <summary>
      /// Runs on every SelectedUnit assignment, even when the unit is the same. Old models are
      /// always torn down before new ones are built.
      /// </summary>
      private void AdaptSelectableChannels()
      {
         this.OnPropertyChanged(() => IsUnitSelected);

         ClearCurrentCompatibleChannels();

         AddNewCompatibleChannels();
      }

      /// <summary>
      /// Unhooks every handler from each old model so discarded models no longer reach this axis.
      /// It also raises ChannelDeactivated for each one with this axis's name, so the chart can
      /// drop its series before the list is emptied.
      /// </summary>
      private void ClearCurrentCompatibleChannels()
      {
         foreach (var cm in CompatibleChannels)
         {
            cm.ChannelSetUpForDataDisplay -= OnChannelReadyForDataDisplay;
            cm.ChannelDeactivated -= OnChannelDeactivated;
            cm.CrossHairActivated -= OnCrossHairActivated;
            cm.PropertyChanged -= OnChannelModelPropertyChanged;
            if (ChannelDeactivated != null)
            {
               var args = new ChannelEventArgs { Channel = @cm.Channel, RelevantAxis = axis.Name };
               ChannelDeactivated(this, args);
            }
         }

         CompatibleChannels.Clear();
      }

      /// <summary>
      /// Only channels whose Unit equals selectedUnit get a model. For example, with channels in
      /// units A, A and B and unit A selected, two models are created. Limit models are rebuilt
      /// afterwards so they can take the unit of the first compatible channel.
      /// </summary>
      private void AddNewCompatibleChannels()
      {
         var newChannelModels = Channels.Where(c => c.Unit.Equals(selectedUnit))
                                        .Select(c => new ChannelModel(c));

         foreach (var cm in newChannelModels)
         {
            cm.ChannelSetUpForDataDisplay += OnChannelReadyForDataDisplay;
            cm.ChannelDeactivated += OnChannelDeactivated;
            cm.CrossHairActivated += OnCrossHairActivated;
            cm.PropertyChanged += OnChannelModelPropertyChanged;
            CompatibleChannels.Add(cm);
         }

         AddLimitChannels();
      }

      private void AddLimitChannels()
      {
         // The fallback is the same unit value that ActivateChart filters out of the channel list.
         // It is used only when no compatible channel exists.
         Unit unit = (Unit)99;

         if (CompatibleChannels.Count() > 0)
         {
            unit = CompatibleChannels[0].Channel.Unit;
         }

         ColorItem lowerColor = SelectedColorForLimits;
         ColorItem upperColor = SelectedColorForLimits;
         if (lowerLimitChannelModel != null)
         {
            lowerColor = lowerLimitChannelModel.SelectedColor;
            lowerLimitChannelModel.IsChannelActive = false;
            lowerLimitChannelModel.LimitChannelSetUpForDataDisplay -= OnLowerLimitChannelReadyForDataDisplay;
            lowerLimitChannelModel.LimitChannelDeactivated -= OnLimitChannelDeactivated;
            lowerLimitChannelModel.PropertyChanged -= OnChannelModelPropertyChanged;
         }
         if (upperLimitChannelModel != null)
         {
            upperColor = upperLimitChannelModel.SelectedColor;
            upperLimitChannelModel.IsChannelActive = false;
            upperLimitChannelModel.LimitChannelSetUpForDataDisplay -= OnUpperLimitChannelReadyForDataDisplay;
            upperLimitChannelModel.LimitChannelDeactivated -= OnLimitChannelDeactivated;
            upperLimitChannelModel.PropertyChanged -= OnChannelModelPropertyChanged;
         }

         var myChannelLower = new Channel { Name = "LowerLimit", Precision = 2, Unit = unit };
         // The new models start from the current LowerLimit and UpperLimit values and the old
         // models' colours, so limits survive a unit change. Both get precision 2 whatever the
         // data channels use.
         lowerLimitChannelModel = new LimitChannelModel(myChannelLower, LowerLimit) { SelectedColor = lowerColor };
         lowerLimitChannelModel.LimitChannelSetUpForDataDisplay += OnLowerLimitChannelReadyForDataDisplay;
         lowerLimitChannelModel.LimitChannelDeactivated += OnLimitChannelDeactivated;
         lowerLimitChannelModel.PropertyChanged += OnChannelModelPropertyChanged;

         var myChannelUpper = new Channel { Name = "UpperLimit", Precision = 2, Unit = unit };
         upperLimitChannelModel = new LimitChannelModel(myChannelUpper, UpperLimit) { SelectedColor = upperColor };
         upperLimitChannelModel.LimitChannelSetUpForDataDisplay += OnUpperLimitChannelReadyForDataDisplay;
         upperLimitChannelModel.LimitChannelDeactivated += OnLimitChannelDeactivated;
         upperLimitChannelModel.PropertyChanged += OnChannelModelPropertyChanged;
         RaiseLimitVisibilityChanged();
      }

      /// <summary>
      /// Returns before enabling anything when the filtered list has no more entries than this
      /// axis's index. For example, axis index 2 with two usable channels leaves the axis disabled.
      /// ConfigEnabled is set before SelectedUnit, and the SelectedUnit setter rebuilds the channel
      /// and limit models. That rebuild must happen before the models are activated below.
      /// </summary>
      public void ActivateChart(IList<IChannel> channelsForChart, Unit channelUnit)
      {
         // Channels with unit value 99 are dropped before counting, so they neither enable axes
         // nor appear in the unit list.
         channels = channelsForChart.Where(c => !c.Unit.Equals((Unit)99)).ToList();
         if (channels.Count <= axisIndex)
         {
            return;
         }

         ConfigEnabled = true;
         try
         {
            SelectedUnit = UnitName.GetLocalizedName(channelUnit);
         }
         catch (Exception)
         {
            SelectedUnit = string.Empty;
         }

         this.OnPropertyChanged(() => Units);

         foreach (var cm in CompatibleChannels)
         {
            cm.ActivateChannel();
         }

         if (ShowLimits)
         {
            lowerLimitChannelModel.ActivateChannel();
            upperLimitChannelModel.ActivateChannel();
         }
      }

      /// <summary>
      /// Works like the two-argument overload, except that activate set to false only enables the
      /// axis and selects the unit, leaving every channel inactive.
      /// </summary>
      public void ActivateChart(IList<IChannel> channelsForChart, Unit channelUnit, bool activate)
      {
         channels = channelsForChart.Where(c => !c.Unit.Equals((Unit)99)).ToList();
         if (channels.Count <= axisIndex)
         {
            return;
         }

         ConfigEnabled = true;
         try
         {
            SelectedUnit = UnitName.GetLocalizedName(channelUnit);
         }
         catch (Exception)
         {
            SelectedUnit = string.Empty;
         }

         this.OnPropertyChanged(() => Units);

         if (activate == true)
         {
            foreach (var cm in CompatibleChannels)
            {
               cm.ActivateChannel();
               // Unit.C forces a fixed -3 to 3 scale and a red line. Unit value 130 forces 0 to
               // 100 and blue. Both are applied inside the loop to every compatible channel, and
               // the colour is null if the palette has no exact match.
               if (channelUnit == Unit.C)
               {
                  AxisScale.AutoScaleEnabled = false;
                  AxisScale.MinValue = -3;
                  AxisScale.MaxValue = 3;
                  var c = ColorPalettes.FullPalette.Where(p => p.Color == Colors.Red);
                  cm.SelectedColor = c.FirstOrDefault();
               }
               if ((int)channelUnit == 130)
               {
                  AxisScale.AutoScaleEnabled = false;
                  AxisScale.MinValue = 0;
                  AxisScale.MaxValue = 100;
                  var c = ColorPalettes.FullPalette.Where(p => p.Color == Colors.Blue);
                  cm.SelectedColor = c.FirstOrDefault();
               }
            }

            if (ShowLimits)
            {
               lowerLimitChannelModel.ActivateChannel();
               upperLimitChannelModel.ActivateChannel();
            }
         }
      }

      /// <summary>
      /// Restores a saved axis. There is no index check here, so the axis is enabled exactly as
      /// saved. SelectedUnit runs first because the join below matches saved channels against the
      /// models it rebuilds.
      /// </summary>
      public void ActivateChart(IList<IChannel> channelsForChart, AxisPersistence axisConfig)
      {
         channels = channelsForChart.Where(c => !c.Unit.Equals((Unit)99)).ToList();
         SelectedUnit = axisConfig.SelectedUnit;
         ConfigEnabled = axisConfig.IsVisible;
         this.OnPropertyChanged(() => Units);

         if (axisConfig.Channels == null)
         {
            return;
         }

         // An inner join on ChannelName. Saved channels that are no longer present, and present
         // channels without saved settings, are skipped. Only matched models are activated, each
         // with its stored settings.
         var mapping = CompatibleChannels.Join(axisConfig.Channels,
                                               chn => chn.ChannelName,
                                               cfg => cfg.ChannelName,
                                               (chn, cfg) => new { ChannelModel = chn, Persistence = cfg });

         foreach (var map in mapping)
         {
            map.ChannelModel.ActivateChannel(map.Persistence);
         }

         AxisScale.AutoScaleEnabled = axisConfig.AutoScale;

         // Saved minimum and maximum are applied only when autoscale was off. Otherwise the scale
         // model keeps computing its own range.
         if (!AxisScale.AutoScaleEnabled)
         {
            AxisScale.MinValue = axisConfig.MinValue;
            AxisScale.MaxValue = axisConfig.MaxValue;
         }

         // ShowLimits is applied before the limit values. Its setter switches the limit models on
         // or off, and an active model is then re-toggled by the LowerLimit and UpperLimit setters
         // when a value changes.
         ShowLimits = axisConfig.ShowLimits;
         LowerLimit = axisConfig.LowerLimit;
         UpperLimit = axisConfig.UpperLimit;
         SelectedColorForLimits = DetermineColorItem(axisConfig.SelectedColorForLimits);

         if (ShowLimits)
         {
            lowerLimitChannelModel.ActivateChannel(SelectedColorForLimits);
            upperLimitChannelModel.ActivateChannel(SelectedColorForLimits);
         }

         RaiseVisibilityEvent();
      }

      /// <summary>
      /// Parses a colour string through WPF's ColorConverter and returns the first palette entry
      /// with an identical Color, alpha included. If nothing matches, FirstOrDefault yields null. A
      /// null conversion result gives a fresh ColorItem instead.
      /// </summary>
      private ColorItem DetermineColorItem(string colorToDetermine)
      {
         object col = ColorConverter.ConvertFromString(colorToDetermine);
         if (col != null)
         {
            Color color = (Color)col;
            var colorItems = ColorPalettes.FullPalette;
            return colorItems.Where(colorItem => colorItem.Color == color).FirstOrDefault();
         }
         return new ColorItem();
      }

      public bool ConfigEnabled
      {
         get
         {
            return configEnabled;
         }

         // There is no equality check, so every assignment redraws the title and notifies, even
         // when the value is unchanged.
         set
         {
            configEnabled = value;
            UpdatesDueToConfigEnabledChange();
            this.OnPropertyChanged(() => ConfigEnabled);
         }
      }

      /// <summary>
      /// Replaces the axis title with a square text box sized from the unit name. For example, a
      /// two-character unit gives (2 + 2) * 8 = 32 pixels each way. The text is rotated 270 degrees
      /// on the far side and 90 otherwise. Autoscaling of the chart axis is switched back on here.
      /// A visibility event is raised only when axis.Visible actually differs from configEnabled.
      /// </summary>
      private void UpdatesDueToConfigEnabledChange()
      {
         const int HorozontalAngle = 270;
         const int VerticalAngle = 90;
         var angle = axis.Position == AxisPosition.Far ? HorozontalAngle : VerticalAngle;

         axis.Title = new Border
         {
            HorizontalAlignment = HorizontalAlignment.Left,
            VerticalAlignment = VerticalAlignment.Top,
            Child = new TextBlock
            {
               TextAlignment = TextAlignment.Center,
               Text = SelectedUnit,
               HorizontalAlignment = HorizontalAlignment.Center,
               VerticalAlignment = VerticalAlignment.Center,
               Width = (SelectedUnit.Length + 2) * 8,
               Height = (SelectedUnit.Length + 2) * 8,
               RenderTransform = new RotateTransform { Angle = angle },
               RenderTransformOrigin = new Point(0.5, 0.5)
            }
         };
         axis.AutoMax = true;
         axis.AutoMin = true;

         if (axis.Visible != configEnabled)
         {
            axis.Visible = configEnabled;
            RaiseVisibilityEvent();
         }
      }

      /// <summary>
      /// True if any compatible channel currently shows a crosshair. Limit models are not checked.
      /// </summary>
      public bool AnyCrossHairActive()
      {
         return CompatibleChannels.Any(cm => cm.IsCrosshairActive);
      }

      /// <summary>
      /// Turns off only the first active crosshair. OnCrossHairActivated keeps at most one active
      /// per axis for crosshairs switched on through channel models.
      /// </summary>
      public void RemoveAnyCrossHair()
      {
         var model = CompatibleChannels.FirstOrDefault(c => c.IsCrosshairActive);
         if (model != null)
         {
            model.TurnOffCrossHairSilently();
         }
      }

      #region [CrossHairActivated Event]

      public event EventHandler<CrossHairActivatedEventArgs> CrossHairActivated;

      /// <summary>
      /// Excludes the activating channel so that its own new crosshair is not counted. The out
      /// value is the other active channel, or null when there is none.
      /// </summary>
      private bool ChannelOnThisAxisAlreadyHostingCrosshair(ChannelModel channelActivatingCrossHair,
                                                            out ChannelModel channelCurrentlyHostingCrosshair)
      {
         var otherChannels = CompatibleChannels.Except(new[] { channelActivatingCrossHair });
         channelCurrentlyHostingCrosshair = otherChannels.FirstOrDefault(c => c.IsCrosshairActive);
         return channelCurrentlyHostingCrosshair != null;
      }

      /// <summary>
      /// When a crosshair turns on, any other crosshair on this axis is switched off through
      /// TurnOffCrossHairSilently. Only the activating channel's event is then forwarded, stamped
      /// with the axis name. Turn-off events are forwarded without that check.
      /// </summary>
      private void OnCrossHairActivated(object sender, CrossHairActivatedEventArgs e)
      {
         ChannelModel channelThatCurrentlyHostsCrosshair;
         if (e.CrossHairIsActive && ChannelOnThisAxisAlreadyHostingCrosshair((ChannelModel)sender, out channelThatCurrentlyHostsCrosshair))
         {
            channelThatCurrentlyHostsCrosshair.TurnOffCrossHairSilently();
         }
         if (CrossHairActivated != null)
         {
            e.RelevantAxis = axis.Name;
            CrossHairActivated(this, e);
         }
      }

      #endregion

      #endregion

      #region Limits

      public ColorItem[] AvailableLimitColors
      {
         get
         {
            // Builds a new array from the full palette on every read.
            return ColorPalettes.FullPalette.ToArray();
         }
      }

      public ColorItem SelectedColorForLimits
      {
         get
         {
            return selectedColorForLimits;
         }
         // Equal colours return early without notifying. Otherwise the new colour is pushed to
         // both limit models, where they exist, before AxisConfigurationChanged is raised.
         set
         {
            if (selectedColorForLimits.Equals(value))
            {
               return;
            }
            selectedColorForLimits = value;
            this.OnPropertyChanged(() => SelectedColorForLimits);

            if (lowerLimitChannelModel != null)
            {
               lowerLimitChannelModel.SelectedColor = value;
            }
            if (upperLimitChannelModel != null)
            {
               upperLimitChannelModel.SelectedColor = value;
            }
            AxisConfigurationChanged.Raise(this);
         }
      }

      public float LowerLimit
      {
         get
         {
            return lowerLimit;
         }
         set
         {
            // A plain != test, so NaN is never equal to NaN. Assigning NaN always takes this
            // branch, even when the limit is already NaN.
            if (lowerLimit != value)
            {
               lowerLimit = value;
               if (lowerLimitChannelModel != null)
               {
                  lowerLimitChannelModel.LimitValue = value;
               }
               this.OnPropertyChanged(() => LowerLimit);
               AxisConfigurationChanged.Raise(this);

               // An active limit model is switched off and straight back on. It ends active, as
               // before, and whatever it does on deactivation and activation runs again with the
               // new value. Each flip also raises AxisConfigurationChanged through
               // OnChannelModelPropertyChanged.
               if (lowerLimitChannelModel != null && lowerLimitChannelModel.IsChannelActive)
               {
                  lowerLimitChannelModel.IsChannelActive = !lowerLimitChannelModel.IsChannelActive;
                  lowerLimitChannelModel.IsChannelActive = !lowerLimitChannelModel.IsChannelActive;
               }
            }
         }
      }

      public bool ShowLimits
      {
         get
         {
            return showLimits;
         }
         // Only the notification depends on a real change. The configuration-changed event and the
         // push of the visibility flag to both limit models happen on every assignment.
         set
         {
            if (showLimits != value)
            {
               showLimits = value;
               this.OnPropertyChanged(() => ShowLimits);
            }
            AxisConfigurationChanged.Raise(this);
            RaiseLimitVisibilityChanged();
         }
      }

      public float UpperLimit
      {
         get
         {
            return upperLimit;
         }
         set
         {
            if (upperLimit != value)
            {
               upperLimit = value;
               if (upperLimitChannelModel != null)
               {
                  upperLimitChannelModel.LimitValue = value;
               }
               this.OnPropertyChanged(() => UpperLimit);
               AxisConfigurationChanged.Raise(this);

               // Same re-toggle as for the lower limit: only an active model is flipped off and on
               // again.
               if (upperLimitChannelModel != null && upperLimitChannelModel.IsChannelActive)
               {
                  upperLimitChannelModel.IsChannelActive = !upperLimitChannelModel.IsChannelActive;
                  upperLimitChannelModel.IsChannelActive = !upperLimitChannelModel.IsChannelActive;
               }
            }
         }
      }

      /// <summary>
      /// Sets both limit models' activity to match ShowLimits. Models not yet created are skipped,
      /// and the new models built on the next unit change receive this flag when they are created.
      /// </summary>
      private void RaiseLimitVisibilityChanged()
      {
         if (lowerLimitChannelModel != null)
         {
            lowerLimitChannelModel.IsChannelActive = ShowLimits;
         }
         if (upperLimitChannelModel != null)
         {
            upperLimitChannelModel.IsChannelActive = ShowLimits;
         }
      }
      #endregion

      #region Localization

      public LocalizerClass localize
      {
         get { return localizer; }
      }

      /// <summary>
      /// Rebuilt on each read as a new collection of localized names. The names are distinct per
      /// unit and in first-appearance order from Channels. The list stays empty until ActivateChart
      /// has stored channels.
      /// </summary>
      public ObservableCollection<string> Units
      {
         get
         {
            var chc = Channels.Select(c => c.Unit).Distinct();
            ObservableCollection<string> localizedList = new ObservableCollection<string>();
            foreach (var unit in chc)
            {
               localizedList.Add(UnitName.GetLocalizedName(unit));
            }
            return localizedList;
         }
      }

      public string SelectedUnit
      {
         get
         {
            return UnitName.GetLocalizedName(selectedUnit);
         }
         // Matches the localized name against the units present in Channels and keeps the first
         // match. If nothing matches, including with an empty channel list, selectedUnit is left
         // unchanged but channels and title are still rebuilt.
         set
         {
            var unit = Channels.Select(c => c.Unit).Distinct();
            foreach (var item in unit)
            {
               if (UnitName.GetLocalizedName(item) == value)
               {
                  selectedUnit = item;
                  break;
               }
            }
            AdaptSelectableChannels();
            UpdatesDueToConfigEnabledChange();
            this.OnPropertyChanged(() => SelectedUnit);
         }
      }

      public bool IsUnitSelected
      {
         get
         {
            // A constant true. AdaptSelectableChannels raises its change notification anyway.
            return true;
         }
      }
      #endregion

      #region [IDisposable Support]

      public void Dispose()
      {
         Dispose(true);
         GC.SuppressFinalize(this);
      }

      /// <summary>
      /// Event unhooking and channel deactivation run only on an explicit Dispose, not from the
      /// finalizer. The disposed flag makes a second call a no-op.
      /// </summary>
      private void Dispose(bool calledFromCode)
      {
         lock (disposeLock)
         {
            if (!disposed)
            {
               disposed = true;

               if (calledFromCode)
               {
                  AxisScale.AxisScaleConfigurationChanged -= OnAxisScalePropertyChanged;
                  AxisVisibilityChanged -= OnAxisVisibilityChanged;
                  // Raises ChannelDeactivated for every compatible channel, so the chart drops
                  // this axis's series during disposal.
                  ClearCurrentCompatibleChannels();
               }
            }
         }
      }
      #endregion
   }
}
