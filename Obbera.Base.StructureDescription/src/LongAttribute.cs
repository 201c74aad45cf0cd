/*
 * Describes a single long attribute at a given row, with a default and optional lower and upper
 * bounds. Both constructors first call initialize to apply the shared defaults. An unset bound
 * stays null and reads back as long.MinValue or long.MaxValue.
 */
using System;

namespace Obbera.Base.StructureDescription
{
    public class LongAttribute : INodeAttribute
    {
        private string _trailingText;
        private string _imageName;
        private int _row;
        private LongAttributeType _type;        
        private long _defaultValue;
        private long? _minValue;
        private long? _maxValue;

        private bool _visible;
        private bool _readOnly;

        /// <summary>
        /// Leaves both bounds null, so MinValue and MaxValue report -9223372036854775808 and
        /// 9223372036854775807.
        /// </summary>
        public LongAttribute(int row, LongAttributeType type, long lDefault)
        {
            initialize();
            Row = row;
            Type = type;
            DefaultValue = lDefault;
        }

        /// <summary>
        /// initialize must run before the bounds are assigned because it resets them to null;
        /// running it later would lose min and max. Nothing checks that min is at most max or that
        /// the default lies within them.
        /// </summary>
        public LongAttribute(int row, LongAttributeType type, long bDefault, long? min, long? max)
        {
            initialize();
            Row = row;
            Type = type;
            DefaultValue = bDefault;
            _minValue = min;
            _maxValue = max;
        }

        /// <summary>
        /// Sets the shared defaults: no image, editable, visible, open bounds and empty trailing
        /// text.
        /// </summary>
        private void initialize()
        {
            _imageName = null;
            IsReadOnly = false;
            IsVisible = true;
            _minValue = null;
            _maxValue = null;
            TrailingText = "";
        }
        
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
            get { return (Converter.TypeToString(_type)); }
        }

        public string TrailingText
        {
            get { return _trailingText; }
            set { _trailingText = value; }
        }

        public long DefaultValue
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
        /// The setter always stores a value, so a bound set through it cannot return to the open
        /// long.MaxValue state here.
        /// </summary>
        public long MaxValue
        {
            get
            {
                if (!_maxValue.HasValue)
                {
                    return long.MaxValue;
                }
                return _maxValue.Value;
            }
            set { _maxValue = value; }
        }

        public long MinValue
        {
            get
            {
                if (!_minValue.HasValue)
                {
                    return long.MinValue;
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
