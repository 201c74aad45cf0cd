/*
 * Shared read-only area contract that lets callers treat every tube shape alike.
 */
namespace Obbera.Library.Measurement
{
  public interface ITubeGeometry
  {
    float CrossSectionArea { get; }
  }
}
