using Obbera.Library.Measurement;

namespace Obbera.BusinessObjects.Measurement.Interfaces.RLT
{
  /// <summary>
  /// An entity containing a measured value, the unit of the value and the uncertainty (in percent) of the value.
  /// </summary>
  public interface IMeasurementValue
  {
    /// <summary>
    /// Gets the exponent of the values unit
    /// </summary>
    sbyte Exp { get; }
    /// <summary>
    /// Gets the uncertainty value in percent
    /// </summary>
    float Uncertainty { get; }
    /// <summary>
    /// Gets the unit of this Object.
    /// </summary>
    Unit UnitOfValue { get; }
    /// <summary>
    /// Gets the value of this Object.
    /// </summary>
    float Value { get; }
    /// <summary>
    /// Gets the value as string
    /// </summary>
    string ValueAsString { get; }
    /// <summary>
    /// Gets the uncertainty value in percent as string.
    /// </summary>
    string UncertaintyAsString { get; }
  }
}
