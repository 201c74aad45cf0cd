/*
 * Holds the layout, text, font, colour, validation and table settings of one report field, and
 * raises ValueChanged when a change-checking setter stores a value different from the current one.
 * Those setters compare the old and new value first, so assigning an equal value is silent. The
 * four ShowTable flags and HasNewTableProps never raise the event. Index packs page, row and
 * column into one ordered number, which TReportFields uses to step through fields in reading
 * order. Clone rebuilds a field through the same setters, which raise nothing because the new
 * object has no subscribers yet.
 */
using System;
using System.Drawing;

namespace Obbera.Report
{
    /// <summary>
    /// Clone copies each property by name, so a property added to this class must also be added
    /// there, or copies will silently lose it.
    /// </summary>
    public class TReportField : ICloneable
    {
        /// <summary>
        /// Position and size of the field; X and Y also feed Index, so moving the field changes
        /// where it falls in traversal order.
        /// </summary>
        private Rectangle m_rect;
        private string m_strText;
        private string m_strLocalizedText;
        private string m_strHint;
        private string m_strFieldID;
        private string m_strOtherCheckbox;
        private TReportFieldType m_type;
        private TReportEntryType m_entryType;
        /// <summary>
        /// Held by reference only; Clone hands the same Bitmap object to the copy, so both fields
        /// share one image.
        /// </summary>
        private Bitmap m_bitmap;
        private string m_strCheckBoxGroup;
        /// <summary>
        /// Page number, 1 from the constructor; it weighs most in Index, so while X and Y stay
        /// below 4096 a field on a later page sorts after every field on an earlier page.
        /// </summary>
        private int m_iPage;
        private bool m_bRoundedRectangle;

        private int m_iBorderLeft;
        private int m_iBorderRight;
        private int m_iBorderBottom;
        private int m_iBorderTop;

        private TReportFieldFont m_iFontType;
        private TextDrawAlign m_iAlignment;
        private string m_strFontName;
        private int m_iFontSize;
        private bool m_bItalics;
        private bool m_bBold;
        private bool m_bUnderline;
        private bool m_bStrikeout;
        /// <summary>
        /// Selection range within the text, stored as given with no check against the length of
        /// Text.
        /// </summary>
        private int m_iSelectionStart;
        private int m_iSelectionLength;

        private Color m_color;
        private Color m_colorBack;

        private bool m_bRequired;
        private string m_strRequiredCondition;

        /// <summary>
        /// Both bounds start as float.NaN; because NaN is unequal to itself, the MinValue and
        /// MaxValue setters treat NaN over NaN as a change and raise ValueChanged each time.
        /// </summary>
        private float m_fMinValue;
        private float m_fMaxValue;

        /// <summary>
        /// Kept as a raw Int32 and only cast to the TableArea enum in the property, so any integer
        /// can sit here; 0 is the constructor default.
        /// </summary>
        private Int32 m_iTableArea;
        private Int32 m_iTableRange;
        private Int32 m_iTableType;
        
        private bool m_bLastPageOfTable;
        /// <summary>
        /// True by default, while every other bool field starts false.
        /// </summary>
        private bool m_bCopy;

        /// <summary>
        /// Not set by the constructor, so both start null rather than String.Empty like the other
        /// string fields.
        /// </summary>
        private string _DescType;
        private string _DescParameter;

        /// <summary>
        /// Plain storage: the four ShowTable properties raise no ValueChanged.
        /// </summary>
        private bool _showTableMinValues;
        private bool _showTableMaxValues;
        private bool _showTableAverageValues;
        private bool _showTableMeasureValues;

