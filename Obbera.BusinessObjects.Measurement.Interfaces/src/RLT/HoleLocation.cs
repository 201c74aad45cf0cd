/*
 * Lists hole positions. Top, with value 0, is the default.
 */
namespace Obbera.BusinessObjects.Measurement.Interfaces.RLT
{
  public enum HoleLocation
  {
    Top,
    Right,
    Bottom,
    Left,
    Front
  }
}
