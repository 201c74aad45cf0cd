/*
 * Reads protocols from files with a unit config. The reader-writer variant also takes a protocol
 * to read into and can save one.
 */
using System;
using Obbera.DataAccess.Interfaces;

namespace Obbera.BusinessObjects.Measurement.Interfaces
{
  public interface IProtocolReader
  {
    IProtocol Read(IUnitConfig config, String pathToFile);
  }

  public interface IProtocolReaderWriter
  {
    IProtocol ReadProtocolFromFile(IProtocol protocol, IUnitConfig config, String fileName);
    void SaveProtocolIntoFile(IProtocol protocol, String fileName);
  }
}