        /// <summary>
        /// Gives every field a default, so a fresh instance is a static, alphanumeric,
        /// left-aligned, black-on-white field on page 1 with no borders and font size 10.
        /// </summary>
        public TReportField( int iX, int iY, int iWidth, int iHeight )
        {
            // Starts from Rectangle.Empty and fills the four parts one by one, giving the same
            // result as a Rectangle built from all four arguments; negative sizes are not
            // rejected.
            m_rect = Rectangle.Empty;
            m_rect.X = iX;
            m_rect.Y = iY;
            m_rect.Width = iWidth;
            m_rect.Height = iHeight;
            m_strText = String.Empty;
            m_strLocalizedText = String.Empty;
            m_strHint = String.Empty;
            m_strOtherCheckbox = String.Empty;
            m_strFieldID = String.Empty;
            m_type = TReportFieldType.staticField;
            m_entryType = TReportEntryType.alphanumeric;
            m_bitmap = null;
            m_strCheckBoxGroup = String.Empty;
            m_iPage = 1;
            m_bRoundedRectangle = false;

            m_iBorderLeft = 0;
            m_iBorderRight = 0;
            m_iBorderTop = 0;
            m_iBorderBottom = 0;

            m_iFontType = TReportFieldFont.standard;
            m_iAlignment = TextDrawAlign.Left;
            // The default font name is whatever PDFWriter.GetEasternFontName returns for "Arial",
            // not necessarily the literal itself.
            m_strFontName = PDFWriter.GetEasternFontName("Arial");
            m_iFontSize = 10;
            m_bItalics = false;
            m_bBold = false;
            m_bUnderline = false;
            m_bStrikeout = false;
            m_iSelectionStart = 0;
            m_iSelectionLength = 0;

            m_color = Color.Black;
            m_colorBack = Color.White;

            m_bRequired = false;
            m_strRequiredCondition = string.Empty;

            m_fMinValue = float.NaN;
            m_fMaxValue = float.NaN;

            // Tabelle
            m_iTableArea = 0;
            m_iTableRange = 0;
            m_iTableType = 0;

            m_bLastPageOfTable = false;
            m_bCopy = true;
        }

        /// <summary>
        /// Packs page, Y and X into one number that grows in reading order: page in steps of
        /// 16777216 (1 &lt;&lt; 24), Y in steps of 4096 (1 &lt;&lt; 12), X as the remainder.
        /// Example: page 2, Y 100, X 50 gives 33554432 + 409600 + 50 = 33964082. The order holds
        /// only while X and Y are below 4096; an X of 4096 weighs the same as one more unit of Y.
        /// </summary>
        public Int32 Index
        {
            get
            {
                long lIndex = ( ( ( 1 << 24 ) * m_iPage ) + ( ( 1 << 12 ) * m_rect.Y ) + m_rect.X );
                return (Int32)lIndex;
            }
        }

        public Rectangle Rectangle
        {
            get
            {
                return m_rect;
            }
            set
            {
                // Compares the four parts one by one; a new rectangle with the same position and
                // size raises nothing.
                if( m_rect.X != value.X || m_rect.Y != value.Y || m_rect.Width != value.Width || m_rect.Height != value.Height )
                {
                    m_rect = value;
                    OnValueChanged();
                }
            }
        }
        public string Text
        {
            get
            {
                return m_strText;
            }
            set
            {
                // Strings compare by value here, so assigning an equal string from another source
                // raises no ValueChanged, while null against String.Empty counts as a change.
                if( m_strText != value )
                {
                    m_strText = value;
                    OnValueChanged();
                }
            }
        }

        public string LocalizedText
        {
            get
            {
                return m_strLocalizedText;
            }
            set
            {
                if( m_strLocalizedText != value )
                {
                    m_strLocalizedText = value;
                    OnValueChanged();
                }
            }
        }

        public string Hint
        {
            get
            {
                return m_strHint;
            }
            set
            {
                if( m_strHint != value )
                {
                    m_strHint = value;
                    OnValueChanged();
                }
            }
        }

        public string SetOtherCheckbox
        {
            get
            {
                return m_strOtherCheckbox;
            }
            set
            {
                if( m_strOtherCheckbox != value )
                {
                    m_strOtherCheckbox = value;
                    OnValueChanged();
                }
            }
        }

        public TReportFieldType Type
        {
            get
            {
                return m_type;
            }
            set
            {
                if( m_type != value )
                {
                    m_type = value;
                    OnValueChanged();
                }
            }
        }
        public TReportEntryType EntryType
        {
            get
            {
                return m_entryType;
            }
            set
            {
                if( m_entryType != value )
                {
                    m_entryType = value;
                    OnValueChanged();
                }
            }
        }

