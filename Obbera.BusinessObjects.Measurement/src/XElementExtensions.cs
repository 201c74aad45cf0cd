/*
 * Adds extension methods that parse an element's text as an int or a DateTime using invariant
 * culture.
 */
using System.Globalization;
using System.Xml.Linq;

namespace Obbera.BusinessObjects.Measurement
{
    public static class XElementExtensions
    {
        /// <summary>
        /// Uses NumberStyles.Integer, so "-42" gives -42, while "1,000" or "1.5" throw
        /// FormatException; a null element throws NullReferenceException.
        /// </summary>
        public static int ValueAsInt(this XElement element)
        {
            return int.Parse(element.Value, NumberFormatInfo.InvariantInfo);
        }

        public static System.DateTime ValueAsDateTime(this XElement element)
        {
            return System.DateTime.Parse(element.Value, DateTimeFormatInfo.InvariantInfo);
        }
    }
}
