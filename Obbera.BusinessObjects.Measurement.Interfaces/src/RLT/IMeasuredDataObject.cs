/*
 * Describes one measured point: value, error and X/Y coordinates, plus a read-only exponent and
 * string form.
 */
namespace Obbera.BusinessObjects.Measurement.Interfaces.RLT
{
  public interface IMeasuredDataObject
  {
    float Error { get; set; }
    float Value { get; set; }
    float CoorX { get; set; }
    float CoorY { get; set; }
    sbyte Exp { get; }
    string ValueAsString { get; }
  }
}
