/*
 * Wraps a protocol with XML and Excel saving, loading, clipboard copy and dirty tracking. It can
 * switch between composite and single protocol modes and hands out merge contexts.
 */
using System.Collections.Generic;
using Obbera.Base.StructureDescription;

namespace Obbera.BusinessObjects.Measurement.Interfaces
{
  public interface IProtocolManager
  {
    IProtocol Protocol { get; }
    void SaveAsXml(string fileName);
    void SaveOnlineProtocolIntoXMLFile(string fileName);
    void ReadData(NodeType nodeType, string fileName);
    void ReadFromXml(string fileName);
    void SaveAsExcel(string fileName, IDictionary<string, string> d);
    void CopyToClipboard();
    bool IsDirty { get; set; }
    void SwitchToCompositeProtocol();
    void SwitchToSingleProtocol();
    IProtocolMergeContext GetMergeContext();
  }
}
