/*
 * Exports the measurements of the marked archive tree nodes into a copy of an Excel template that
 * the user picks. Execute chooses the template and a random output path under the user's
 * application data folder. ExecuteExportExcel then copies the template and reads the placeholder
 * row of its first sheet. For each node, GetNodeInfo loads the node into the shared
 * ProtocolManager and builds a key/value map. DoExportToExcel writes that map into one row of the
 * first sheet and, depending on the node type, adds measurement values to that row or to a new
 * sheet. The result is opened with the shell, and a save-as copy is offered if that fails.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Resources;
using ClosedXML.Excel;
using Common.Logging;
using Obbera.Base;
using Obbera.BusinessObjects.Archive;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.DB;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Modules.Explorer;

namespace Obbera.Modules
{
    public class CommandDescriptionExportMeasurementsExcel : ICustomTreeCommandDescription
    {
        #region fields

        private readonly Interfaces.IExplorer _explorer;
        private readonly ILog _log;
        /// <summary>
        /// Only ObberaDataAnalysisv3 resolves relative measurement file paths against DataFolder
        /// during export.
        /// </summary>
        private readonly ProgramType _programType;

        #endregion fields



        #region constants

        /// <summary>
        /// Keys into the map built by GetNodeInfo, which has the form "GROUP.DETAIL" in upper case.
        /// </summary>
        private const string AxisCountDesc = "RLTMEASUREMENTFOLDER.NUMBEROFAXIS";
        private const string GeometryDesc = "MEASURINGPOINT.GEOMETRY";
        /// <summary>
        /// Key into the template column map; its column is where the sheet name or the RLT values
        /// of a node are written, not a row number.
        /// </summary>
        private const string MeasurementStartRowDesc = "MEASUREVALUES.START";
        /// <summary>
        /// Caps how many cells of one template row are scanned for placeholders.
        /// </summary>
        private const int MaxColumnCount = 256;

        #endregion



        #region constructor

        public CommandDescriptionExportMeasurementsExcel(Interfaces.IExplorer explorer, string dataFolder,
            ProgramType programType, Obbera.BusinessObjects.Measurement.Interfaces.IProtocolManager protocolManager, Config config)
        {
            _explorer = explorer;
            _log = LogManager.GetCurrentClassLogger();
            _programType = programType;
            DataFolder = dataFolder;
            Configuration = config;
            ProtocolManager = protocolManager;
        }

        #endregion constructor




        #region properties

        private string DataFolder { get; set; }
        /// <summary>
        /// Shared by all nodes of one export; between GetNodeInfo and the write methods it holds
        /// the protocol of the node currently being exported.
        /// </summary>
        private Obbera.BusinessObjects.Measurement.Interfaces.IProtocolManager ProtocolManager { get; set; }
        private Config Configuration { get; set; }
        /// <summary>
        /// Only set in Execute, so Execute must run before ExecuteExportExcel, whose dialog filter
        /// and error boxes read it.
        /// </summary>
        private ResourceManager ResMan { get; set; }

        #endregion properties




        #region ICustomTreeCommandDescription Members

        /// <summary>
        /// Returns true as soon as one marked node has a non-empty measurement file path that
        /// exists as stored, and false with no marked nodes; the DataFolder resolution used during
        /// export is not applied here.
        /// </summary>
        public bool CanExecute(Obbera.Framework.Archive.BL.Interfaces.IArchiveTree tree)
        {
            var ret = false;

            foreach (IArchiveNode node in tree.MarkedNodes)
            {
                string filename = _explorer.ExplorerDescription.GetStringValue(node.Data, Obbera.Base.StructureDescription.StringAttributeType.MeasurementFile);
                if (  !string.IsNullOrEmpty( filename) && File.Exists(filename))
                {
                    ret = true;
                    break;
                }
            }
            return ret;
        }

        #endregion



        #region public methods

        public void Execute(Obbera.Framework.Archive.BL.Interfaces.IArchiveTree tree)
        {
            ResMan = new ResourceManager("Obbera.Modules.Obbera.Modules", GetType().Assembly);

            // Builds DataFolder\Templates\MeasurementExport, which is only the dialog's starting
            // folder; any .xlsx or .xlsm file can be picked.
            var path = System.IO.Path.Combine(DataFolder, "Templates");

            path = System.IO.Path.Combine(path, "MeasurementExport");

            // show template choice
            var dialog = new System.Windows.Forms.OpenFileDialog
            {
                Multiselect=false, 
                InitialDirectory = path,
                CheckFileExists=true,
                Filter = string.Format("{0}(*.xlsx;*.xlsm)|*.xlsx;*.xlsm",
                    ResMan.GetString("ExcelFile2007"))
            };
            var result = dialog.ShowDialog();
            // A cancelled dialog or an empty file name ends the command before any file is
            // written.
            if (result != System.Windows.Forms.DialogResult.OK || string.IsNullOrEmpty(dialog.FileName))
            {
                return;
            }
            
            // using copy in ApplicationData
            var outputFile = System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Obbera");
            // Only the random name's stem is used, with the template's extension appended, e.g.
            // "k3j2l1ab.xyz" and "Report.xlsm" give "k3j2l1ab.xlsm", so the copy keeps the
            // template's format.
            outputFile = System.IO.Path.Combine(outputFile, System.IO.Path.GetFileNameWithoutExtension(System.IO.Path.GetRandomFileName()) + System.IO.Path.GetExtension(dialog.FileName));

            ExecuteExportExcel(tree, dialog.FileName, outputFile);
        }

        #endregion



        #region private methods (helper)

        private void ExecuteExportExcel(Obbera.Framework.Archive.BL.Interfaces.IArchiveTree tree, string templatePathAndFilename,  string outputFile)
        {
            // With no marked nodes, nothing is copied or opened.
            if (tree.MarkedNodes.Count() == 0)
            {
                _log.Error("ExecuteExportExcel: no marked nodes");
                return;
            }
            var outputDir = Path.GetDirectoryName( outputFile);
            if( !string.IsNullOrEmpty( outputDir) && !Directory.Exists( outputDir))
            {
                Directory.CreateDirectory( outputDir);
            }
            // Deleting any earlier file first lets the two-argument File.Copy succeed, since it
            // refuses to overwrite; the template itself is never opened for writing.
            if (File.Exists(outputFile))
            {
                File.Delete(outputFile);
            }
            File.Copy(templatePathAndFilename,outputFile);

            Dictionary<string,int> columnConfig;
            int startRow;
            // read template and create global infos (i.e. first sheet)
            using (var wb = new XLWorkbook(outputFile))
            {
                _log.DebugFormat("ExecuteExportExcel: opened workbook {0} in format {1}.", outputFile, Path.GetExtension(outputFile));

                wb.Save();
                columnConfig = new Dictionary<string, int>();
                // Returning here leaves the unchanged copy on disk and skips opening it.
                if (wb.Worksheets.Count<=0)
                {
                    _log.ErrorFormat("exporting Excel file, template {0} has no sheets!", templatePathAndFilename);
                    return;
                }
                startRow = 0; 
                var ws = wb.Worksheet(1);
                {
                    // Fills columnConfig and returns the row number of the placeholder row, or -1
                    // when the first sheet has no placeholder.
                    startRow = GetTemplateConfiguration(ws, ref columnConfig);
                }

                // Each node with a non-empty path takes the next row (startRow, startRow+1, …),
                // even when its file is missing, and that row then keeps the template content;
                // nodes with an empty path take no row.
                foreach (Obbera.Framework.Archive.BL.Interfaces.IArchiveNode node in tree.MarkedNodes)
                {
                    string inputFile = _explorer.ExplorerDescription.GetStringValue(node.Data, Obbera.Base.StructureDescription.StringAttributeType.MeasurementFile);

                    if (!string.IsNullOrEmpty(inputFile))
                    {
                        // relative paths are resolved against the data folder
                        if( _programType==ProgramType.ObberaDataAnalysisv3 &&  !Path.IsPathRooted(inputFile))
                        {
                            inputFile = Path.Combine(DataFolder, inputFile);
                        }

                        if (!File.Exists(inputFile))
                        {
                            _log.ErrorFormat("ExecuteExportExcel: Measurement file {0} for node {1} doesn't exist!", inputFile, node.Name);
                        }
                        else
                        {
                            // GetNodeInfo must come before DoExportToExcel: it hands
                            // ProtocolManager to MeasurementViewerParameter and calls
                            // AddDataToProtocol, and the write methods then read
                            // ProtocolManager.Protocol.
                            var nodeInfo = GetNodeInfo(node);
                            DoExportToExcel(wb, templatePathAndFilename, outputFile, node, nodeInfo, startRow, columnConfig);
                        }
                        startRow++;
                    }
                    else
                    {
                        _log.ErrorFormat("ExecuteExportExcel: Measurement file is empty for node {0} of type {1}!",
                            node.Name, _explorer.ExplorerDescription.GetNodeType(node));
                    }
                }

                // This save writes all rows and added sheets of every node in one go.
                wb.Save();
            }

            // open
            try
            {
                // The "open" verb lets the shell start whatever application is registered for the
                // file's extension.
                var psi = new ProcessStartInfo
                {
                    Verb = "open",
                    FileName = outputFile
                };
                Process.Start(psi);
            }
            catch ( Exception e)
            {
                // When the shell cannot open the file, the user is told and may keep a copy
                // somewhere else instead.
                _log.ErrorFormat("Error in opening excel file {0}: {1}", outputFile, e);

                // error openning
                Obbera.Modules.ErrorBox.ShowInformation(ResMan, 30013);
                // Starts in the Documents folder; the filter is built from the output file's own
                // extension, so the copy keeps the same format.
                var dialog = new System.Windows.Forms.SaveFileDialog
                {
                    InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    CheckFileExists=false,
                    Filter = string.Format("{1}(*{0})|*{0}", Path.GetExtension(outputFile),ResMan.GetString("ExcelFile2007"))
                };
                var result = dialog.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty(dialog.FileName))
                {
                    try
                    {
                        // Deleting an existing target first is needed because File.Copy without
                        // the overwrite flag throws when the target exists.
                        if (File.Exists(dialog.FileName))
                        {
                            File.Delete(dialog.FileName);
                        }
                        File.Copy(outputFile, dialog.FileName);
                    }
                    catch (Exception einner)
                    {
                        _log.ErrorFormat("Error in copying excel file {0} to {1}: {2}", outputFile, dialog.FileName, einner);
                        Obbera.Modules.ErrorBox.ShowError(ResMan, 30003);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the general info row for every node, then adds values according to node type; any
        /// exception is logged and swallowed, so the loop in ExecuteExportExcel goes on with the
        /// next node.
        /// </summary>
        private void DoExportToExcel(XLWorkbook wb, string templatePathAndFilename, string outputFile, Obbera.Framework.Archive.BL.Interfaces.IArchiveNode node, Dictionary<string,string> nodeInfo, int startRow, Dictionary<string,int> columnConfig)
        {
            try
            {
                var nodeType = _explorer.ExplorerDescription.GetNodeType(node);
                ExportGeneralMeasurementInfos(ref wb, node, nodeInfo, startRow, columnConfig);
                switch( nodeType)
                {
                    case Obbera.Base.StructureDescription.NodeType.TrendDataGroup:
                    case Obbera.Base.StructureDescription.NodeType.ShortTermMeasurement:
                    case Obbera.Base.StructureDescription.NodeType.PFanSecurityLoggerMeasurement:
                    case Obbera.Base.StructureDescription.NodeType.ExhaustHoodMeasurement:
                    case Obbera.Base.StructureDescription.NodeType.CEBChillerMeasurement:
                    case Obbera.Base.StructureDescription.NodeType.PTSBusMeasurement:
                    case Obbera.Base.StructureDescription.NodeType.RemoteDisplayMeasurement:
                    case Obbera.Base.StructureDescription.NodeType.PressurePumpControl:
                    case Obbera.Base.StructureDescription.NodeType.ClimaVeriFyMeasurement:
                        // These node types get their full value table on a new sheet of their own.
                        ExportGeneralMeasurementValues(ref wb, node, nodeInfo, startRow, columnConfig);
                        break;

                    case Obbera.Base.StructureDescription.NodeType.RltMeasurement:
                    case Obbera.Base.StructureDescription.NodeType.RltMeasurementFolder:
                        // RLT nodes append their values to the node's row on the first sheet
                        // instead of a new sheet.
                        ExportRltMeasurement(ref wb, nodeInfo, startRow, columnConfig);
                        break;

                    // These node types, and any type not listed, get only the general info row.
                    case Obbera.Base.StructureDescription.NodeType.StandardLogbook:
                        break;

                    case Obbera.Base.StructureDescription.NodeType.Logbook:
                        break;

                    case Obbera.Base.StructureDescription.NodeType.TRPlusMeasurement:
                        break;

                    case Obbera.Base.StructureDescription.NodeType.UserProfile:
                        break;

                    case Obbera.Base.StructureDescription.NodeType.FixedBuildingMeasureFolder:
                        break;
                    
                }

            }
            catch( Exception e)
            {
                _log.ErrorFormat("exporting Excel file {0} from template {1}: {2}", outputFile, templatePathAndFilename, e);
            }
        }

        private void ExportGeneralMeasurementValues(ref XLWorkbook wb, Obbera.Framework.Archive.BL.Interfaces.IArchiveNode node, Dictionary<string, string> nodeInfo, int startRow, Dictionary<string, int> columnConfig)
        {
            // Without a start column in the template, no sheet is added for the node.
            if ( !columnConfig.ContainsKey(MeasurementStartRowDesc))
            {
                return;
            }
            var columStart = columnConfig[MeasurementStartRowDesc];

            var ws = wb.Worksheet(1);
            {
                // Names are gathered before the new sheet is added, so the new name is checked
                // against every sheet already in the workbook.
                var worksheetNames = new List<string>();
                foreach (var wsheet in wb.Worksheets)
                {
                    worksheetNames.Add(wsheet.Name);
                }

                var measurementStarts = 1;
                var worksheetNameFirstAttempt = ReplaceExcelSheetForbiddenChars(node.Name);
                // Excel allows at most 31 characters in a sheet name; keeping 5 free leaves room
                // for a suffix, so names are cut to 26 characters.
                var maxLength = 31 - " (XX)".Length; // sheet name length limit minus room for a suffix like " (12)"
                if (worksheetNameFirstAttempt.Length > maxLength)
                {
                    worksheetNameFirstAttempt = worksheetNameFirstAttempt.Substring(0, maxLength);
                }
                var worksheetName = worksheetNameFirstAttempt;
                // The check ignores case, as Excel does: if "Pump A" exists, the loop tries "Pump
                // A (1)", then "Pump A (2)", and so on.
                while (worksheetNames.Contains(worksheetName, StringComparer.OrdinalIgnoreCase))
                {
                    worksheetName = string.Format("{0} ({1})", worksheetNameFirstAttempt, measurementStarts++);
                }

                // The new sheet's name is also written into the node's row on the first sheet, at
                // the start column, which links that row to its sheet.
                var wsInner = wb.Worksheets.Add(worksheetName);
                {
                    // text
                    SetCellValue(worksheetName, columStart, ws.Row(startRow));

                    // header
                    var header = wsInner.Row(1);
                    {
                        // Column 1 of the header holds the localized date/time label, and channel
                        // labels follow from column 2 in protocol order.
                        SetCellValue(Base.Localize.GetText(ResMan, "Label.DateTime.Text"), 1, header);

                        // The counter from naming the sheet is reused here as a column index.
                        measurementStarts = 2;
                        foreach (IChannel channel in ProtocolManager.Protocol.Channels)
                        {
                            SetCellValue(channel.GetUniqueLabel(), measurementStarts++, header);
                        }
                    }

                    // data
                    var formatDateTime = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FullDateTimePattern;
                    var column1 = wsInner.Column(1);
                    {
                        // Width and the culture's full date/time pattern make the timestamps in
                        // column 1 readable.
                        column1.Width = 35;
                        column1.Style.DateFormat.Format = formatDateTime;
                        for (var i = 0; i < ProtocolManager.Protocol.MeasureDataRows.Count; i++)
                        {
                            // Protocol row i goes to sheet row i+2, because row 1 is the header.
                            var currentRow = wsInner.Row(i + 2);
                            {
                                var measurementDataRow = ProtocolManager.Protocol.MeasureDataRows[i];
                                // The timestamp is stored as a DateTime directly, not through
                                // SetCellValue, so it is never turned into text.
                                currentRow.Cell(1).Value = measurementDataRow.DateTime;

                                measurementStarts = 2;
                                foreach (IMeasureValue value in measurementDataRow.MeasureValues)
                                {
                                    // Values start again at column 2 in every row, so they line up
                                    // under the channel labels in order.
                                    SetCellValue(value.Value, measurementStarts++, currentRow);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Replaces each of : \ / ? * [ ] with an underscore, e.g. "A/B:1" becomes "A_B_1", since
        /// Excel rejects these characters in sheet names.
        /// </summary>
        private static String ReplaceExcelSheetForbiddenChars(string s)
        {
            char[] forbiddenchars = { ':', '\\', '/', '?', '*', '[', ']' };
            var ret = s;
            foreach(var c in forbiddenchars)
            {
                ret = ret.Replace(c, '_');
            }
            return ret;
        }

        private void ExportRltMeasurement(ref XLWorkbook wb, Dictionary<string, string> nodeInfo, int startRow, Dictionary<string, int> columnConfig)
        {
            // The node needs geometry and axis count in its info, and the template needs a start
            // column; otherwise nothing is written.
            if (!nodeInfo.ContainsKey(GeometryDesc) || !nodeInfo.ContainsKey(AxisCountDesc) || !columnConfig.ContainsKey(MeasurementStartRowDesc))
            {
                return;
            }

            var ws = wb.Worksheet(1);
            {
                var axisCount = int.MinValue;
                // If parsing fails, axisCountConfigured is false, and only the geometry decides
                // the layout below.
                var axisCountConfigured = int.TryParse(nodeInfo[AxisCountDesc], out axisCount);

                var rowCount = ProtocolManager.Protocol.MeasureDataRows.Count;
                var columnCount = ProtocolManager.Protocol.Channels.Count;
                var columStart = columnConfig[MeasurementStartRowDesc];

                var currentRow = ws.Row(startRow);
                {
                    // One axis, or any geometry other than CIRCLE (compared ignoring case), writes
                    // the whole grid row by row.
                    if ((axisCountConfigured && axisCount == 1) || (nodeInfo[GeometryDesc].ToUpperInvariant() != "CIRCLE"))
                    {
                        for (int row = 0; row < rowCount; row++)
                        {
                            // Channel 0 is skipped; invalid values are skipped without leaving a
                            // gap, so columStart only advances for values actually written.
                            for (int column = 1; column < columnCount; column++)
                            {
                                var measurementValue = ProtocolManager.Protocol.MeasureDataRows[row][column];
                                if (!measurementValue.IsInvalid())
                                {
                                    SetCellValue(measurementValue.Value, columStart++, currentRow);
                                }
                            }
                        }
                    }
                    else
                    {
                        // radial
                        var middlecolumn = Convert.ToInt32(Math.Round(columnCount / 2.0));
                        // The middle channel comes from Math.Round, which rounds halves to even: 5
                        // channels give 2.5, so channel 2; 7 channels give 3.5, so channel 4.
                        // Every row's value in that channel is written first.
                        for (var row = 0; row < rowCount; row++)
                        {
                            var measurementValue = ProtocolManager.Protocol.MeasureDataRows[row][middlecolumn];
                            if (!measurementValue.IsInvalid())
                            {
                                SetCellValue(measurementValue.Value, columStart++, currentRow);
                            }
                        }

                        // spiral
                        var middleRow = Convert.ToInt32(Math.Floor(rowCount / 2.0));
                        // The middle row is rowCount/2 rounded down, e.g. 5 rows give row 2; its
                        // channels 1 to n-1 follow the radial values in the same sheet row.
                        for (int column = 1; column < columnCount; column++)
                        {
                            var measurementValue = ProtocolManager.Protocol.MeasureDataRows[middleRow][column];
                            if (!measurementValue.IsInvalid())
                            {
                                SetCellValue(measurementValue.Value, columStart++, currentRow);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For every template placeholder, looks up the node info value, ignoring case, and writes
        /// it into the node's row; a missing or empty value writes "", which clears the placeholder
        /// text that the template copied into that cell.
        /// </summary>
        private void ExportGeneralMeasurementInfos(ref XLWorkbook wb, Obbera.Framework.Archive.BL.Interfaces.IArchiveNode node, Dictionary<string, string> nodeInfo, int startRow, Dictionary<string, int> columnConfig)
        {
            var ws = wb.Worksheet(1);
            {
                var currentRow = ws.Row(startRow);
                {
                    foreach (var kvp in columnConfig)
                    {
                        var value = nodeInfo.FirstOrDefault(x => x.Key.ToUpperInvariant() == kvp.Key.ToUpperInvariant()).Value;
                        if (string.IsNullOrEmpty(value))
                        {
                            value = "";
                        }
                        _log.InfoFormat("setting excel row={0}, column={1}, value={2}", startRow, kvp.Value, value);
                        SetCellValue(value, kvp.Value, currentRow);
                    }
                }
            }
        }

        private static void SetCellValue(string value, int index, IXLRow row)
        {
            long convertedLong = long.MinValue;
            double convertedDouble = Double.NaN;
            DateTime convertedDateTime = DateTime.MinValue;
            object returnValue = value;
            // Tries long, then double, then DateTime, all with the current culture: "42" becomes
            // the number 42; "3.5" becomes a double where '.' is the decimal separator;
            // "9223372036854775807" (long.MaxValue) is rejected as a long and ends up as a double.
            if (long.TryParse(value, out convertedLong) && convertedLong != long.MinValue && convertedLong != long.MaxValue)
            {
                returnValue = convertedLong;
            }
            else if (Double.TryParse(value, out convertedDouble) && !Double.IsNaN(convertedDouble) && !Double.IsNegativeInfinity(convertedDouble) && !Double.IsPositiveInfinity(convertedDouble) && !Double.IsInfinity(convertedDouble))
            {
                returnValue = convertedDouble;
            }
            else if (DateTime.TryParse(value, out convertedDateTime) && convertedDateTime != DateTime.MinValue && convertedDateTime != DateTime.MaxValue)
            {
                returnValue = convertedDateTime;
            }
            else if (value == double.NaN.ToString(System.Globalization.CultureInfo.CurrentCulture))
            {
                // Reached for the culture's NaN text: double parsing gives NaN, which is rejected
                // above, and DateTime parsing fails, so the cell is left empty instead of holding
                // "NaN".
                returnValue = String.Empty;
            }
            else
            {
                // Anything else, including "", is stored as plain text.
                returnValue = value;
            }
            row.Cell(index).Value = returnValue;
        }


        /// <summary>
        /// returns start row for each report 
        /// e.g. the first configuration row where fields are #<something>#
        /// </summary>
        private int GetTemplateConfiguration(IXLWorksheet ws, ref Dictionary<string, int> columnConfig)
        {
            // Stays -1 when no row of the sheet holds a placeholder.
            int startRow = -1;
            foreach (var columnConfigRow in ws.Rows())
            {
                _log.InfoFormat("found {0} columns in row {1}", columnConfigRow.Cells().Count(), columnConfigRow.RowNumber());
                // Checks at most 256 cells, and never more than the row's own CellCount.
                for (var i = 1; i <= MaxColumnCount && i <= columnConfigRow.CellCount(); i++)
                {
                    try
                    {
                        var currentCell = columnConfigRow.Cell(i);
                        var cellValueString = Convert.ToString(currentCell.Value, System.Globalization.CultureInfo.InvariantCulture);
                        // look for #key#
                        if (cellValueString.StartsWith("#") && cellValueString.EndsWith("#"))
                        {
                            // The first row holding any "#…#" cell becomes the start row, and
                            // every placeholder in that row is recorded.
                            if (startRow < 0)
                            {
                                startRow = columnConfigRow.RowNumber();
                            }

                            // All '#' characters are removed, then the text is put in upper case
                            // and trimmed, e.g. "# Measuringpoint.Geometry#" gives
                            // "MEASURINGPOINT.GEOMETRY"; when a key repeats, the rightmost column
                            // wins.
                            var configKey = cellValueString.Replace("#", "").ToUpperInvariant().Trim();
                            columnConfig[configKey] = i; // column index
                        }
                    }
                    catch (Exception)
                    {
                        // skip cells that cannot be read
                    }
                }

                // Only the first placeholder row counts; rows below it are not scanned.
                if (startRow >= 0)
                {
                    break;
                }
            }

            return startRow;
        }


        private Dictionary<string,string> GetNodeInfo(Obbera.Framework.Archive.BL.Interfaces.IArchiveNode frameworkNode)
        {
            var ret = new Dictionary<string, string>();
            _log.Info("==================================================================");
            _log.Info("Data for node " + frameworkNode.Name);

            var nodes = new List<IArchiveNode>();
            nodes.Add(frameworkNode);
            // The viewer parameter gets a list holding only this node.
            var infoGetter = new MeasurementViewerParameter(_explorer, nodes, _programType, Configuration);
            infoGetter.AquaintWithProtocolManager(ProtocolManager);
            // This call order fills ProtocolManager.Protocol with this node's data, which the
            // write methods read afterwards.
            infoGetter.AddDataToProtocol();

            var measurementParent = frameworkNode.Parent;
            var showroomNode = (IArchiveNode)null;
            var projectNode = (IArchiveNode) null;

            // The project node is the node's great-grandparent; it stays null if the chain of
            // parents is shorter.
            if (measurementParent != null && measurementParent.Parent != null)
            {
                showroomNode = measurementParent.Parent;
            }
            if (showroomNode != null && showroomNode.Parent != null)
            {
                projectNode = showroomNode.Parent;
            }

            var rootNodeTypeName = Base.StructureDescription.Converter.TypeToString(Base.StructureDescription.NodeType.RootNode);
            foreach (var kvp in infoGetter.AdditionalMeasurementInfo.Groups)
            {
                _log.Info("------------------------------------------------------------------------");
                foreach (var kvpDetails in kvp.Value)
                {
                    // Builds "GROUP.DETAIL" in upper case with prefixes stripped, e.g. group
                    // "Archive.MeasuringPoint" and detail "Geometry" give
                    // "MEASURINGPOINT.GEOMETRY".
                    var key = string.Format("{0}.{1}", GetIdentifierWithoutPrefix(kvp.Key), GetIdentifierWithoutPrefix(kvpDetails.Key)).ToUpperInvariant();
                    var value = GetIdentifierWithoutPrefix(kvpDetails.Value);
                    var specialNodeType =
                        Base.StructureDescription.Converter.StringToNodeType(kvpDetails.Key);
                    var specialAttributeType = Base.StructureDescription.Converter.StringToStringAttributeType(kvpDetails.Key);
                    // In the root node group, a detail naming a node type gets the project's name,
                    // and a detail naming a string attribute gets that attribute read from the
                    // project node.
                    if (kvp.Key == rootNodeTypeName && projectNode != null)
                    {
                        if (specialNodeType != Base.StructureDescription.NodeType.Unknown)
                        {
                            value = projectNode.Name;
                        }
                        else if (specialAttributeType != Base.StructureDescription.StringAttributeType.Unknown)
                        {
                            value = Convert.ToString(_explorer.ExplorerDescription.GetStringValue(projectNode,Base.StructureDescription.NodeType.RootNode,specialAttributeType));
                        }
                    }
                    // A key seen again in a later group replaces the earlier value.
                    ret[key] = value;
                    _log.InfoFormat("    {0} = {1}", key, value);
                }
            }
            return ret;
        }

        /// <summary>
        /// Enums, and strings containing "Archive." or "Enum.", are cut to the text after their
        /// last dot, e.g. "Enum.Geometry.Circle" gives "Circle". Other values are only converted
        /// with the invariant culture, and null gives an empty string.
        /// </summary>
        private string GetIdentifierWithoutPrefix(object fullIdentifier)
        {
            var ret = Convert.ToString(fullIdentifier, System.Globalization.CultureInfo.InvariantCulture);
            if (fullIdentifier is Enum || fullIdentifier is string && ((fullIdentifier as string).Contains("Archive.") || (fullIdentifier as string).Contains("Enum.")))
            {
                var lastDot = ret.LastIndexOf('.');
                if (lastDot >= 0)
                {
                    ret = ret.Substring(lastDot + 1);
                }
            }
            return ret;
        }
        #endregion



        #region ICommandDescription Members

        /// <summary>
        /// Icon key, looked up among the theme resources per ImageResourceType.
        /// </summary>
        public string Image
        {
            get
            {
                return "SymbolBarExportMessungExcel";
            }
        }

        public ResourceType ImageResourceType
        {
            get
            {
                return ResourceType.Theme;
            }
        }

        /// <summary>
        /// Text and ToolTip return the same resource key.
        /// </summary>
        public string Text
        {
            get
            {
                return "Button.Explorer.ExportMeasurementsExcel";
            }
        }

        public string ToolTip
        {
            get
            {
                return "Button.Explorer.ExportMeasurementsExcel";
            }
        }

        #endregion
    }
}
