/*
 * Describes one date-time field in a node's attribute layout: its row, type, default DateTime,
 * trailing text, and visible and read-only flags.
 */
using System;

namespace Obbera.Base.StructureDescription
{
    public class DateTimeAttribute
    {
        string _trailingText;
        int _row;
        DateTimeAttributeType _type;
        DateTime _defaultValue;
        bool _visible;
        bool _readOnly;

        /// <summary>
        /// Apart from the given row, type and default, every instance starts visible and editable
        /// with empty trailing text.
        /// </summary>
        public DateTimeAttribute(int row, DateTimeAttributeType type, DateTime dtDefault)
        {
            TrailingText = "";
            Row = row;
            Type = type;
            IsReadOnly = false;
            IsVisible = true;
            DefaultValue = dtDefault;
        }

        #region PROPERTIES

        public int Row
        {
            get { return _row; }
            set { _row = value; }
        }

        public DateTimeAttributeType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public string TypeAsString
        {
            // Example: TigoLastCalibrationPerformed gives
            // "Enum.Archive.DateTimeAttribute.TigoLastCalibrationPerformed", which
            // Converter.StringToDateTimeAttributeType maps back to the same member.
            get { return Converter.TypeToString(_type); }
        }

        
        public string TrailingText
        {
            get { return _trailingText; }
            set { _trailingText = value; }
        }

        public DateTime DefaultValue
        {
            // The default is returned as it was set. Neither its range nor its DateTimeKind is
            // checked here.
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
