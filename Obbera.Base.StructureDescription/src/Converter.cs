/*
 * Converts attribute type enums to text and back, and forwards all node type conversions to one
 * shared IDescriptionConverter. SetConverter stores that converter in a static field. Every
 * TypeTo* method and StringToNodeType read that field, so it has to be set before any of them is
 * called; the StringTo*AttributeType parsers never use it. Each attribute TypeToString writes the
 * converter's StringPrefix, a category word, a dot and the enum name. The matching parser reads
 * back only the text after the last dot.
 */
using System;
using System.Linq;

using Common.Logging;


namespace Obbera.Base.StructureDescription
{
    public class Converter
    {
        /// <summary>
        /// Shared by every caller in the process. A later SetConverter call swaps the converter for
        /// all conversions that follow.
        /// </summary>
        private static IDescriptionConverter _converter = null;
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();
        public static IDescriptionConverter DescriptionConverter
        {
            get { return _converter; }
        }

        /// <summary>
        /// No check is made here; the value is stored as given, null included.
        /// </summary>
        public static void SetConverter(IDescriptionConverter converter)
        {
            _converter = converter;
        }

        // BOOL
        public static string TypeToString(BoolAttributeType typeValue)
        {
            if (DescriptionConverter == null) Log.Info("Conver: DescriptionConverter is null");
            // Example: a prefix p and the value Unknown give p + "BoolAttribute.Unknown".
            return (DescriptionConverter.StringPrefix + "BoolAttribute." + typeValue.ToString());
        }

        /// <summary>
        /// Returns Unknown for text without a dot and for a last part that names no member.
        /// strValue must not be null, because Contains is called on it unchecked.
        /// </summary>
        public static BoolAttributeType StringToBoolAttributeType(string strValue)
        {
            BoolAttributeType res = BoolAttributeType.Unknown;
            try
            {
                if (strValue.Contains("."))
                {
                    string[] parts = strValue.Split('.');
                    // Only the segment after the last dot is parsed, so the prefix and category
                    // word are not checked: "x.StringAttribute.Unknown" also yields
                    // BoolAttributeType.Unknown. Enum.Parse is case-sensitive here and also
                    // accepts a number, so "x.3" yields the value 3 cast to the enum.
                    res = (BoolAttributeType)(Enum.Parse(typeof(BoolAttributeType), parts[parts.Length - 1]));
                }
            }
            catch (ArgumentException)
            {
                // Enum.Parse throws ArgumentException for an empty last part such as "a." and for
                // a name that is not a member; both map to Unknown.
                res = BoolAttributeType.Unknown;
            }
            return res;
        }

        // DATETIME
        public static string TypeToString(DateTimeAttributeType typeValue)
        {
            if (DescriptionConverter == null) Log.Info("Conver: DescriptionConverter is null");
            // Same scheme as the bool overload, with the category word "DateTimeAttribute".
            return (DescriptionConverter.StringPrefix + "DateTimeAttribute." + typeValue.ToString());
        }

        /// <summary>
        /// Same last-dot parsing as StringToBoolAttributeType; no dot or an unknown name gives
        /// Unknown.
        /// </summary>
        public static DateTimeAttributeType StringToDateTimeAttributeType(string strValue)
        {
            DateTimeAttributeType res = DateTimeAttributeType.Unknown;
            try
            {
                if (strValue.Contains("."))
                {
                    string[] parts = strValue.Split('.');
                    res = (DateTimeAttributeType)(Enum.Parse(typeof(DateTimeAttributeType), parts[parts.Length - 1]));
                }
            }
            catch (ArgumentException)
            {
                res = DateTimeAttributeType.Unknown;
            }
            return res;
        }

        // Enum
        public static string TypeToString(EnumAttributeType typeValue)
        {
            if (DescriptionConverter == null) Log.Info("Conver: DescriptionConverter is null");
            // The category word is "EnumAttribute", so the value Unknown gives p +
            // "EnumAttribute.Unknown".
            return (DescriptionConverter.StringPrefix + "EnumAttribute." + typeValue.ToString());
        }

