/*
 * Describes one 64-bit integer field in a node's attribute layout: its row, type, default,
 * optional bounds, and the trailing-text, visible and read-only settings.
 */
using System;

namespace Obbera.Base.StructureDescription
{
    public class LongAttribute
    {
        string _trailingText;
        int _row;
        LongAttributeType _type;
        Int64 _defaultValue;
        Int64? _minValue;
        Int64? _maxValue;
        bool _visible;
        bool _readOnly;

        /// <summary>
        /// Unbounded form: both bounds stay null, so the getters report the full Int64 range.
        /// </summary>
        public LongAttribute(int row, LongAttributeType type, Int64 lDefault)
        {
            initialize();
            Row = row;
            Type = type;
            DefaultValue = lDefault;
        }

        public LongAttribute(int row, LongAttributeType type, Int64 bDefault, Int64? min, Int64? max)
        {
            // initialize must come first, since it nulls both bounds and would otherwise overwrite
            // the min and max set below.
            initialize();
            Row = row;
            Type = type;
            DefaultValue = bDefault;
            _minValue = min;
            _maxValue = max;
        }

        /// <summary>
        /// Common defaults for both constructors. The order of these assignments does not matter.
        /// </summary>
        void initialize()
        {
            IsReadOnly = false;
            IsVisible = true;
            _minValue = null;
            _maxValue = null;
            TrailingText = "";
        }

        #region PROPERTIES

        public int Row
        {
            get { return _row; }
            set { _row = value; }
        }

        public LongAttributeType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public string TypeAsString
        {
            get { return Converter.TypeToString(_type); }
        }

        public string TrailingText
        {
            get { return _trailingText; }
            set { _trailingText = value; }
        }

        public Int64 DefaultValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }

        public Int64 MaxValue
        {
            // Example: with max null this returns Int64.MaxValue, 9223372036854775807, and with
            // max 3600 it returns 3600.
            get { return _maxValue.HasValue ? _maxValue.Value : Int64.MaxValue; }
            set { _maxValue = value; }
        }

        public Int64 MinValue
        {
            // An unset minimum reports Int64.MinValue, -9223372036854775808. The setter takes only
            // a non-null value, so a bound set through it cannot be cleared.
            get { return _minValue.HasValue ? _minValue.Value : Int64.MinValue; }
            set { _minValue = value; }
        }

        public bool IsReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; }
        }

        public bool IsVisible
        {
            get { return _visible; }
            set { _visible = value; }
        }
        #endregion
    }

}
