/*
 * Describes a single yes/no attribute at a given row: its type, default value, trailing text,
 * optional image name, and visible and read-only flags. All of these stay settable after
 * construction.
 */
using System;

namespace Obbera.Base.StructureDescription
{
    public class BoolAttribute : INodeAttribute
    {
        private string _trailingText;        
        private string _imageName;
        private int _row;
        private BoolAttributeType _type;
        private bool _defaultValue;
        private bool _visible;
        private bool _readOnly;

        /// <summary>
        /// A new attribute starts visible and editable, with empty trailing text and a null image
        /// name, so only the row, type and default need to be supplied.
        /// </summary>
        public BoolAttribute(int row, BoolAttributeType type, bool bDefault)
        {
            _imageName = null;
            TrailingText = "";
            Row = row;
            Type = type;
            IsReadOnly = false;
            IsVisible = true;
            DefaultValue = bDefault;
        }



        public int Row
        {
            get { return _row; }
            set { _row = value; }
        }

        public BoolAttributeType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// The text comes from Converter.TypeToString for the bool attribute type.
        /// </summary>
        public string TypeAsString
        {
            get { return (Converter.TypeToString(_type)); }
        }

        public string TrailingText
        {
            get { return _trailingText; }
            set { _trailingText = value; }
        }

        public bool DefaultValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }

        public string ImageName
        {
            get { return _imageName; }
            set { _imageName = value; }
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
