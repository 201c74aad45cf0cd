/*
 * Static string helpers for code-generation templates: they turn an accessor enum value into
 * property accessor text and derive interface, list-interface and bare type names from a dotted
 * implementation type name. The interface name is made by putting "I" right after the last dot.
 * Both list variants append a suffix to that interface name, so they follow MakeInterfaceType's
 * rules for names with and without a namespace.
 */
using System;
using NHibernate.BusinessObjects.Structure;

namespace NHibernate.BusinessObjects.CodeGenerator
{
    /// <summary>
    /// This class provides generic helper methods that can be used in XText templates.
    /// </summary>
    public static class TemplateHelper
    {
        /// <summary>
        /// Gets the accessor for an EAccessor enumeration item. The functionality is not simple to build with 
        /// the XText template syntax. Therefore the functionality is provided here in the form of a public static method.
        /// </summary>
        /// <param name="accessor">The EAccessor value for which the accessor strings is to return.</param>
        public static string GetAccessor(PropertyDescriptor.EAccessor accessor)
	    {
		    switch (accessor)
            {
                case PropertyDescriptor.EAccessor.Read:      return "get;";
                case PropertyDescriptor.EAccessor.Write:     return "set;";
                // Any value other than Read or Write, including a value that is not one of the
                // enum's named members, yields both accessors.
                default:                                     return "get; set;";
            }
	    }

        /// <summary>
        /// Gets the BusinessObject interface basic name from the class name of the implementation.
        /// </summary>
        /// <param name="type">Name of the implementation type.</param>
        public static string GetListInterfaceType(string type)
        {
            // For example "A.B.Order" becomes "A.B.IOrder" through MakeInterfaceType and then
            // "A.B.IOrderList"; GetRefListInterfaceType gives "A.B.IOrderRefList" the same way.
            return MakeInterfaceType(type) + "List";
        }

        /// <summary>
        /// Gets the BusinessObject interface basic name from the class name of the implementation.
        /// </summary>
        /// <param name="type">Name of the implementation type.</param>
        public static string GetRefListInterfaceType(string type)
        {
            return MakeInterfaceType(type) + "RefList";
        }

        /// <summary>
        /// Makes a variable name lower case.
        /// </summary>
        /// <param name="value">The variable name, e.g. 'Id'.</param>
        /// <returns>The lower case version of the variable name, e.g. 'id'.</returns>
        public static string ToLowerCase(string value)
        {
            // Only the first character is lowered, so "OrderId" becomes "orderId". An empty string
            // throws because Substring(0, 1) needs at least one character, and null throws as
            // well.
            return value.Substring(0, 1).ToLower() + value.Substring(1);
        }

        /// <summary>
        /// Gets the interface type string for the given type.
        /// </summary>
        /// <param name="implementationType">The type that implements the interface.</param>
        /// <returns>The name of the interface for the given implementation type.</returns>
        public static string MakeInterfaceType(string implementationType)
        {
            // LastIndexOf returns -1 when there is no dot, so firstCharacter is 0 and the whole
            // name gets the prefix: "Customer" gives "ICustomer". For "A.B.Customer" the last dot
            // is at 3, firstCharacter is 4, and the result is "A.B.ICustomer".
            int firstCharacter = implementationType.LastIndexOf('.') + 1;
            return string.Format("{0}I{1}", 
                implementationType.Substring(0, firstCharacter), 
                implementationType.Substring(firstCharacter));
        }

        /// <summary>
        /// Gets the bare typename (i.e. without namespace).
        /// </summary>
        /// <param name="type">The type name.</param>
        /// <returns>The type name without the namespace.</returns>
        public static string GetTypeName(string type)
        {
            // Uses the same dot search as MakeInterfaceType: a name without a dot is returned
            // whole, and a name ending in a dot gives an empty string.
            int firstCharacter = type.LastIndexOf('.') + 1;
            return type.Substring(firstCharacter);
        }
    }
}
