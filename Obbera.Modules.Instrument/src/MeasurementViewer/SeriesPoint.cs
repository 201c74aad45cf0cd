/*
 * Wraps one measured value for display on the online chart. The constructor fixes the channel
 * name, the X value and a rounded Y value, and it builds a comment editor bound to the value. The
 * chart stores the point's on-screen pixel position through SetDisplayPosition. ActivateComment
 * raises SuspendNewPointTracking and opens the editor. When the editor closes, OnCommentModelClose
 * records whether a comment was removed, notifies bindings and raises CommentChanged and
 * ResumeNewPointTracking in that order. Comment and HasComment always read the wrapped value, so
 * they have no state of their own.
 */
namespace Obbera.Modules.Instrument.MeasurementViewer
{
    using System;
    using System.Windows;
    using Obbera.BusinessObjects.Measurement.Interfaces;
    using Obbera.Modules.Interfaces;
    using System.ComponentModel;
    using GalteDor;

    
    /// <summary>
    /// Represents the data belonging to a measurement point of the online chart.
    /// </summary>
    public class SeriesPoint : System.ComponentModel.INotifyPropertyChanged, Obbera.Modules.Interfaces.ILocalizeSupport, System.IDisposable {
        
        /// <summary>
        /// Single source for Comment, HasComment and the comment editor; it is never replaced after
        /// construction.
        /// </summary>
        private readonly Obbera.BusinessObjects.Measurement.Interfaces.IMeasureValue _value;
        
        private readonly Obbera.Modules.Interfaces.LocalizerClass _localizer;
        
        /// <summary>
        /// Snapshot taken by ActivateComment. It stays null until the first activation, so
        /// CommentWasRemoved is false for a point whose editor never opened.
        /// </summary>
        private string _commentBeforeEdit;

        /// <summary>
        /// Creates a series point for the given measurement value.
        /// </summary>
        /// <param name="value">The underlying measurement value.</param>
        /// <param name="displayOffset">True to use the offset since start as X value, false to use the measurement time.</param>
        /// <param name="localizer">The localizer.</param>
        public SeriesPoint(Obbera.BusinessObjects.Measurement.Interfaces.IMeasureValue value, bool displayOffset, Obbera.Modules.Interfaces.LocalizerClass localizer)
        {
            _value = value;
            _localizer = localizer;
            this.Channel = value.Channel.Name;
            // The cast to object is needed because the two branches have different types. XValue
            // therefore holds one boxed value of either kind.
            this.XValue = displayOffset ? (object)value.OffsetSinceStart : value.MeasuredAt;
            // Rounds half away from zero to two decimals, for example 1.125 becomes 1.13 and
            // -1.125 becomes -1.13.
            this.YValue = Math.Round(value.ValueAsFloat, 2, MidpointRounding.AwayFromZero);
            // _value is assigned above, so the editor receives a non-null value.
            // OnCommentModelClose is passed as the close callback.
            this.CommentEditor = new CommentEditorViewModel(this.Value, this.OnCommentModelClose, false, localizer);
        }

        /// <summary>
        /// Stores the current position of the measurement point on the chart.
        /// </summary>
        /// <param name="position">The current position of the measurement point on the chart.</param>
        public void SetDisplayPosition(System.Windows.Point position)
        {
            // These are chart pixel coordinates, not measured values. No PropertyChanged is raised
            // for them.
            this.XPosition = position.X;
            this.YPosition = position.Y;
        }
        
        /// <summary>
        /// Localize
        /// </summary>
        public Obbera.Modules.Interfaces.LocalizerClass localize
        {
            get
            {
                return _localizer;
            }
        }
        
        /// <summary>
        /// Occurs when the comment editor is activated.
        /// </summary>
        public event System.EventHandler SuspendNewPointTracking;
        
        /// <summary>
        /// Occurs when the comment editor is deactivated due to a committed comment change. This indicates
        /// the online chart can resume tracking automatically added points.
        /// </summary>
        public event System.EventHandler ResumeNewPointTracking;
        