        /// <summary>
        /// Parses like the other attribute types; the category word written by TypeToString is
        /// ignored on the way back.
        /// </summary>
        public static EnumAttributeType StringToEnumAttributeType(string strValue)
        {
            EnumAttributeType res = EnumAttributeType.Unknown;
            try
            {
                if (strValue.Contains("."))
                {
                    string[] parts = strValue.Split('.');
                    res = (EnumAttributeType)(Enum.Parse(typeof(EnumAttributeType), parts[parts.Length - 1]));
                }
            }
            catch (ArgumentException)
            {
                res = EnumAttributeType.Unknown;
            }
            return res;
        }


        // Float
        public static string TypeToString(FloatAttributeType typeValue)
        {
            if (DescriptionConverter == null) Log.Info("Conver: DescriptionConverter is null");
            return (DescriptionConverter.StringPrefix + "FloatAttribute." + typeValue.ToString());
        }

        /// <summary>
        /// Reads what TypeToString(FloatAttributeType) wrote by taking the part after the last dot;
        /// a failed parse gives Unknown.
        /// </summary>
        public static FloatAttributeType StringToFloatAttributeType(string strValue)
        {
            FloatAttributeType res = FloatAttributeType.Unknown;
            try
            {
                if (strValue.Contains("."))
                {
                    string[] parts = strValue.Split('.');
                    res = (FloatAttributeType)(Enum.Parse(typeof(FloatAttributeType), parts[parts.Length - 1]));
                }
            }
            catch (ArgumentException)
            {
                res = FloatAttributeType.Unknown;
            }
            return res;
        }


        // Int
        public static string TypeToString(IntegerAttributeType typeValue)
        {
            if (DescriptionConverter == null) Log.Info("Conver: DescriptionConverter is null");
            return (DescriptionConverter.StringPrefix + "IntegerAttribute." + typeValue.ToString());
        }

        /// <summary>
        /// The category word is "IntegerAttribute", but parsing looks only at the last segment, so
        /// an integer name under another prefix parses too.
        /// </summary>
        public static IntegerAttributeType StringToIntegerAttributeType(string strValue)
        {
            IntegerAttributeType res = IntegerAttributeType.Unknown;
            try
            {
                if (strValue.Contains("."))
                {
                    string[] parts = strValue.Split('.');
                    res = (IntegerAttributeType)(Enum.Parse(typeof(IntegerAttributeType), parts[parts.Length - 1]));
                }
            }
            catch (ArgumentException)
            {
                res = IntegerAttributeType.Unknown;
            }
            return res;
        }

        // Long
        public static string TypeToString(LongAttributeType typeValue)
        {
            if (DescriptionConverter == null) Log.Info("Conver: DescriptionConverter is null");
            return (DescriptionConverter.StringPrefix + "LongAttribute." + typeValue.ToString());
        }

        /// <summary>
        /// Same last-dot rule and Unknown fallback as the other attribute parsers.
        /// </summary>
        public static LongAttributeType StringToLongAttributeType(string strValue)
        {
            LongAttributeType res = LongAttributeType.Unknown;
            try
            {
                if (strValue.Contains("."))
                {
                    string[] parts = strValue.Split('.');
                    res = (LongAttributeType)(Enum.Parse(typeof(LongAttributeType), parts[parts.Length - 1]));
                }
            }
            catch (ArgumentException)
            {
                res = LongAttributeType.Unknown;
            }
            return res;
        }


        // string
        public static string TypeToString(StringAttributeType typeValue)
        {
            if (DescriptionConverter == null) Log.Info("Conver: DescriptionConverter is null");
            return (DescriptionConverter.StringPrefix + "StringAttribute." + typeValue.ToString());
        }

