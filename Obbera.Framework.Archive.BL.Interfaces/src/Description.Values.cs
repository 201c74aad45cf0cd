/*
 * Float counterpart of the integer converters, nullable in both directions.
 */
namespace Obbera.Framework.Archive.BL.Interfaces.Description.Values
{
    public interface IFloatValueConverter
    {
        float? GetRawValue(float? fUserValue);
        float? GetUserValue(float? fRawValue);
    }
}