        /// <summary>
        /// Occurs before the SeriesPoint is going to be disposed.
        /// </summary>
        public event System.EventHandler Disposing;
        
        /// <summary>
        /// Occurs when the comment editor is deactivated due to a committed comment change.
        /// </summary>
        public event System.EventHandler CommentChanged;
        
        /// <summary>
        /// Occurs when a property value is changed.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Indicates the name of the channel that the point belongs to.
        /// </summary>
        public string Channel { get; private set; }
        
        /// <summary>
        /// Indicates the X position of the point.
        /// </summary>
        public double XPosition { get; private set; }
        
        /// <summary>
        /// Indicates the X value of the measurement point. This should be one of
        /// DateTime or TimeSpan.
        /// </summary>
        public object XValue { get; private set; }
        
        /// <summary>
        /// Indicates the Y position of the point.
        /// </summary>
        public double YPosition { get; private set; }
        
        /// <summary>
        /// Indicates the Y value of the point.
        /// </summary>
        public double YValue { get; private set; }
        
        /// <summary>
        /// Indicates whether the measurement has a non-empty comment.
        /// </summary>
        public bool HasComment {
            get {
                // A comment made only of whitespace counts as no comment.
                return !(string.IsNullOrWhiteSpace(this.Value.Comment));
            }
        }
        
        /// <summary>
        /// Indicates the measurement's comment.
        /// </summary>
        public string Comment {
            get {
                return this.Value.Comment;
            }
        }
        
        /// <summary>
        /// Provides editing functionality for the the point's comment.
        /// </summary>
        public CommentEditorViewModel CommentEditor { get; private set; }
        
        /// <summary>
        /// Provides the underlying measurement value belonging to the series point.
        /// </summary>
        public Obbera.BusinessObjects.Measurement.Interfaces.IMeasureValue Value {
            get {
                return _value;
            }
        }
        
        /// <summary>
        /// Activates the comment editor.
        /// </summary>
        public void ActivateComment()
        {
            // Tracking is suspended before the editor opens, so the chart does not move to newly
            // added points while the user edits.
            this.SuspendNewPointTracking.Raise(this);
            // Must come before the edit starts. OnCommentModelClose compares against this
            // snapshot.
            _commentBeforeEdit = this.Comment;
            this.CommentEditor.Activate();
        }
        
        /// <summary>
        /// Returns true if a not-null comment got deleted.
        /// </summary>
        public bool CommentWasRemoved { get; private set; }
        
        /// <summary>
        /// Returns a string containing the X and Y positions.
        /// </summary>
        public override string ToString()
        {
            // Uses default midpoint rounding and the current culture. For example, positions
            // 10.256 and 4.5 give "10.26:4.5", or "10,26:4,5" where a comma is the decimal
            // separator.
            return string.Concat(Math.Round(XPosition, 2).ToString(), ":", Math.Round(YPosition, 2).ToString());
        }
        
        /// <summary>
        /// Fires the Disposing event.
        /// </summary>
        public void Dispose()
        {
            // Only notifies subscribers, and only when at least one is attached. The point
            // releases nothing else itself.
            if (this.Disposing != null)
                this.Disposing(this, EventArgs.Empty);
        }
        
        private void OnCommentModelClose()
        {
            this.CommentEditor.Deactivate();
            
            // True only if the old comment had visible text and the new one is null, empty or
            // whitespace. For example, "spike" then "  " gives true, and null then "" gives false.
            this.CommentWasRemoved = !String.IsNullOrWhiteSpace(_commentBeforeEdit) && String.IsNullOrWhiteSpace(this.Comment);
            
            // Comment and HasComment have no setters and are computed from the value, so bindings
            // learn of the edit only through these manual notifications.
            this.PropertyChanged.Raise(this, "HasComment");
            this.PropertyChanged.Raise(this, "Comment");
            this.CommentChanged.Raise(this);
            // Raised last, so CommentChanged handlers run while tracking is still suspended.
            this.ResumeNewPointTracking.Raise(this);
        }
    }
}
