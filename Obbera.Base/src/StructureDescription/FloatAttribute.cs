/*
 * Describes one floating-point field in a node's attribute layout: its row, type, default,
 * optional lower and upper bounds, a precision count, and the trailing-text, visible and read-only
 * settings.
 */
using System;

namespace Obbera.Base.StructureDescription
{
    public class FloatAttribute
    {
        string _trailingText;
        int _row;
        FloatAttributeType _type;
        float _defaultValue;
        /// <summary>
        /// Null means no bound. The MinValue and MaxValue getters then report the extreme float
        /// values instead.
        /// </summary>
        float? _minValue;
        float? _maxValue;
        int _precision;
        bool _visible;
        bool _readOnly;

        /// <summary>
        /// The default, passed as bDefault, is stored as given and is not compared with min or max.
        /// </summary>
        public FloatAttribute(int row, FloatAttributeType type, float bDefault, float? min, float? max, int iPrecision)
        {
            TrailingText = "";
            Row = row;
            Type = type;
            IsReadOnly = false;
            IsVisible = true;
            DefaultValue = bDefault;
            Precision = iPrecision;
            // The bounds are written to the fields directly because the properties cannot take
            // null.
            _minValue = min;
            _maxValue = max;

        }

        #region PROPERTIES

        public int Row
        {
            get { return _row; }
            set { _row = value; }
        }

        public FloatAttributeType Type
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

        public float DefaultValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }

        public float MaxValue
        {
            // Example: built with max null, this returns float.MaxValue. Built with max 100, it
            // returns 100.
            get { return _maxValue.HasValue ? _maxValue.Value : float.MaxValue; }
            set { _maxValue = value; }
        }

        public float MinValue
        {
            // float.MinValue is the most negative float, not the smallest positive one, so an
            // unset minimum admits any negative value.
            get { return _minValue.HasValue ? _minValue.Value : float.MinValue; }
            set { _minValue = value; }
        }

        public int Precision
        {
            get { return _precision; }
            set { _precision = value; }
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
