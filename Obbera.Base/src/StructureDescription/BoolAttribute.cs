/*
 * Describes one boolean field in a node's attribute layout: its row, type, default value, trailing
 * text, and visible and read-only flags. All of these can be changed after construction.
 */
using System;

namespace Obbera.Base.StructureDescription
{
    public class BoolAttribute
    {
        string _trailingText;
        int _row;
        BoolAttributeType _type;
        bool _defaultValue;
        bool _visible;
        bool _readOnly;

        public BoolAttribute(int row, BoolAttributeType type, bool bDefault)
        {
            // Apart from the given row, type and default, a new attribute starts visible and
            // editable with empty trailing text.
            TrailingText = "";
            Row = row;
            Type = type;
            IsReadOnly = false;
            IsVisible = true;
            DefaultValue = bDefault;
        }

        #region PROPERTIES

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

        public string TypeAsString
        {
            // Example: type MaintenanceStatusFlag gives
            // "Enum.Archive.BoolAttribute.MaintenanceStatusFlag", which
            // Converter.StringToBoolAttributeType parses back to the same member.
            get { return Converter.TypeToString(_type); }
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
