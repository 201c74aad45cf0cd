/*
 * Declares an abstract XML persistence base with no members of its own.
 */
namespace Obbera.BusinessObjects.Measurement.Services
{
    public abstract class ProtocolXmlFilePersistenceService : ProtocolFilePersistenceService
    {
    }
}
