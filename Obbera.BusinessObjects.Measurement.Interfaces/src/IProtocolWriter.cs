/*
 * Declares a single operation that writes to the file at a given path.
 */
namespace Obbera.BusinessObjects.Measurement.Interfaces
{
  public interface IProtocolWriter
  {
    void Write(string pathToFile);
  }
}
