/*
 * Stores one measured value that is a float, a string or invalid, together with its error state,
 * attributes, channel, comment and timing. Assigning ValueAsFloat or ValueAsString sets the value
 * type, and no member sets it back to Invalid. Display text comes from MeasureHelpers using the
 * current culture, so it depends on MeasError as well as on the value.
 */
using System;
using System.Globalization;
using Obbera.BusinessObjects.Measurement.Interfaces;

namespace Obbera.BusinessObjects.Measurement
{
    public class MeasureValue : IMeasureValue, ICommentable
    {
        private MeasValueType _measValueType;
        private float _valueAsFloat;
        private string _valueAsString;
        private MeasValueAttributes _attributes;
        private IChannel _channel;
        private string _comment;
        private MeasError _measError;

        public MeasureValue()
        {
            _measValueType = MeasValueType.Invalid;
            // The defaults are a NaN float, an empty string, the Invalid type and the
            // InvalidMeasuredValue error, so a new value displays as "-" until it is filled in.
            _valueAsFloat = float.NaN;
            _valueAsString = string.Empty;
            _attributes = MeasValueAttributes.None;
            _comment = string.Empty;
            Channel = null;
            _measError = MeasError.InvalidMeasuredValue;
        }

        public MeasValueType MeasValueType
        {
            get { return _measValueType; }
        }

        public float ValueAsFloat
        {
            get { return _valueAsFloat; }
            set
            {
                _valueAsFloat = value;
                // Writing either value sets the type. The other backing field keeps its old
                // contents, but display, comparison and Clone ignore it.
                _measValueType = MeasValueType.IsFloat;
            }
        }

        public string Value
        {
            get { return MeasureHelpers.ConvertMeasureValueToString(this, NumberFormatInfo.CurrentInfo); }
        }

        public string ValueAsString
        {
            get { return _valueAsString; }
            set
            {
                _valueAsString = value;
                _measValueType = MeasValueType.IsString;
            }
        }

        public bool IsInvalid()
        {
            return MeasValueType == MeasValueType.Invalid;
        }

        public MeasValueAttributes Attributes
        {
            get { return _attributes; }
            set { _attributes = value; }
        }

        public string Comment
        {
            get
            {
                return _comment;
            }
            set
            {
                // Only a real change flags the channel, and only when a channel is attached.
                // Assigning the same text again does nothing.
                if (_comment != value)
                {
                    _comment = value;

                    if (Channel != null)
                    {
                        Channel.MeasureValueCommented = true;
                    }
                }
            }
        }
        public DateTime MeasuredAt { get; set; }
        public int OffsetSinceStart { get; set; }
        public IMeasureValue Clone()
        {
            // The channel reference is shared, not cloned. Because Channel is assigned before
            // Comment here, cloning a value with a non-empty comment sets that channel's
            // MeasureValueCommented flag.
            var clone = new MeasureValue
                            {
                                Attributes = _attributes,
                                Channel = _channel,
                                Comment = _comment,
                                MeasError = _measError,
                                MeasuredAt = MeasuredAt,
                                OffsetSinceStart = OffsetSinceStart,
                            };
            // Values are copied through their setters, so the clone gets the same type. An Invalid
            // source leaves the clone Invalid, with NaN and empty defaults.
            if (_measValueType == MeasValueType.IsString)
            {
                clone.ValueAsString = _valueAsString;
            }
            if (_measValueType == MeasValueType.IsFloat)
            {
                clone.ValueAsFloat = _valueAsFloat;
            }

            return clone;
        }

        public IChannel Channel
        {
            get { return _channel; }
            set { _channel = value; }
        }

        public MeasError MeasError
        {
            get
            {
                return _measError;
            }
            set
            {
                _measError = value;
            }
        }

        public override string ToString()
        {
            // Returns the culture-formatted display text, including error markers, not the raw
            // value.
            return Value;
        }
    }
}
