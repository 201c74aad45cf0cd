/*
 * Turns a measure value into display text. Each error or range state maps to a fixed marker, such
 * as "-", six spaces or a six-character pattern. Only the valid state shows the stored string or
 * the formatted float. Any error or value type that is not listed throws.
 */
using System;
using Obbera.BusinessObjects.Measurement.Interfaces;

namespace Obbera.BusinessObjects.Measurement
{
    public class MeasureHelpers
    {
        public static string ConvertMeasureValueToString(IMeasureValue measureValue, IFormatProvider formatProvider)
        {
            // A null value renders as six spaces, the same as the empty, absent-sensor and
            // device-off states.
            if (measureValue == null) { return "      "; }
            switch (measureValue.MeasError)
            {
                case MeasError.InvalidMeasuredValue:
                case MeasError.outrange: case MeasError.defect: case MeasError.wakeup: case MeasError.NoData:
                case MeasError.DeviceNoMeasuringValue: case MeasError.DeviceOutOfRange: case MeasError.DeviceNotCalibrated:
                case MeasError.DeviceNotIdentified: case MeasError.MeasNoMeasureResult:
                    return "-";
                case MeasError.SensorNotPresent:
                case MeasError.empty: case MeasError.DeviceOff:
                case MeasError.measNoReading | MeasError.measDisregarded | MeasError.measRejected:
                    return "      ";
                case MeasError.LowerMeasureLimitHit:
                    return "-*-*-*";
                case MeasError.UpperMeasureLimitHit:
                    return "+-+-+-";
                case MeasError.LowerMeasuringRange:
                case MeasError.underrange:
                    return "-++++-";
                case MeasError.UpperMeasuringRange:
                case MeasError.overrange: case MeasError.DeviceOverloaded:
                    return "+----+";
                case MeasError.DispInvalidSensorUsed:
                    return "******";
                case (MeasError.valid):
                    // Only the valid state reaches the stored value, and the value type then
                    // decides how it is shown.
                    switch (measureValue.MeasValueType)
                    {
                        case (MeasValueType.IsString):
                            return measureValue.ValueAsString;
                        case (MeasValueType.Invalid):
                            return "-";
                        case (MeasValueType.IsFloat):
                            var numberOfDecimalPlaces = 0;
                            // Only a negative precision gives decimal places, and the channel must
                            // be set for float values. For example, Precision -2 with 3.14159
                            // formats as "F2" to "3.14", while Precision 0 or 1 formats as "F0" to
                            // "3".
                            if (measureValue.Channel.Precision < 0)
                            {
                                // The Channel.Precision # of digits after the decimal place
                                numberOfDecimalPlaces = -measureValue.Channel.Precision;
                            }
                            // The format provider chooses the decimal separator, so the same value
                            // can read "3.14" or "3,14".
                            return measureValue.ValueAsFloat.ToString("F" + numberOfDecimalPlaces, formatProvider);

                        default:
                            throw new Exception("MeasValueType not handled");
                    }
                default:
                    throw new Exception("MeasError not handled");
            }
        }
    }
}
