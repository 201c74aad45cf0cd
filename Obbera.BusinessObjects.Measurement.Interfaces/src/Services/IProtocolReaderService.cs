/*
 * Reads a protocol without arguments, so the implementation chooses the source.
 */
namespace Obbera.BusinessObjects.Measurement.Interfaces.Services
{
  public interface IProtocolReaderService
  {
    IProtocol Read();
  }
}
