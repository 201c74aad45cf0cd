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
            MeasError retVal = MeasError.ValueOk;
            T835MeasureValueErrorcode valueError = (T835MeasureValueErrorcode)(UInt16)val;

            switch (valueError)
            {
                case T835MeasureValueErrorcode.OVER_RANGE:
                    retVal = MeasError.OverRange;
                    break;
                case T835MeasureValueErrorcode.UNDER_RANGE:
                    retVal = MeasError.UnderRange;
                    break;
                case T835MeasureValueErrorcode.OUTOF_RANGE:
                    retVal = MeasError.OutOfRange;
					break;
				case T835MeasureValueErrorcode.DEFECT_VALUE:
                    retVal = MeasError.SensorError;
                    break;
                case T835MeasureValueErrorcode.NO_VALUE:
                    retVal = MeasError.NoValueAvailInRec;
                    break;
                case T835MeasureValueErrorcode.DUMMY_VALUE:
                    // break trough
                case T835MeasureValueErrorcode.PROBE_DISCONNECTED:
                    retVal = MeasError.SensorError;
                    break;
                case T835MeasureValueErrorcode.END_MARKER:
                    retVal = MeasError.NoValueAvailInRec;
                    break;
                default:
                    break;
            } //end of switch

            return retVal;
        }

       
        #endregion
    }
}
