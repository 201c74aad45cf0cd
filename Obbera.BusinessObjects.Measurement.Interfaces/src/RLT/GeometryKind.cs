/*
 * Lists cross-section shapes. Circle, with value 0, is the default, not None.
 */
namespace Obbera.BusinessObjects.Measurement.Interfaces.RLT
{
  public enum GeometryKind
  {
    Circle,
    None,
    Rectangle,
    Square
  }
}
