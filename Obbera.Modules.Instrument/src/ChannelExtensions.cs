/*
 * Builds a display label for a channel from its name, adding the localized unit symbol in
 * parentheses only when that symbol is not empty. For example, name "T1" with symbol "K" gives "T1
 * (K)", and an empty symbol gives just "T1".
 */
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.Library.Measurement;
namespace Obbera.Modules.Instrument
{
    public static class ChannelExtensions
    {
        public static string GetUniqueLabel(this IChannel channel)
        {
            string unitSymbol = UnitName.GetLocalizedName(channel.Unit);
            if (unitSymbol.Length > 0)
            {
                return channel.Name + " (" + unitSymbol + ")";
            }
            else
            {
                return channel.Name;
            }
        }
    }
}
