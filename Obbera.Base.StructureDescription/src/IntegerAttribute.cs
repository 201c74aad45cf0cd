/*
 * Describes a single integer attribute at a given row, with a default and optional lower and upper
 * bounds. Both constructors first call initialize to apply the shared defaults. An unset bound
 * stays null and reads back as int.MinValue or int.MaxValue.
 */
using System;

namespace Obbera.Base.StructureDescription
{
    public class IntegerAttribute : INodeAttribute
    {
        private string _trailingText;        
        private string _imageName;
        private int _row;
        private IntegerAttributeType _type;
        private int _defaultValue;
        private int? _minValue;
        private int? _maxValue;

        private bool _visible;
        private bool _readOnly;

        /// <summary>
        /// Leaves both bounds null, so MinValue and MaxValue report -2147483648 and 2147483647.
        /// </summary>
        public IntegerAttribute(int row, IntegerAttributeType type, int bDefault)
        {
            initialize();
            Row = row;
            Type = type;
            DefaultValue = bDefault;
        }

        /// <summary>
        /// initialize must run before the bounds are assigned because it sets them to null; called
        /// afterwards, it would discard min and max. Nothing checks that min is at most max or that
        /// the default lies within them.
        /// </summary>
        public IntegerAttribute(int row, IntegerAttributeType type, int iDefault, int? min, int? max)
        {
            initialize();
            Row = row;
            Type = type;
            DefaultValue = iDefault;
            _minValue = min;
            _maxValue = max;
        }

        /// <summary>
        /// Sets the shared defaults: no image, empty trailing text, open bounds, visible and
        /// editable.
        /// </summary>
        private void initialize()
        {
            _imageName = null;
            TrailingText = "";
            _minValue = null;
            _maxValue = null;
            IsReadOnly = false;
            IsVisible = true;
        }
       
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
            get { return (Converter.TypeToString(_type)); }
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

        public string ImageName
        {
            get { return _imageName; }
            set { _imageName = value; }
        }

        /// <summary>
        /// The setter always stores a value, so a bound set through it cannot be made open again
        /// here.
        /// </summary>
        public int MaxValue
        {
            get
            {
                if (!_maxValue.HasValue)
                {
                    return int.MaxValue;
                }
                return _maxValue.Value;
            }
            set { _maxValue = value; }
        }

        public int MinValue
        {
            get
            {
                if (!_minValue.HasValue)
                {
                    return int.MinValue;
                }
                return _minValue.Value;
            }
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
    }
}
