/*
 * Extension methods for NodeType and six attribute enums, so a value can call TypeToString
 * directly. EnumAttributeType and AttributeGroupType have none here and must call Converter.
 */
namespace Obbera.Base.StructureDescription
{
    /// <summary>
    /// <c>value.TypeToString()</c> as callers write it: forwards to <see cref="Converter"/>.
    /// </summary>
    public static class ConverterExtensions
    {
        /// <summary>
        /// The NodeType form returns the installed converter's text unchanged. The attribute forms
        /// get the prefix, category word and name built in Converter.
        /// </summary>
        public static string TypeToString(this NodeType typeValue) { return Converter.TypeToString(typeValue); }
        public static string TypeToString(this BoolAttributeType typeValue) { return Converter.TypeToString(typeValue); }
        public static string TypeToString(this DateTimeAttributeType typeValue) { return Converter.TypeToString(typeValue); }
        public static string TypeToString(this FloatAttributeType typeValue) { return Converter.TypeToString(typeValue); }
        public static string TypeToString(this IntegerAttributeType typeValue) { return Converter.TypeToString(typeValue); }
        public static string TypeToString(this LongAttributeType typeValue) { return Converter.TypeToString(typeValue); }
        public static string TypeToString(this StringAttributeType typeValue) { return Converter.TypeToString(typeValue); }
    }
}
