/*
 * Reads a file into a given protocol using a unit config and returns a protocol; also saves a
 * protocol to a file.
 */
using System;
using Obbera.DataAccess.Interfaces;

namespace Obbera.BusinessObjects.Measurement.Interfaces.Services
{
  public interface IProtocolPersistenceService
  {
    IProtocol Read(IProtocol protocolToReadInto, String fileToReadFrom, IUnitConfig unitConfig);
    void Save(IProtocol protocolToSave, String fileToSaveInto);
  }
}
