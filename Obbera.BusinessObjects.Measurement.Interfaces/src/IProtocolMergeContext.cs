/*
 * Merges protocols, given as objects or file paths, and sorts the merged result. Because it is
 * IDisposable, it should be disposed after use.
 */
using System;

namespace Obbera.BusinessObjects.Measurement.Interfaces
{
  public interface IProtocolMergeContext : IDisposable
  {
    void MergeProtocol(IProtocol protocol);
    void MergeProtocol(string pathToFile);
    void SortMergedProtocolsByDateTime();
    void SortMergedProtocolsAndAddSectionChannel(string sectionName, string pointName);
  }
}
