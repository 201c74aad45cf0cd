/*
 * Holds one group of node attributes in six typed lists (string, date-time, bool, float, integer,
 * long), together with a group type, an index and a choice-group flag. The constructor starts
 * every list empty. Each Add* method builds one attribute, appends it to its list and returns it.
 * AllAttributes merges the lists into one sequence. The lists have public setters, so callers can
 * also replace them wholesale.
 */
using System;
using System.Collections.Generic;

namespace Obbera.Base.StructureDescription
{
    public class AttributeGroup
    {
        private AttributeGroupType _type;
        private int _index;
        private List<StringAttribute> _stringAttributes;
        private List<DateTimeAttribute> _dateTimeAttributes;
        private List<BoolAttribute> _boolAttributes;
        private List<FloatAttribute> _floatAttributes;
        private List<IntegerAttribute> _integerAttributes;
        private List<LongAttribute> _longAttributes;
       
        /// <summary>
        /// Readonly and exposed without a setter, so the choice-group flag cannot change after the
        /// constructor has run.
        /// </summary>
        private readonly bool _isChoiceGroupDescription; //The attributegroup is a choice grouop

        /// <summary>
        /// Every list starts empty, so the Add* methods and AllAttributes work on a fresh group
        /// without null checks.
        /// </summary>
        public AttributeGroup(AttributeGroupType type, int index, bool isChoiceGroupDescription)
        {
            Type = type;
            Index = index;
            _stringAttributes = new List<StringAttribute>();
            _dateTimeAttributes = new List<DateTimeAttribute>();
            _boolAttributes = new List<BoolAttribute>();
            _floatAttributes = new List<FloatAttribute>();
            _integerAttributes = new List<IntegerAttribute>();
            _longAttributes = new List<LongAttribute>();
            _isChoiceGroupDescription = isChoiceGroupDescription;
        }

        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }

        public AttributeGroupType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public string TypeAsString
        {
            get { return (Converter.TypeToString(_type)); }
        }

        /// <summary>
        /// The setter replaces the list reference itself, and later Add calls and AllAttributes use
        /// whatever list was set. A null list makes AddStringAttribute throw, and AllAttributes
        /// fails in AddRange.
        /// </summary>
        public List<StringAttribute> StringAttributes
        {
            get { return _stringAttributes; }
            set { _stringAttributes = value; }
        }

        public List<DateTimeAttribute> DateTimeAttributes
        {
            get { return _dateTimeAttributes; }
            set { _dateTimeAttributes = value; }
        }

        public List<BoolAttribute> BoolAttributes
        {
            get { return _boolAttributes; }
            set { _boolAttributes = value; }
        }

        public List<FloatAttribute> FloatAttributes
        {
            get { return _floatAttributes; }
            set { _floatAttributes = value; }
        }

        public List<IntegerAttribute> IntegerAttributes
        {
            get { return _integerAttributes; }
            set { _integerAttributes = value; }
        }

        public List<LongAttribute> LongAttributes
        {
            get { return _longAttributes; }
            set { _longAttributes = value; }
        }

        public bool IsChoiceGroupDescription
        {
            get { return _isChoiceGroupDescription; }            
        }

        /// <summary>
        /// Builds a new list on every read, in the fixed order date-time, bool, string, float,
        /// long, integer, which is not the field order. For example, a group with one string and
        /// one bool attribute yields the bool one first. The entries are the same objects held in
        /// the typed lists, but adding to or removing from the returned list leaves the group
        /// unchanged.
        /// </summary>
        public IEnumerable<INodeAttribute> AllAttributes
        {
            get
            {
                List<INodeAttribute> allAttributes = new List<INodeAttribute>();
                allAttributes.AddRange(DateTimeAttributes);
                allAttributes.AddRange(BoolAttributes);
                allAttributes.AddRange(StringAttributes);
                allAttributes.AddRange(FloatAttributes);
                allAttributes.AddRange(LongAttributes);
                allAttributes.AddRange(IntegerAttributes);
                return allAttributes;
            }
        }

        /// <summary>
        /// Appends without checking row or type, so two calls with the same row give two entries.
        /// The returned instance lets the caller set further properties such as ImageName or
        /// IsVisible.
        /// </summary>
        public StringAttribute AddStringAttribute(int row, StringAttributeType type, int iMaxLength, 
            string strDefault, bool isUnique=false)
        {
            StringAttribute STRA = new StringAttribute(row, type, iMaxLength, strDefault, isUnique);
            StringAttributes.Add(STRA);
            return (STRA);
        }

        public DateTimeAttribute AddDateTimeAttribute(int row, DateTimeAttributeType type, DateTime dtDefault)
        {
            DateTimeAttribute DTMA = new DateTimeAttribute(row, type, dtDefault);
            DateTimeAttributes.Add(DTMA);
            return (DTMA);
        }

        public BoolAttribute AddBoolAttribute(int row, BoolAttributeType type, bool bDefault)
        {
            BoolAttribute BOLA = new BoolAttribute(row, type, bDefault);
            BoolAttributes.Add(BOLA);
            return (BOLA);
        }

        /// <summary>
        /// A null fMin or fMax leaves that bound open, and the FloatAttribute then reports
        /// float.MinValue or float.MaxValue for it.
        /// </summary>
        public FloatAttribute AddFloatAttribute(int row, FloatAttributeType type, float fDefault, float? fMin, float? fMax, int iPrecision)
        {
            FloatAttribute FLTA = new FloatAttribute(row, type, fDefault, fMin, fMax, iPrecision);
            FloatAttributes.Add(FLTA);
            return (FLTA);
        }

        /// <summary>
        /// Null bounds read back as int.MinValue and int.MaxValue.
        /// </summary>
        public IntegerAttribute AddIntegerAttribute(int row, IntegerAttributeType type, int iDefault, int? iMin, int? iMax)
        {
            IntegerAttribute INTA = new IntegerAttribute(row, type, iDefault, iMin, iMax);
            IntegerAttributes.Add(INTA);
            return (INTA);
        }


        /// <summary>
        /// Null bounds read back as long.MinValue and long.MaxValue.
        /// </summary>
        public LongAttribute AddLongAttribute(int row, LongAttributeType type, long lDefault, long? lMin, long? lMax)
        {
            LongAttribute LNGA = new LongAttribute(row, type, lDefault, lMin, lMax);
            LongAttributes.Add(LNGA);
            return (LNGA);
        }
    }
}
