/*
 * Writes without arguments, so the implementation chooses the target.
 */
namespace Obbera.BusinessObjects.Measurement.Interfaces.Services
{
  public interface IProtocolWriterService
  {
    void Write();
  }
}
