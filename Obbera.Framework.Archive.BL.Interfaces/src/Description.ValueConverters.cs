/*
 * Converters between user-facing and raw integer values; the int pair is nullable, while the long
 * and ulong pairs always need a value.
 */
namespace Obbera.Framework.Archive.BL.Interfaces.Description.ValueConverters
{
    public interface IIntValueConverter
    {
        int? GetRawValue(int? iUserValue);
        int? GetUserValue(int? iRawValue);
    }

    public interface ILongValueConverter
    {
        long GetRawValue(long iUserValue);
        long GetUserValue(long iRawValue);
    }

    public interface IUlongValueConverter
    {
        ulong GetRawValue(ulong iUserValue);
        ulong GetUserValue(ulong iRawValue);
    }
}