        public string FieldID
        {
            get
            {
                return m_strFieldID;
            }
            set
            {
                if( m_strFieldID != value )
                {
                    m_strFieldID = value;
                    OnValueChanged();
                }
            }
        }

        /// <summary>
        /// Changing Page moves the field within Index order and so within GetNextReportField
        /// traversal.
        /// </summary>
        public int Page
        {
            get
            {
                return m_iPage;
            }
            set
            {
                if( m_iPage != value )
                {
                    m_iPage = value;
                    OnValueChanged();
                }
            }
        }

        public Bitmap Bitmap
        {
            get
            {
                return m_bitmap;
            }
            set
            {
                // Compares references, not pixels: a different Bitmap object with identical
                // content still raises ValueChanged, and the previous bitmap is only dropped here,
                // not disposed.
                if( !ReferenceEquals( m_bitmap, value ) )
                {
                    m_bitmap = value;
                    OnValueChanged();
                }
            }
        }

        public string CheckBoxGroup
        {
            get
            {
                return m_strCheckBoxGroup;
            }
            set
            {
                if( m_strCheckBoxGroup != value )
                {
                    m_strCheckBoxGroup = value;
                    OnValueChanged();
                }
            }
        }
        
        /// <summary>
        /// The four border widths are independent ints with no range check; each raises
        /// ValueChanged on its own, so setting all four can fire four events.
        /// </summary>
        public int BorderLeft
        {
            get
            {
                return m_iBorderLeft;
            }
            set
            {
                if( m_iBorderLeft != value)
                {
                    m_iBorderLeft = value;
                    OnValueChanged();
                }
            }
        }
        public int BorderRight
        {
            get
            {
                return m_iBorderRight;
            }
            set
            {
                if( m_iBorderRight != value )
                {
                    m_iBorderRight = value;
                    OnValueChanged();
                }
            }
        }
        public int BorderTop
        {
            get
            {
                return m_iBorderTop;
            }
            set
            {
                if( m_iBorderTop != value )
                {
                    m_iBorderTop = value;
                    OnValueChanged();
                }
            }
        }
        public int BorderBottom
        {
            get
            {
                return m_iBorderBottom;
            }
            set
            {
                if( m_iBorderBottom != value )
                {
                    m_iBorderBottom = value;
                    OnValueChanged();
                }
            }
        }

        public bool RoundedRectangle
        {
            get
            {
                return m_bRoundedRectangle;
            }
            set
            {
                if( m_bRoundedRectangle != value )
                {
                    m_bRoundedRectangle = value;
                    OnValueChanged();
                }
            }
        }

        /// <summary>
        /// Plain flag with change notification; Clone carries it over to the copy like every other
        /// property.
        /// </summary>
        public bool Copy
        {
            get
            {
                return m_bCopy;
            }
            set
            {
                if( m_bCopy != value )
                {
                    m_bCopy = value;
                    OnValueChanged();
                }
            }
        }

        public TReportFieldFont FontType
        {
            get
            {
                return m_iFontType;
            }
            set
            {
                if( m_iFontType != value )
                {
                    m_iFontType = value;
                    OnValueChanged();
                }
            }
        }
        public TextDrawAlign Alignment
        {
            get
            {
                return m_iAlignment;
            }
            set
            {
                if( m_iAlignment != value )
                {
                    m_iAlignment = value;
                    OnValueChanged();
                }
            }
        }
        /// <summary>
        /// Overrides the constructor default; null is accepted and, being unequal to any non-null
        /// string, raises ValueChanged.
        /// </summary>
        public string FontName
        {
            get
            {
                return m_strFontName;
            }
            set
            {
                if( m_strFontName != value )
                {
                    m_strFontName = value;
                    OnValueChanged();
                }
            }
        }
        
        public int FontSize
        {
            get
            {
                return m_iFontSize;
            }
            set
            {
                if( m_iFontSize != value )
                {
                    m_iFontSize = value;
                    OnValueChanged();
                }
            }
        }

        public bool Bold
        {
            get
            {
                return m_bBold;
            }
            set
            {
                if( m_bBold != value )
                {
                    m_bBold = value;
                    OnValueChanged();
                }
            }
        }

