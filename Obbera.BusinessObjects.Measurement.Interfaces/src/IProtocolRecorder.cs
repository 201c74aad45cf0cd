/*
 * Hands out fresh rows and values for recording and accepts filled rows. Because it is disposable,
 * it should be disposed after use.
 */
using System;

namespace Obbera.BusinessObjects.Measurement.Interfaces
{
  public interface IProtocolRecorder : IDisposable
  {
    IMeasureDataRow GetNewMeasureDataRow();
    IMeasureValue GetNewMeasureValue();
    void AddMeasureDataRow(IMeasureDataRow measureDataRow);
  }
}
