using Obbera.BusinessObjects.Measurement.Interfaces;

namespace ElnoRex.Interfaces
{
    /// <summary>
    /// Interface IOnlineValue.
    /// </summary>
    public interface IOnlineValue
    {
        /// <summary>
        /// Measured value as float.
        /// </summary>
        float ValueAsFloat { get; set;}
        /// <summary>
        /// Measured value as string.
        /// </summary>
        string ValueAsString { get; set; }
        /// <summary>
        /// MeasValueType (valid value, outrange value)
        /// </summary>
        MeasValueType MeasValueType { get; set; }
        /// <summary>
        /// MeasError (sensor error)
        /// </summary>
        MeasError MeasError { get; set; }
    }
}
