/*
 * Describes one integer field in a node's attribute layout: its row, type, default, optional
 * bounds, and the trailing-text, visible and read-only settings.
 */
using System;

namespace Obbera.Base.StructureDescription
{
    public class IntegerAttribute
    {
        string _trailingText;
        int _row;
        IntegerAttributeType _type;
        int _defaultValue;
        int? _minValue;
        int? _maxValue;
        bool _visible;
        bool _readOnly;

        /// <summary>
        /// Builds an attribute without bounds, so MinValue and MaxValue report the full Int32
        /// range.
        /// </summary>
        public IntegerAttribute(int row, IntegerAttributeType type, int bDefault)
        {
            initialize();
            Row = row;
            Type = type;
            DefaultValue = bDefault;
        }

        public IntegerAttribute(int row, IntegerAttributeType type, int iDefault, int? min, int? max)
        {
            // initialize runs first because it resets both bounds to null. Calling it after the
            // assignments below would discard min and max.
            initialize();
            Row = row;
            Type = type;
            DefaultValue = iDefault;
            _minValue = min;
            _maxValue = max;
        }

        /// <summary>
        /// Shared setup for both constructors: empty trailing text, no bounds, editable and
        /// visible.
        /// </summary>
        void initialize()
        {
            TrailingText = "";
            _minValue = null;
            _maxValue = null;
            IsReadOnly = false;
            IsVisible = true;
        }

        #region PROPERTIES

        public int Row
        {
            get { return _row; }
            set { _row = value; }
        }

        public IntegerAttributeType Type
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

        public int DefaultValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }

        public int MaxValue
        {
            // Example: with max null this returns Int32.MaxValue, 2147483647, and with max 50 it
            // returns 50. The setter takes only a non-null int, so once a bound is set through it,
            // the bound cannot be cleared.
            get { return _maxValue.HasValue ? _maxValue.Value : Int32.MaxValue; }
            set { _maxValue = value; }
        }

        public int MinValue
        {
            // Example: with min null this returns Int32.MinValue, -2147483648.
            get { return _minValue.HasValue ? _minValue.Value : Int32.MinValue; }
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
