/*
 * Describes a single enumeration attribute at a given row, storing its default as a plain int.
 * Like the other attribute kinds, it carries a type, trailing text, an image name, and visible and
 * read-only flags.
 */
using System;

namespace Obbera.Base.StructureDescription
{
    public class EnumAttribute : INodeAttribute
    {
        private string _trailingText;
        private int _row;
        private EnumAttributeType _type;
        private int _defaultValue;
        private bool _visible;
        private bool _readOnly;
        private string _imageName;

        /// <summary>
        /// The image name is not assigned here and keeps the field default, null. The int default
        /// is stored without any check that it matches a member of the enum.
        /// </summary>
        public EnumAttribute(int row, EnumAttributeType type, int iDefault)
        {
            TrailingText = "";
            Row = row;
            Type = type;
            IsReadOnly = false;
            IsVisible = true;
            DefaultValue = iDefault;
        }

        public int Row
        {
            get { return _row; }
            set { _row = value; }
        }

        public EnumAttributeType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public string TypeAsString
        {
            // Delegates to Converter.TypeToString with the enum attribute type.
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

        public string ImageName
        {
            get { return (_imageName); }
            set { _imageName = value; }
        }
    }
}
