/*
 * Declares abstract Arg-format persistence and reader bases that add no members; all behaviour
 * comes from the general file service bases they extend.
 */
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces.Services;
using Obbera.Library.Measurement;
using Obbera.DataAccess.Interfaces;

namespace Obbera.BusinessObjects.Measurement.Services
{
    public abstract class ProtocolArgFilePersistenceService : ProtocolFilePersistenceService
    {
    }

    public abstract class ProtocolArgFileReaderService : ProtocolFileReaderService
    {
    }
}