        public bool Italics
        {
            get
            {
                return m_bItalics;
            }
            set
            {
                if( m_bItalics != value )
                {
                    m_bItalics = value;
                    OnValueChanged();
                }
            }
        }

        public bool Underline
        {
            get
            {
                return m_bUnderline;
            }
            set
            {
                if( m_bUnderline != value )
                {
                    m_bUnderline = value;
                    OnValueChanged();
                }
            }
        }

        public bool Strikeout
        {
            get
            {
                return m_bStrikeout;
            }
            set
            {
                if( m_bStrikeout != value )
                {
                    m_bStrikeout = value;
                    OnValueChanged();
                }
            }
        }

        public int SelectionStart
        {
            get
            {
                return m_iSelectionStart;
            }
            set
            {
                if( m_iSelectionStart != value )
                {
                    m_iSelectionStart = value;
                    OnValueChanged();
                }
            }
        }

        public int SelectionLength
        {
            get
            {
                return m_iSelectionLength;
            }
            set
            {
                if( m_iSelectionLength != value )
                {
                    m_iSelectionLength = value;
                    OnValueChanged();
                }
            }
        }

        /// <summary>
        /// Uses System.Drawing.Color equality, which also compares the colour's name and
        /// known-colour state, so Color.Black and a black built with Color.FromArgb count as
        /// different and raise ValueChanged.
        /// </summary>
        public Color Color
        {
            get
            {
                return m_color;
            }
            set
            {
                if( m_color != value )
                {
                    m_color = value;
                    OnValueChanged();
                }
            }
        }

        public Color BackColor
        {
            get
            {
                return m_colorBack;
            }
            set
            {
                if( m_colorBack != value )
                {
                    m_colorBack = value;
                    OnValueChanged();
                }
            }
        }

        public bool Required
        {
            get
            {
                return m_bRequired;
            }
            set
            {
                if( m_bRequired != value )
                {
                    m_bRequired = value;
                    OnValueChanged();
                }
            }
        }

        /// <summary>
        /// Stored as plain text; nothing in this class parses or evaluates it.
        /// </summary>
        public string ConditionRequired
        {
            get
            {
                return m_strRequiredCondition;
            }
            set
            {
                if( m_strRequiredCondition != value )
                {
                    m_strRequiredCondition = value;
                    OnValueChanged();
                }
            }
        }

        public float MinValue
        {
            get
            {
                return m_fMinValue;
            }
            set
            {
                // MinValue is not checked against MaxValue; the two bounds are set and compared
                // independently.
                if( m_fMinValue != value )
                {
                    m_fMinValue = value;
                    OnValueChanged();
                }
            }
        }

        public float MaxValue
        {
            get
            {
                return m_fMaxValue;
            }
            set
            {
                if( m_fMaxValue != value )
                {
                    m_fMaxValue = value;
                    OnValueChanged();
                }
            }
        }

        /// <summary>
        /// The getter casts the stored int back to the enum, so a number with no defined enum
        /// member comes back unchanged as that number.
        /// </summary>
        public TableArea TableArea
        {
            get
            {
                return (TableArea)m_iTableArea;
            }
            set
            {
                // Compared as Int32, so the enum is converted before the equality check and before
                // storage.
                if( m_iTableArea != (Int32)value )
                {
                    m_iTableArea = (Int32)value;
                    OnValueChanged();
                }
            }
        }

        /// <summary>
        /// TableRange and TableType are raw Int32 values with no enum or range check; both start at
        /// 0.
        /// </summary>
        public Int32 TableRange
        {
            get
            {
                return m_iTableRange;
            }
            set
            {
                if( m_iTableRange != value )
                {
                    m_iTableRange = value;
                    OnValueChanged();
                }
            }
        }

        public Int32 TableType
        {
            get
            {
                return m_iTableType;
            }
            set
            {
                if( m_iTableType != value )
                {
                    m_iTableType = value;
                    OnValueChanged();
                }
            }
        }
        public bool LastPageOfTable
        {
            get
            {
                return m_bLastPageOfTable;
            }
            set
            {
                if( m_bLastPageOfTable != value )
                {
                    m_bLastPageOfTable = value;
                    OnValueChanged();
                }
            }
        }

