/*
 * Creates section channels from a list of protocols.
 */
using System.Collections.Generic;

namespace Obbera.BusinessObjects.Measurement.Interfaces.SectionChannel
{
  public interface ISectionChannelModel
  {
    void CreateSectionChannels(List<IProtocol> protocols);
  }
}
