/*
 * Keeps the one current protocol of the application and switches it between a long-lived single
 * protocol and a new composite protocol used for merging. Reads and saves go through the injected
 * reader/writer, apart from the two XML-only methods, and each read or save that completes clears
 * IsDirty. The exports build one string table from the current protocol and write it as a CSV
 * file, an Excel workbook or tab-separated clipboard text.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ClosedXML.Excel;
using Common.Logging;
using NodeType = Obbera.Base.StructureDescription.NodeType;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.DataAccess.Interfaces;
using Obbera.DB;

namespace Obbera.BusinessObjects.Measurement
{
    /// <summary>
    /// Holds the protocol shown and recorded by the application; reads and saves it through the
    /// registered reader/writer, exports it as table (Excel, CSV, clipboard).
    /// </summary>
    public class ProtocolManager : IProtocolManager
    {
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        private readonly IProtocolReaderWriter _readerWriter;
        private readonly IDatabase _database;
        /// <summary>
        /// Created once and reused, so SwitchToSingleProtocol always returns to this same instance
        /// and its data.
        /// </summary>
        private readonly Protocol _singleProtocol = new Protocol();
        /// <summary>
        /// The protocol every method works on, either _singleProtocol or a composite.
        /// </summary>
        private IProtocol _protocol;

        public ProtocolManager(IProtocolReaderWriter readerWriter, IDatabase database)
        {
            _readerWriter = readerWriter;
            _database = database;
            _protocol = _singleProtocol;
        }

        public IProtocol Protocol { get { return _protocol; } }

        public bool IsDirty { get; set; }

        /// <summary>
        /// Builds a new Config over the database each time it is read, so each read uses the
        /// current unit settings.
        /// </summary>
        private IUnitConfig UnitConfig { get { return new Config(_database); } }

        public void SaveAsXml(string fileName)
        {
            Log.Info(m => m("ProtocolManager::SaveAsXml {0}", fileName));
            _readerWriter.SaveProtocolIntoFile(_protocol, fileName);
            IsDirty = false;
        }

        public void SaveOnlineProtocolIntoXMLFile(string fileName)
        {
            // Always writes XML, whatever reader/writer was injected.
            new ProtocolReaderWriterXml().SaveProtocolIntoFile(_protocol, fileName);
            IsDirty = false;
        }

        public void ReadData(NodeType nodeType, string fileName)
        {
            Log.Info(m => m("ProtocolManager::ReadData {0} {1}", nodeType, fileName));
            // The current protocol is emptied first and handed to the reader, and the protocol the
            // reader returns becomes current.
            _protocol.Clear();
            _protocol = _readerWriter.ReadProtocolFromFile(_protocol, UnitConfig, fileName);
            IsDirty = false;
        }

        public void ReadFromXml(string fileName)
        {
            // Unlike ReadData, the current protocol is passed to the reader without being cleared
            // first.
            _protocol = new ProtocolReaderWriterXml().ReadProtocolFromFile(_protocol, UnitConfig, fileName);
            IsDirty = false;
        }

        public void SaveAsExcel(string fileName, IDictionary<string, string> d)
        {
            var table = ToTable(d);
            // A .csv extension, in any case, gives semicolon-separated UTF-8 lines; any other file
            // name gets an Excel workbook.
            if (string.Equals(Path.GetExtension(fileName), ".csv", System.StringComparison.OrdinalIgnoreCase))
            {
                File.WriteAllLines(fileName, table.Select(r => string.Join(";", r)), Encoding.UTF8);
                return;
            }
            using (var workbook = new XLWorkbook())
            {
                // Excel sheet names are limited to 31 characters, so a 40-character protocol name
                // keeps only its first 31. An empty name uses Protocol.
                var sheet = workbook.AddWorksheet(string.IsNullOrEmpty(_protocol.Name) ? "Protocol" : _protocol.Name.Substring(0, System.Math.Min(31, _protocol.Name.Length)));
                for (int r = 0; r < table.Count; r++)
                {
                    for (int c = 0; c < table[r].Count; c++)
                    {
                        // Worksheet cells are 1-based, hence r + 1 and c + 1.
                        sheet.Cell(r + 1, c + 1).Value = table[r][c];
                    }
                }
                workbook.SaveAs(fileName);
            }
        }

        public void CopyToClipboard()
        {
            // The clipboard text has no header lines. Columns are joined by tabs and rows by CRLF,
            // a layout spreadsheets accept on paste.
            System.Windows.Forms.Clipboard.SetText(string.Join("\r\n", ToTable(null).Select(r => string.Join("\t", r))));
        }

        public void SwitchToCompositeProtocol()
        {
            _protocol = new CompositeProtocol();
        }

        public void SwitchToSingleProtocol()
        {
            _protocol = _singleProtocol;
        }

        public IProtocolMergeContext GetMergeContext()
        {
            var composite = _protocol as CompositeProtocol;
            // When the current protocol is not composite, a new composite replaces it as current.
            // Later calls reuse that composite until SwitchToSingleProtocol is called.
            if (composite == null)
            {
                SwitchToCompositeProtocol();
                composite = (CompositeProtocol)_protocol;
            }
            return new ProtocolMergeContext(composite, _readerWriter, UnitConfig);
        }

        /// <summary>Header lines (key, value), an empty line, then the channel labels and one line per row.</summary>
        private List<List<string>> ToTable(IDictionary<string, string> header)
        {
            // For example, a header {Site: A} with channels T and P gives the rows [Site, A], an
            // empty row, ["", T, P], then one row per measurement: [date, value of T, value of P].
            var table = new List<List<string>>();
            if (header != null && header.Count > 0)
            {
                table.AddRange(header.Select(p => new List<string> { p.Key, p.Value }));
                table.Add(new List<string>());
            }
            // The label row starts with an empty cell, which sits above the date column.
            table.Add(new[] { string.Empty }.Concat(_protocol.Channels.Select(c => c.GetUniqueLabel())).ToList());
            foreach (var row in _protocol.MeasureDataRows)
            {
                // Values are taken by channel position, so row[i] must belong to the i-th channel.
                // Both the date and the numbers are formatted with the current culture.
                table.Add(new[] { row.DateTime.ToString() }.Concat(_protocol.Channels.Select((c, i) => MeasureHelpers.ConvertMeasureValueToString(row[i], System.Globalization.NumberFormatInfo.CurrentInfo).Trim())).ToList());
            }
            return table;
        }
    }
}