        /// <summary>
        /// Text from TypeToString(StringAttributeType) parses back to the same value; text without
        /// a dot gives Unknown.
        /// </summary>
        public static StringAttributeType StringToStringAttributeType(string strValue)
        {
            StringAttributeType res = StringAttributeType.Unknown;
            try
            {
                if (strValue.Contains("."))
                {
                    string[] parts = strValue.Split('.');
                    res = (StringAttributeType)(Enum.Parse(typeof(StringAttributeType), parts[parts.Length - 1]));
                }
            }
            catch (ArgumentException)
            {
                res = StringAttributeType.Unknown;
            }
            return res;
        }


        // Attribute Group
        public static string TypeToString(AttributeGroupType typeValue)
        {
            if (DescriptionConverter == null) Log.Info("Conver: DescriptionConverter is null");
            // The category word here is "AttributeGroup", without the word "Attribute" after it,
            // e.g. p + "AttributeGroup.Unknown".
            return (DescriptionConverter.StringPrefix + "AttributeGroup." + typeValue.ToString());
        }

        /// <summary>
        /// Same parsing rule, so "AttributeGroup.Unknown" and "p.AttributeGroup.Unknown" both give
        /// Unknown.
        /// </summary>
        public static AttributeGroupType StringToAttributeGroupType(string strValue)
        {
            AttributeGroupType res = AttributeGroupType.Unknown;
            try
            {
                if (strValue.Contains("."))
                {
                    string[] parts = strValue.Split('.');
                    res = (AttributeGroupType)(Enum.Parse(typeof(AttributeGroupType), parts[parts.Length - 1]));
                }
            }
            catch (ArgumentException)
            {
                res = AttributeGroupType.Unknown;
            }
            return res;
        }        


        // Node
        public static string TypeToNewNodeImage(NodeType typeValue)
        {
            if (DescriptionConverter == null) Log.Info("Conver: DescriptionConverter is null");
            // Node types have no local format; the installed converter returns the name of the
            // image resource for a new node.
            return (DescriptionConverter.TypeToNewNodeImage(typeValue));
        }

        public static string TypeToChangedNodeImage(NodeType typeValue)
        {
            if (DescriptionConverter == null) Log.Info("Conver: DescriptionConverter is null");
            // The changed, unchanged, new and add images each map to a separate converter method,
            // so a node's state picks which one is called.
            return (DescriptionConverter.TypeToChangedNodeImage(typeValue));
        }

        public static string TypeToUnchangedNodeImage(NodeType typeValue)
        {
            if (DescriptionConverter == null) Log.Info("Conver: DescriptionConverter is null");
            return (DescriptionConverter.TypeToUnchangedNodeImage(typeValue));
        }

        public static string TypeToAddNodeImage(NodeType typeValue)
        {
            if (DescriptionConverter == null) Log.Info("Conver: DescriptionConverter is null");
            return (DescriptionConverter.TypeToAddNodeImage(typeValue));
        }

        public static string TypeToString(NodeType typeValue)
        {
            if (DescriptionConverter == null) Log.Info("Conver: DescriptionConverter is null");
            
            // Unlike the attribute overloads, no StringPrefix or category word is added; the
            // converter's text is returned unchanged.
            return (DescriptionConverter.TypeToString(typeValue));                 
        }

        public static string TypeToDefaultName(NodeType typeValue)            
        {
            if (DescriptionConverter == null) Log.Info("Conver: DescriptionConverter is null");
            // The suggested name for a new node comes wholly from the converter.
            return (DescriptionConverter.TypeToDefaultName(typeValue)); 
        }

        public static NodeType StringToNodeType(string strValue)            
        {
            if (DescriptionConverter == null) Log.Info("Conver: DescriptionConverter is null");
            // Node type parsing is also left to the converter, so a round trip through
            // TypeToString depends on that converter's two methods matching each other.
            return (DescriptionConverter.StringToNodeType(strValue)); 
        }
    }
}
