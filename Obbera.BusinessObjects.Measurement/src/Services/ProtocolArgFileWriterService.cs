/*
 * Declares an abstract Arg-format writer base with no members of its own.
 */
namespace Obbera.BusinessObjects.Measurement.Services
{
    public abstract class ProtocolArgFileWriterService : ProtocolFileWriterService
    {
    }
}
