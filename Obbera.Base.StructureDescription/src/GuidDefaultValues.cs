/*
 * Holds the shared default text given to Guid string attributes.
 */
namespace Obbera.Base.StructureDescription
{
    public class GuidDefaultValues
    {
        public const string GuidDefaultValue = "00000";
    }
}