        public string DescType
        {
            get
            {
                return _DescType;
            }
            set
            {
                // Starts null, so the first assignment of String.Empty counts as a change and
                // raises ValueChanged.
                if (_DescType != value )
                {
                    _DescType = value;
                    OnValueChanged();
                }
            }
        }
        public string DescParameter
        {
            get
            {
                return _DescParameter;
            }
            set
            {
                if (_DescParameter != value)
                {
                    _DescParameter = value;
                    OnValueChanged();
                }
            }
        }
        
        /// <summary>
        /// Auto-property outside the change-event scheme: set directly or as a side effect of
        /// ShowTableMinValues, and never raises ValueChanged.
        /// </summary>
        public bool HasNewTableProps { get; set; }

        public bool ShowTableMinValues
        {
            get { return _showTableMinValues; }
            set
            {
                _showTableMinValues = value;
                // Only true sets HasNewTableProps; assigning false leaves it as it was, so once
                // set it stays set until HasNewTableProps itself is assigned false.
                if (value)
                    HasNewTableProps = true;
            }
        }

        /// <summary>
        /// Unlike ShowTableMinValues, this and the next two flags never touch HasNewTableProps.
        /// </summary>
        public bool ShowTableMaxValues
        {
            get { return _showTableMaxValues; }
            set { _showTableMaxValues = value; }
        }

        public bool ShowTableAverageValues
        {
            get { return _showTableAverageValues; }
            set { _showTableAverageValues = value; }
        }

        public bool ShowTableMeasureValues
        {
            get { return _showTableMeasureValues; }
            set { _showTableMeasureValues = value; }
        }

        /// <summary>
        /// Raised by the change-checking setters; TReportFields.Add subscribes to it to pass
        /// changes up to the list.
        /// </summary>
        public event EventHandler ValueChanged;
        private void OnValueChanged()
        {
            // The null check skips raising when nobody has subscribed; the sender is always this
            // field.
            if (ValueChanged != null)
            {
                ValueChanged(this, EventArgs.Empty);
            }
        }

        #region ICloneable Members
        /// <summary>
        /// Builds the copy through the constructor and then the public setters. The copy starts
        /// without ValueChanged subscribers, so none of these assignments raises an event, and a
        /// caller that needs notifications must subscribe to the copy. Strings and the Bitmap are
        /// shared by reference.
        /// </summary>
        public object Clone()
        {
            // HasNewTableProps must stay after ShowTableMinValues: a true ShowTableMinValues sets
            // the flag on the copy, and the later assignment restores the source's own value,
            // which may be false.
            return new TReportField( m_rect.X, m_rect.Y, m_rect.Width, m_rect.Height )
            {
                Text = Text,
                LocalizedText = LocalizedText,
                Hint = Hint,
                SetOtherCheckbox = SetOtherCheckbox,
                Type = Type,
                EntryType = EntryType,
                FieldID = FieldID,
                Page = Page,
                Bitmap = Bitmap,
                CheckBoxGroup = CheckBoxGroup,
                BorderLeft = BorderLeft,
                BorderRight = BorderRight,
                BorderTop = BorderTop,
                BorderBottom = BorderBottom,
                RoundedRectangle = RoundedRectangle,
                Copy = Copy,
                FontType = FontType,
                Alignment = Alignment,
                FontName = FontName,
                FontSize = FontSize,
                Bold = Bold,
                Italics = Italics,
                Underline = Underline,
                Strikeout = Strikeout,
                SelectionStart = SelectionStart,
                SelectionLength = SelectionLength,
                Color = Color,
                BackColor = BackColor,
                Required = Required,
                ConditionRequired = ConditionRequired,
                MinValue = MinValue,
                MaxValue = MaxValue,
                TableArea = TableArea,
                TableRange = TableRange,
                TableType = TableType,
                LastPageOfTable = LastPageOfTable,
                DescType = DescType,
                DescParameter = DescParameter,
                ShowTableMinValues = ShowTableMinValues,
                ShowTableMaxValues = ShowTableMaxValues,
                ShowTableAverageValues = ShowTableAverageValues,
                ShowTableMeasureValues = ShowTableMeasureValues,
                HasNewTableProps = HasNewTableProps,
            };
        }
        #endregion
    }
}
