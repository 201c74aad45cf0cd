/*
 * Describes a single float attribute at a given row, with a default, optional bounds, a precision
 * and an optional measurement Unit. An unset bound is kept as null and reads back as the extreme
 * float value. HasUnit records whether a Unit was ever assigned.
 */
using System;
using Obbera.Library.Measurement;

namespace Obbera.Base.StructureDescription
{
    public class FloatAttribute : INodeAttribute
    {
        private string _trailingText;
        private string _imageName;
        private int _row;
        private FloatAttributeType _type;
        
        private float _defaultValue;
        private float? _minValue;
        private float? _maxValue;
        private int _precision;

        private bool _visible;
        private bool _readOnly;

        /// <summary>
        /// Cleared in the constructor and set only by the Unit setter.
        /// </summary>
        private bool _hasUnit;
        private Unit _unit;        

        /// <summary>
        /// Bounds and precision are stored as given. Nothing checks that min is below max or that
        /// the default lies between them.
        /// </summary>
        public FloatAttribute(int row, FloatAttributeType type, float bDefault, float? min, float? max, int iPrecision)
        {
            _hasUnit = false;
            _imageName = null;
            TrailingText = "";
            Row = row;
            Type = type;
            IsReadOnly = false;
            IsVisible = true;
            DefaultValue = bDefault;
            Precision = iPrecision;
            _minValue = min;
            _maxValue = max;
        }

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
            get { return (Converter.TypeToString(_type)); }
        }

        public string TrailingText
        {
            get { return _trailingText; }
            set { _trailingText = value; }
        }

        /// <summary>
        /// Any assignment sets HasUnit to true, whatever value is assigned, and nothing here sets
        /// it back to false.
        /// </summary>
        public Unit Unit
        {
            get { return _unit; }
            set { _hasUnit=true; _unit=value; }
        }

        public bool HasUnit
        {
            get { return _hasUnit; }
        }

        public float DefaultValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }

        public string ImageName
        {
            get { return _imageName; }
            set { _imageName = value; }
        }

        /// <summary>
        /// A null bound reads as float.MaxValue, the largest finite float. The setter always stores
        /// a value, so a bound set through it cannot be made open again.
        /// </summary>
        public float MaxValue
        {
            get 
            {
                if (!_maxValue.HasValue)
                {
                    return float.MaxValue;
                }
                return _maxValue.Value; 
            }
            set { _maxValue = value; }
        }

        /// <summary>
        /// A null bound reads as float.MinValue, the most negative finite float (about -3.4e38),
        /// not the smallest positive one.
        /// </summary>
        public float MinValue
        {
            get 
            {
                if (!_minValue.HasValue)
                {
                    return float.MinValue;
                }
                return _minValue.Value; 
            }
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
    }
}
