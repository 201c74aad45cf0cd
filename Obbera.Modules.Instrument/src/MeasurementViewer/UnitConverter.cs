using System.Linq;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.Library.Measurement;
using Obbera.DataAccess.Interfaces;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    /// <summary>
    /// Handles the user configured unit conversion of measure values.
    /// </summary>
    public class UnitConverter
    {
        /// <summary>
        /// Converts an unit from ISO to the user configured unit.
        /// </summary>
        public static void ConvertIsoToUser(IUnitConfig config, IMeasureValue mv)
        {
            if (config.PersistAlwaysIsoUnits)
            {
                Unit userUnit = IsoUnitToUserConfigUnit(config, mv.Channel.Unit);
                if (mv.Channel.Unit != userUnit)
                {
                    mv.ValueAsFloat = UnitConversion.ISOToUser(mv.ValueAsFloat, userUnit);
                }
            }
        }

        /// <summary>
        /// Gets the user defined label for a channel.
        /// <example>Temperature</example>
        /// <example>Temperature (°F)</example>
        /// </summary>
        public static string GetUserConfigLabel(IUnitConfig config, IChannel channel)
        {
            if (config.PersistAlwaysIsoUnits)
            {
                string unitStr = UnitName.GetLocalizedName(IsoUnitToUserConfigUnit(config, channel.Unit));

                if (unitStr.Length > 0)
                {
                    return channel.Name + " (" + unitStr + ")";
                }
                else
                {
                    return channel.Name;
                }
            }

            // No conversion required, return default "Channel.UniqueLabel"
            return channel.GetUniqueLabel();
        }

        /// <summary>
        /// Gets the user defined unit as localized string.
        /// <example>"Fahrenheit", "Meter per second", etc.</example>
        /// </summary>
        public static string GetUserConfigUnitName(IUnitConfig config, Unit unit)
        {
            Unit userUnit = unit; // No conversion required at first

            if (config.PersistAlwaysIsoUnits)
            {
                userUnit = IsoUnitToUserConfigUnit(config, unit);
            }
            return UnitName.GetLocalizedName(userUnit);
        }

        #region Private Helper Methods

        private static Unit IsoUnitToUserConfigUnit(IUnitConfig config, Unit isoUnit)
        {
            Unit retVal = isoUnit;  // Set default ISO value.

            switch (isoUnit)
            {
                case Unit.GradC:
                    retVal = config.PreferedTemperature;
                    break;

                case Unit.Pa:
                    retVal = config.PreferedClimatePressure;
                    break;

                case Unit.GramPerKilogram:
                case Unit.gperm3:
                    retVal = config.PreferedHumidity;
                    break;

                case Unit.Velocity:
                    retVal = config.PreferedFlow;
                    break;

                default:
                    // Do nothing return ISO value.
                    break;
            }

            return retVal;
        }
        #endregion
    }
}
