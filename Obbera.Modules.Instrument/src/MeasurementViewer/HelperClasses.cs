/*
 * View-model and event-argument types for the measurement chart, plus a popup helper. ChannelModel
 * wraps an IChannel. Setting IsChannelActive or SelectedColor runs RaiseChannelUpdateInfo, which
 * raises ChannelSetUpForDataDisplay when the channel is active with a color chosen, or
 * ChannelDeactivated when it is inactive. LimitChannelModel overrides that step to raise its own
 * limit events, and it adds a limit value and a time range. PopupPositioning keeps a marker popup
 * bound to the current SeriesPoint, placing it above or below the point and following suspend and
 * resume signals from that point.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Obbera.Base;
using Obbera.BusinessObjects.Measurement.Interfaces;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    /// <summary>
    /// C1Chart ItemsSource Property doesn´t listen to PropertyChanges from Channels, so we need to wrap ...
    /// </summary>
    public class ChannelModel : PropertyChangedNotifierObject
    {
        /// <summary>
        /// default(ColorItem) marks that no color has been chosen yet, and the setup event is held
        /// back while the color equals it.
        /// </summary>
        ColorItem _selectedColor = default(ColorItem);


        public event EventHandler<ChannelEventArgs> ChannelSetUpForDataDisplay;
        public event EventHandler<ChannelEventArgs> ChannelDeactivated;



        #region IsChannelActive (property change NotifyOnPropertyChanged_Obbera)
        private bool isChannelActive;
        #endregion


        public IChannel Channel { get; private set; }


        public ChannelModel(IChannel channel)
        {
            Channel = channel;
        }


        #region IsChannelActive (property change NotifyOnPropertyChanged_Obbera)
        public bool IsChannelActive
        {
            get { return isChannelActive; }
            // The notification fires only on a real change, but RaiseChannelUpdateInfo runs on
            // every assignment. Assigning the same value again therefore re-raises the setup or
            // deactivated event.
            set
            {
                if (isChannelActive != value)
                {
                    isChannelActive = value;
                    OnPropertyChanged(() => IsChannelActive);
                }
                RaiseChannelUpdateInfo();
            }
        }
        #endregion



        public string ChannelName
        {
            get { return Channel.Name; }
        }

        /// <summary>
        /// The order matters. For a channel without a color, setting it active raises nothing
        /// because no color is chosen yet. The following color assignment then raises
        /// ChannelSetUpForDataDisplay with the default color.
        /// </summary>
        public void ActivateChannel()
        {
            IsChannelActive = true;
            SelectedColor = DefaultColorItem.Instance.Get();
        }

        /// <summary>
        /// Restores a saved channel. Its Shown flag may be false, which raises the deactivated
        /// event. The color is accepted only if it equals an entry of FullPalette: the first match
        /// is selected, and with no match SelectedColor stays as it was.
        /// </summary>
        public void ActivateChannel(ChannelPersistence persistence)
        {
            {
                IsChannelActive = persistence.Shown;

                var color = ColorConverter.ConvertFromString(persistence.Color);
                if (color != null)
                {
                    var allowedColors = ColorPalettes.FullPalette;
                    foreach (var colorItem in allowedColors
                        .Where(t => t.Color == (Color)color))
                    {
                        SelectedColor = colorItem;
                        return;
                    }
                }
            }
        }


        /// <summary>
        /// The two blocks are mutually exclusive on IsChannelActive, so one call raises at most one
        /// event. Each handler is copied to a local before the null check.
        /// </summary>
        protected virtual void RaiseChannelUpdateInfo()
        {
            {
                var handle = ChannelSetUpForDataDisplay;
                if (IsChannelActive)
                {

                    if (!SelectedColor.Equals(default(ColorItem)) && handle != null)
                    {
                        var eventArgs = new ChannelEventArgs
                                            {
                                                Channel = Channel,
                                                LineColor = SelectedColor.Color
                                            };
                        handle(this, eventArgs);
                    }
                }
            }
            {
                var deactivatedHandle = ChannelDeactivated;
                if (!IsChannelActive)
                {
                    if (deactivatedHandle != null)
                    {
                        var eventArgs = new ChannelEventArgs
                                            {
                                                Channel = Channel,
                                            };
                        deactivatedHandle(this, eventArgs);
                    }
                }
            }
        }

        public ColorItem[] Colors
        {
            // Builds a new array on each read.
            get { return ColorPalettes.FullPalette.ToArray(); }
        }

        public ColorItem SelectedColor
        {
            get { return _selectedColor; }
            set
            {
                // Unlike IsChannelActive, the color setter raises nothing when the value is
                // unchanged.
                if (!_selectedColor.Equals(value))
                {
                    _selectedColor = value;
                    OnPropertyChanged(() => SelectedColor);
                    RaiseChannelUpdateInfo();
                }
            }
        }


        #region IsCrosshairActive (property change NotifyOnPropertyChanged_Obbera)
        private bool _isCrosshairActive;

        public bool IsCrosshairActive
        {
            get { return _isCrosshairActive; }
            // CrossHairActivated fires on every real change, both on and off, with the new state
            // in the event args.
            set
            {
                if (_isCrosshairActive != value)
                {
                    _isCrosshairActive = value;
                    OnPropertyChanged(() => IsCrosshairActive);
                    RaiseCrossHairActive();
                }
            }
        }

        private void RaiseCrossHairActive()
        {
            var handler = CrossHairActivated;
            if (handler != null)
            {
                var eventArgs = new CrossHairActivatedEventArgs
                                    {
                                        Channel = Channel,
                                        CrossHairIsActive = IsCrosshairActive,
                                    };
                handler(this, eventArgs);
            }
        }

        #endregion

        #region public Method TurnOffCrossHairSilently ()
        /// <summary>
        /// This goes through the IsCrosshairActive setter, so if the crosshair was on,
        /// CrossHairActivated is still raised with CrossHairIsActive false.
        /// </summary>
        public void TurnOffCrossHairSilently()
        {
            IsCrosshairActive = false;
        }
        #endregion

        public event EventHandler<CrossHairActivatedEventArgs> CrossHairActivated;
    }


    /// <summary>
    /// A channel model for a limit line, holding the limit value and a measurement start and stop.
    /// Its override does not call the base method, so instances raise only the LimitChannel events
    /// and never ChannelSetUpForDataDisplay or ChannelDeactivated.
    /// </summary>
    public class LimitChannelModel : ChannelModel
    {
        private float limitValue;

        private DateTime measuredStart;

        public DateTime MeasureStart
        {
            get
            {
                return measuredStart;
            }
            set
            {
                if (measuredStart != value)
                {
                    measuredStart = value;
                    OnPropertyChanged(() => MeasureStart);
                }
            }
        }

        private DateTime measuredStop;

        public DateTime MeasureStop
        {
            get
            {
                return measuredStop;
            }
            set
            {
                if (measuredStop != value)
                {
                    measuredStop = value;
                    OnPropertyChanged(() => MeasureStop);
                }
            }
        }

        public float LimitValue
        {
            get
            {
                return limitValue;
            }
            set
            {
                if (limitValue != value)
                {
                    limitValue = value;
                    OnPropertyChanged(() => LimitValue);
                }
            }
        }

        public LimitChannelModel(IChannel channel, float limitValue)
            : base(channel)
        {
            // Goes through the setter, but the notification fires only if the value differs from
            // the field's starting 0.
            LimitValue = limitValue;
        }

        /// <summary>
        /// Same order as the base ActivateChannel: activation first, then the color that triggers
        /// the setup event.
        /// </summary>
        public void ActivateChannel(ColorItem color)
        {
            IsChannelActive = true;
            SelectedColor = color;
        }

        public event EventHandler<LimitChannelEventArgs> LimitChannelSetUpForDataDisplay;
        public event EventHandler<LimitChannelEventArgs> LimitChannelDeactivated;
        protected override void RaiseChannelUpdateInfo()
        {
            {
                var handle = LimitChannelSetUpForDataDisplay;
                if (IsChannelActive)
                {
                    if (!SelectedColor.Equals(default(ColorItem)) && handle != null)
                    {
                        var eventArgs = new LimitChannelEventArgs
                                            {
                                                Channel = Channel,
                                                LineColor = SelectedColor.Color
                                            };
                        handle(this, eventArgs);
                    }
                }
            }
            {
                var deactivatedHandle = LimitChannelDeactivated;
                if (!IsChannelActive)
                {
                    if (deactivatedHandle != null)
                    {
                        // Unlike the setup args, the deactivation args carry this model in
                        // LimitChanelsModel.
                        var eventArgs = new LimitChannelEventArgs
                                            {
                                                Channel = Channel,
                                                LimitChanelsModel = this
                                            };
                        deactivatedHandle(this, eventArgs);
                    }
                }
            }
        }
    }




    /// <summary>
    /// HasColor becomes true only when LineColor is assigned. Deactivation args never set a color,
    /// so for them HasColor stays false.
    /// </summary>
    public class ChannelEventArgs : EventArgs
    {
        Color _lineColor;

        public IChannel Channel { get; set; }


        public Color LineColor
        {
            get
            {
                return _lineColor;
            }
            set
            {
                _lineColor = value;
                HasColor = true;
            }
        }
        public string RelevantAxis { get; set; }
        public bool HasColor { get; private set; }

    }

    public class CrossHairActivatedEventArgs : ChannelEventArgs
    {
        public bool CrossHairIsActive { get; set; }
    }

    public sealed class LimitChannelEventArgs : ChannelEventArgs
    {
        public LimitChannelModel LimitChanelsModel { get; set; }
    }


    /// <summary>
    /// Carries a min/max range and a precision for the Y axis named in YAxis.
    /// </summary>
    internal class MinMaxEventArgs : EventArgs
    {
        public string YAxis { get; set; }
        public float Min { get; set; }
        public float Max { get; set; }
        public int Precision { get; set; }

        public MinMaxEventArgs(string yAxis, float min, float max, int precision)
        {
            YAxis = yAxis;
            Min = min;
            Max = max;
            Precision = precision;
        }
    }

    /// <summary>
    /// The cached canvas size is updated from SizeChanged. Before the first layout pass ActualWidth
    /// and ActualHeight can be 0, which makes every point with Y above 0 count as off bounds until
    /// a resize arrives.
    /// </summary>
    internal class PopupPositioning
    {
        private readonly Popup _markerPopup;
        double _canvasHeight;
        double _canvasWidth;
        bool _isTracking = true;

        public PopupPositioning(FrameworkElement canvas, Popup markerPopup)
        {
            canvas.SizeChanged += OnCanvasSizeChanged;
            _canvasWidth = canvas.ActualWidth;
            _canvasHeight = canvas.ActualHeight;
            _markerPopup = markerPopup;
        }

        public event EventHandler ReleaseCurrentPoint;

        /// <summary>
        /// EventWiring must run before DataContext is replaced, because it reads the previous point
        /// from DataContext. Closing and reopening the popup makes WPF position it again with the
        /// new placement.
        /// </summary>
        public void PositionPopup(SeriesPoint dataPos)
        {
            EventWiring(dataPos);
            _markerPopup.DataContext = dataPos;
            // Points within 40 pixels of the bottom open the popup above them. For example, with a
            // canvas height of 300, Y 270 is above 260, so the placement is Top, while Y 200 gives
            // Bottom.
            _markerPopup.Placement = dataPos.YPosition > _canvasHeight - 40d
                                        ? PlacementMode.Top
                                        : PlacementMode.Bottom;
            _markerPopup.IsOpen = false;
            _markerPopup.IsOpen = true;
        }

        /// <summary>
        /// False from a point's suspend signal until its resume signal.
        /// </summary>
        public bool IsPositioningActive { get { return _isTracking; } }

        private void OnCanvasSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.HeightChanged)
            {
                _canvasHeight = e.NewSize.Height;
            }
            if (e.WidthChanged)
            {
                _canvasWidth = e.NewSize.Width;
            }
        }

        public void Deactivate()
        {
            // The point is detached and the popup closed. No event handlers are changed here.
            _markerPopup.DataContext = null;
            _markerPopup.IsOpen = false;
        }

        public bool IsPositionOffBounds(SeriesPoint dataPosition)
        {
            // Only the vertical coordinate is checked against 0 and the cached height.
            return dataPosition.YPosition < 0d || dataPosition.YPosition > _canvasHeight;
        }

        public void ActivateCommentSection()
        {
            // The popup is marked fixed even when no point is bound. The flag is cleared again
            // only by a resume signal.
            PopupFixed = true;
            var current = CurrentDataContext();
            if (current == null)
            {
                return;
            }
            current.ActivateComment();
        }

        public bool PopupFixed { get; private set; }

        /// <summary>
        /// Disposes the previously bound point and unhooks it, so a replaced point can no longer
        /// change the tracking state, then hooks the new point.
        /// </summary>
        private void EventWiring(SeriesPoint dataPos)
        {
            var current = CurrentDataContext();
            if (current != null)
            {
                current.Dispose();
                current.SuspendNewPointTracking -= OnTrackingSuspend;
                current.ResumeNewPointTracking -= OnTrackingResume;
            }

            dataPos.SuspendNewPointTracking += OnTrackingSuspend;
            dataPos.ResumeNewPointTracking += OnTrackingResume;
        }

        private SeriesPoint CurrentDataContext()
        {
            return _markerPopup.DataContext as SeriesPoint;
        }

        /// <summary>
        /// Clears the fixed state and announces the release before tracking is enabled again.
        /// </summary>
        private void OnTrackingResume(object sender, EventArgs e)
        {
            PopupFixed = false;
            if (ReleaseCurrentPoint != null)
            {
                ReleaseCurrentPoint(this, EventArgs.Empty);
            }
            _isTracking = true;
        }


        private void OnTrackingSuspend(object sender, EventArgs e)
        {
            _isTracking = false;
        }
    }
}
