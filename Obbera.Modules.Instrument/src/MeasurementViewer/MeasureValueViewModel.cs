/*
 * Wraps one table cell that holds either a measured value or a timestamp, and the constructor used
 * decides its behavior. Value turns the cell into text, and ToString returns that same text, so a
 * grid showing the object directly gets it. Comment writes through to the wrapped value and raises
 * PropertyChanged so bindings refresh; timestamp cells have no note. The other IMeasureValue
 * members are explicit and forward straight to the wrapped value, so they expect a cell built from
 * a measured value.
 */
using System;
using System.ComponentModel;
using Obbera.BusinessObjects.Measurement.Interfaces;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    public class MeasureValueViewModel : IMeasureValue, ICommentable, INotifyPropertyChanged
    {
        private readonly IMeasureValue _value;
        /// <summary>
        /// Set in the constructor and never changed afterwards; it is true only for cells built
        /// from a DateTime.
        /// </summary>
        private readonly bool _isDateTimeColumnValue;
        private DateTime _dateTime;

        public MeasureValueViewModel(IMeasureValue value)
        {
            _value = value;
            _isDateTimeColumnValue = false;
        }

        /// <summary>
        /// Leaves _value null, which Value and Comment test for and which the forwarding members
        /// depend on.
        /// </summary>
        public MeasureValueViewModel(DateTime value)
        {
            _dateTime = value;
            _isDateTimeColumnValue = true;
        }

        public bool IsDateTimeColumnValue
        {
            get
            {
                return _isDateTimeColumnValue;
            }
        }

        public override string ToString()
        {
            return Value;
        }

        #region IMeasureValue

        /// <summary>
        ///   Gets the value of the measured item.
        /// </summary>
        public string Value
        {
            get
            {
                if (_value == null)
                {
                    // used for datetime columns
                    return _dateTime != DateTime.MinValue
                               ? _dateTime.ToString("G")
                               : string.Empty;
                }
                return _value.Value;
            }
        }

        /// <summary>
        ///   Gets or sets a remark.
        /// </summary>
        public string Comment
        {
            get
            {
                if (_value == null)
                    return null;
                // The wrapped value must also implement ICommentable, or the cast throws
                // InvalidCastException.
                return ((ICommentable)_value).Comment;
            }
            set
            {
                // On a timestamp cell the new note is dropped and no event is raised.
                if (_value != null)
                {
                    ((ICommentable)_value).Comment = value;
                    // Copying the handler first avoids a race in which the last subscriber
                    // detaches between the null check and the call.
                    PropertyChangedEventHandler handler = PropertyChanged;
                    if (handler != null)
                    {
                        handler(this, new PropertyChangedEventArgs("Comment"));
                    }
                }
            }
        }

        /// <summary>
        /// Explicit, so only callers typed as IMeasureValue see these members; each one reads or
        /// writes _value directly.
        /// </summary>
        float IMeasureValue.ValueAsFloat
        {
            get
            {
                return _value.ValueAsFloat;
            }
            set
            {
                _value.ValueAsFloat = value;
            }
        }

        bool IMeasureValue.IsInvalid()
        {
            return _value.IsInvalid();
        }

        MeasValueType IMeasureValue.MeasValueType
        {
            get
            {
                return _value.MeasValueType;
            }
        }

        string IMeasureValue.ValueAsString
        {
            get
            {
                return _value.ValueAsString;
            }
            set
            {
                _value.ValueAsString = value;
            }
        }

        MeasError IMeasureValue.MeasError
        {
            get
            {
                return _value.MeasError;
            }
            set
            {
                _value.MeasError = value;
            }
        }

        MeasValueAttributes IMeasureValue.Attributes
        {
            get
            {
                return _value.Attributes;
            }
            set
            {
                _value.Attributes = value;
            }
        }

        IChannel IMeasureValue.Channel
        {
            get
            {
                return _value.Channel;
            }
            set
            {
                _value.Channel = value;
            }
        }

        DateTime IMeasureValue.MeasuredAt
        {
            get
            {
                return _value.MeasuredAt;
            }
            set
            {
                _value.MeasuredAt = value;
            }
        }

        int IMeasureValue.OffsetSinceStart
        {
            get
            {
                return _value.OffsetSinceStart;
            }
            set
            {
                _value.OffsetSinceStart = value;
            }
        }
        #endregion

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region ICloneable

        /// <summary>
        /// Returns a clone of the wrapped value rather than a new MeasureValueViewModel, so the
        /// copy has no wrapper and no change notification.
        /// </summary>
        IMeasureValue IMeasureValue.Clone()
        {
            return _value.Clone();
        }

        #endregion
    }
}
