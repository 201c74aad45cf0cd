/*
 * Maps a raw device measurement value onto the archive's MeasError categories, treating the value
 * as a device error code.
 */
using System;
using Obbera.BusinessObjects.Measurement.Interfaces;

namespace ElnoRex.Soldalin
{
    public class T835ErrorcodeConverter
    {
        #region public Methods

        /// <summary>
        /// convert device error codes in obbera archive error code
        /// </summary>
        /// <param name="val"></param>
        public static MeasError ConvertValueToMeasError(float val)
        {
            MeasError retVal = MeasError.valid;
            // The float is truncated to UInt16 before the enum cast, e.g. 12.7 becomes 12.
            T835MeasValueError valueError = (T835MeasValueError)(UInt16)val;

            switch (valueError)
            {
                case T835MeasValueError.OVER_RANGE:
                    retVal = MeasError.overrange;
                    break;
                case T835MeasValueError.UNDER_RANGE:
                    retVal = MeasError.underrange;
                    break;
                case T835MeasValueError.OUT_OF_RANGE:
                    retVal = MeasError.outrange;
					break;
				case T835MeasValueError.DEFECT_VALUE:
                    retVal = MeasError.defect;
                    break;
                case T835MeasValueError.NO_VALUE:
                    retVal = MeasError.empty;
                    break;
                // DUMMY_VALUE shares the NO_PROBE branch and so maps to defect.
                case T835MeasValueError.DUMMY_VALUE:
                    // break trough
                case T835MeasValueError.NO_PROBE:
                    retVal = MeasError.defect;
                    break;
                case T835MeasValueError.END_MARKER:
                    retVal = MeasError.empty;
                    break;
                // Any code without a case, including a value that matches no member, leaves the
                // result at valid.
                default:
                    break;
            } //end of switch

            return retVal;
        }

       
        #endregion
    }
}
