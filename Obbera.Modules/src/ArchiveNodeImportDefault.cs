/*
 * Creates archive nodes from spreadsheet workbooks. Each sheet whose name parses as a NodeType
 * lists nodes of that type, and each node hangs under the given parent or under a node made from
 * an earlier row. Import walks files, then sheets, then rows, and creates each node through the
 * node description for its type. ReadNodeValues then fills the node's parameters, using the header
 * row to choose each column's parameter kind and key. Every problem goes through AddError into
 * _errorMessages, with AddressToString giving the cell address. If any messages remain at the end,
 * the user may have them written to error.txt and opened.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Infragistics.Documents.Excel;
using Obbera.Base;
using Obbera.Base.StructureDescription;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Modules.Interfaces;
using Enum = System.Enum;

namespace Obbera.Modules
{
    public class ArchiveNodeImportDefault : IArchiveNodeImport
    {
        #region Const

        /// <summary>
        /// Sheet layout: column A holds the row id, B the node name, C the parent id, and values
        /// start at column D. Row index 0 is the header row.
        /// </summary>
        private const int COLUMN_ID = 0;
        private const int COLUMN_Name = 1;
        private const int COLUMN_Parent = 2;
        private const int COLUMN_Beginning_Of_Values = 3;

        #endregion Const

        #region Field

        /// <summary>
        /// Messages for one Import call, cleared at its start, each stored as "number: text".
        /// </summary>
        private List<String> _errorMessages;

        #endregion Field

        #region Property

        public System.Resources.ResourceManager ResourceManager { get; set; }

        public IArchiveExplorer ArchiveExplorer { get; set; }

        #endregion Property

        #region Constructor

        public ArchiveNodeImportDefault(IArchiveExplorer explorer, System.Resources.ResourceManager rm)
        {
            ArchiveExplorer = explorer;
            ResourceManager = rm;
            _errorMessages = new List<string>();
        }

        /// <summary>
        /// Leaves ArchiveExplorer and ResourceManager null. Import reads both (node descriptions,
        /// message texts and the dialog), so they must be assigned before it runs.
        /// </summary>
        public ArchiveNodeImportDefault()
        {
            ArchiveExplorer = null;
            ResourceManager = null;
            _errorMessages = new List<string>();
        }

        #endregion Constructor

        #region Method

        /// <summary>
        /// Nodes made from rows are kept per workbook by their column-A id, so a parent id only
        /// resolves to a row of the same workbook read earlier (an earlier sheet or an earlier
        /// row).
        /// </summary>
        public void Import(IArchiveNode nodeParent, string[] fileNames)
        {
            // Counts sheets rejected for a bad name or a failed node creation. Sheets whose Index
            // is not above this count skip the parent-id check and attach to nodeParent. With no
            // rejections only sheet 0 does so; after one rejection sheet 1 does as well.
            int errorProbablyInTemplateCount = 0;
            string pathErrorMessages = string.Empty;

            _errorMessages.Clear();

            foreach (string file_path in fileNames)
            {
                // Recomputed for every file, so the report lands in the folder of the last file in
                // fileNames.
                pathErrorMessages = Path.Combine(Directory.GetParent(file_path).FullName, "error.txt");

                if (!File.Exists(file_path))
                {
                    AddError(24017, file_path);
                    continue;
                }

                Workbook workbook;
                try
                {
                    // Only IOException is reported as message 24018; any other exception from Load
                    // leaves this method.
                    workbook = Workbook.Load(file_path);
                }
                catch (IOException)
                {
                    AddError(24018, file_path);
                    continue;
                }

                Dictionary<string, IArchiveNode> createdNodes = new Dictionary<string, IArchiveNode>();
                errorProbablyInTemplateCount = 0;
                foreach (Worksheet worksheet in workbook.Worksheets)
                {
                    int iRow;
                    string parentID;
                    IArchiveNode parent;
                    string ID;
                    bool isWorkSheetNameValid;
                    NodeType nodeType;
                    bool isValid;
                    string worksheetName = worksheet.Name;

                    // A sheet name cannot hold the full enum name (Excel caps sheet names at 31
                    // characters), so any name starting with "Turbulence" is mapped to it.
                    if (worksheetName.StartsWith("Turbulence"))
                    {
                        worksheetName = "TurbulenceIntensityMeasurementFolder";
                    }
                    isWorkSheetNameValid = Enum.TryParse(worksheetName, out nodeType) && Enum.IsDefined(typeof(NodeType), nodeType);

                    if (isWorkSheetNameValid)
                    {
                        // Rows start after the header row and end at the first row whose id cell
                        // is empty.
                        iRow = 1;
                        ID = worksheet.CellToString(iRow, COLUMN_ID);

                        while (ID != string.Empty)
                        {
                            isValid = true;
                            // A repeated id is reported as 24014 and its row is skipped; the first
                            // row with that id stays in effect.
                            if (!createdNodes.ContainsKey(ID))
                            {
                                //Check if valid parent id
                                parent = nodeParent;
                                // An empty parent id (24016) or one not yet created (24015) skips
                                // the row, but later rows of the sheet are still read.
                                if (worksheet.Index > errorProbablyInTemplateCount)
                                {
                                    parentID = worksheet.CellToString(iRow, COLUMN_Parent);
                                    if (parentID == string.Empty)
                                    {
                                        AddError(24016, "'" + ID + "' in" + AddressToString(worksheet, iRow, COLUMN_Parent));
                                        isValid = false;
                                    }
                                    else if (createdNodes.ContainsKey(parentID))
                                    {
                                        parent = createdNodes[parentID];
                                    }
                                    else
                                    {
                                        AddError(24015, "'" + parentID + "' in " + AddressToString(worksheet, iRow, COLUMN_Parent));
                                        isValid = false;
                                    }
                                }

                                if (isValid)
                                {
                                    bool nodeCreated = false;
                                    try
                                    {
                                        // Registered in createdNodes before the name and values
                                        // are read, so later rows can use it as parent even if
                                        // some of its values fail.
                                        IArchiveNode newNode = parent.CreateChild(ArchiveExplorer.PcExplorer.ExplorerDescription.ObberaArchiveNodeDescriptions[nodeType].FrameworkNodeDescription);
                                        nodeCreated = true;
                                        createdNodes.Add(ID, newNode);

                                        newNode.Name = worksheet.CellToString(iRow, COLUMN_Name);
                                        ReadNodeValues(newNode, worksheet, iRow, nodeType);
                                    }
                                    catch (ArgumentException ae)
                                    {
                                        // An ArgumentException from CreateChild means this node
                                        // type cannot sit under that parent. It is reported as
                                        // 24024, counted as a rejected sheet, and the rest of the
                                        // sheet is dropped. Exceptions thrown after creation are
                                        // passed on.
                                        if (!nodeCreated)
                                        {
                                            AddError(24024, nodeType.ToString() + "@" + parent.DescriptionName.Replace("Enum.Archive.KlimaNode.", string.Empty));
                                            errorProbablyInTemplateCount++;
                                            break;
                                        }
                                        throw ae;
                                    }
                                }
                            }
                            else
                            {
                                AddError(24014, "'" + ID + "' in " + AddressToString(worksheet, iRow, COLUMN_ID));
                            }

                            iRow++;
                            ID = worksheet.CellToString(iRow, COLUMN_ID);
                        }
                    }
                    else
                    {
                        errorProbablyInTemplateCount++;
                        AddError(24013, "'" + worksheet.Name + "'");
                    }
                }
            }

            if (_errorMessages.Count > 0)
            {
                // The file is written and opened only when ShowYesNo returns 0.
                if (ErrorBox.ShowYesNo(ResourceManager, 30015) == 0)
                {
                    if (File.Exists(pathErrorMessages))
                    {
                        try
                        {
                            File.Delete(pathErrorMessages);
                        }
                        catch (IOException)
                        {
                            // If the old report cannot be deleted, the new one is written as
                            // error1.txt beside it.
                            pathErrorMessages = pathErrorMessages.Replace(".txt", "1.txt");
                        }
                    }
                    File.WriteAllLines(pathErrorMessages, _errorMessages.ToArray());
                    // Opens the report with the program registered for .txt files.
                    Process.Start(pathErrorMessages);
                }
            }
        }

        /// <summary>
        /// Looks up the text "Error.&lt;number&gt;" and puts parameter in place of every '#'. A
        /// missing text becomes "unknown error &lt;number&gt;", so each message still carries its
        /// number.
        /// </summary>
        private void AddError(int number, string parameter)
        {
            string message = Localize.GetText(ResourceManager, "Error." + number);
            if (message == String.Empty)
            {
                message = "unknown error " + number;
            }
            _errorMessages.Add(number + ": " + message.Replace("#", parameter));
        }

        /// <summary>
        /// Header cells of row 0 are read from column D rightwards and stop at the first empty one.
        /// Each header has the form "Kind.Name", where Kind picks the parameter type and the whole
        /// text picks the parameter.
        /// </summary>
        private void ReadNodeValues(IArchiveNode newNode, Worksheet ws, int iRow, NodeType nodeType)
        {
            int iCol = COLUMN_Beginning_Of_Values;
            string nodeValue = ws.CellToString(COLUMN_ID, iCol).Trim();

            while (nodeValue != string.Empty)
            {
                bool nodeValueIncluded = true;

                //Check if is is a parameter
                int iPositionOfDot = nodeValue.IndexOf(".");
                // A header without a dot is reported once per row as 24023. Its column is skipped,
                // and so is any cell whose value is null.
                if (iPositionOfDot == -1)
                {
                    AddError(24023, nodeValue + " in " + AddressToString(ws, 0, iCol));
                    nodeValueIncluded = false;
                }

                //Null can interfer with DBNull
                if (ws.Rows[iRow].Cells[iCol].Value == null)
                {
                    nodeValueIncluded = false;
                }

                if (nodeValueIncluded)
                {
                    var desc = ArchiveExplorer.PcExplorer.ExplorerDescription.ObberaArchiveNodeDescriptions[nodeType];

                    // For example, header "FloatAttribute.X" gives kind "FloatAttribute" and key
                    // "Enum.Archive.Klima.FloatAttribute.X"; any "Kfactor" in the key is written
                    // as "KFactor".
                    string key = "Enum.Archive.Klima." + nodeValue;
                    string parameterType = nodeValue.Substring(0, iPositionOfDot);
                    key = key.Replace("Kfactor", "KFactor");

                    try
                    {
                        switch (parameterType)
                        {
                            case "StringAttribute":
                                IStringParameter stringParameter = newNode.GetParameter(desc.StringParameters.ObberaFrameworkParameters[key]);
                                stringParameter.Value = ws.CellToString(iRow, iCol);
                                break;
                            case "FloatAttribute":
                                IFloatParameter floatParameter = newNode.GetParameter(desc.FloatParameters.ObberaFrameworkParameters[key]);
                                // Numeric cells arrive as double. A value outside Min..Max is
                                // reported as 24022 with the range, and a non-number as 24019; the
                                // parameter keeps its old value in both cases.
                                if (ws.Rows[iRow].Cells[iCol].Value is double)
                                {
                                    float value = (float)((double)ws.Rows[iRow].Cells[iCol].Value);
                                    if (value >= floatParameter.Min && value <= floatParameter.Max)
                                    {
                                        floatParameter.Value = value;
                                    }
                                    else
                                    {
                                        AddError(24022, AddressToString(ws, iRow, iCol) + " (" + floatParameter.Min + "-" + floatParameter.Max + ")");
                                    }
                                }
                                else
                                {
                                    AddError(24019, AddressToString(ws, iRow, iCol));
                                }
                                break;
                            case "IntegerAttribute":
                                IIntParameter intParameter = newNode.GetParameter(desc.IntegerParameters.ObberaFrameworkParameters[key]);
                                if (ws.Rows[iRow].Cells[iCol].Value is double)
                                {
                                    // The cast drops the fraction before the range check, so 4.9
                                    // is stored as 4.
                                    int value = (int)(double)ws.Rows[iRow].Cells[iCol].Value;
                                    if (value >= intParameter.Min && value <= intParameter.Max)
                                    {
                                        intParameter.Value = value;
                                    }
                                    else
                                    {
                                        AddError(24022, AddressToString(ws, iRow, iCol) + " (" + intParameter.Min + "-" + intParameter.Max + ")");
                                    }
                                }
                                else
                                {
                                    AddError(24019, AddressToString(ws, iRow, iCol));
                                }
                                break;
                            case "LongAttribute":
                                ILongParameter longParameter = newNode.GetParameter(desc.LongParameters.ObberaFrameworkParameters[key]);
                                if (ws.Rows[iRow].Cells[iCol].Value is double)
                                {
                                    long value = (long)((double)ws.Rows[iRow].Cells[iCol].Value);
                                    if (value >= longParameter.Min && value <= longParameter.Max)
                                    {
                                        longParameter.Value = value;
                                    }
                                    else
                                    {
                                        AddError(24022, AddressToString(ws, iRow, iCol) + " (" + longParameter.Min + "-" + longParameter.Max + ")");
                                    }
                                }
                                else
                                {
                                    AddError(24019, AddressToString(ws, iRow, iCol));
                                }
                                break;
                            case "DateTimeAttribute":
                                IDateTimeParameter dateTimeParameter = newNode.GetParameter(desc.DateTimeParameters.ObberaFrameworkParameters[key]);
                                if (ws.Rows[iRow].Cells[iCol].Value is double)
                                {
                                    // The cell's double is read as an OLE Automation date, the
                                    // form Excel uses for date cells.
                                    DateTime dateValue;
                                    try
                                    {
                                        dateValue = DateTime.FromOADate((double)ws.Rows[iRow].Cells[iCol].Value);
                                    }
                                    catch (ArgumentException)
                                    {
                                        AddError(24019, AddressToString(ws, iRow, iCol) + ws.Rows[iRow].Cells[iCol].Value);
                                        break;
                                    }
                                    dateTimeParameter.Value = dateValue;
                                }
                                else
                                {
                                    AddError(24019, AddressToString(ws, iRow, iCol) + ws.Rows[iRow].Cells[iCol].Value);
                                }
                                break;
                            case "BoolAttribute":
                                IBoolParameter boolParameter = newNode.GetParameter(desc.BoolParameters.ObberaFrameworkParameters[key]);
                                if (ws.Rows[iRow].Cells[iCol].Value is bool)
                                {
                                    boolParameter.Value = (bool)ws.Rows[iRow].Cells[iCol].Value;
                                }
                                else
                                {
                                    AddError(24019, AddressToString(ws, iRow, iCol) + ws.Rows[iRow].Cells[iCol].Value + GetType());
                                }
                                break;
                            // Enum columns are accepted but set nothing.
                            case "EnumAttribute":
                                break;
                        }
                    }
                    catch (KeyNotFoundException)
                    {
                        // The key is not among the parameters the node description lists for that
                        // kind.
                        AddError(24020, key + " in " + AddressToString(ws, iRow, iCol));
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        // Reports the cell value with its address.
                        AddError(24021, ws.Rows[iRow].Cells[iCol].Value.ToString() + " in " + AddressToString(ws, iRow, iCol));
                    }
                }

                iCol++;
                nodeValue = ws.CellToString(COLUMN_ID, iCol).Trim();
            }
        }

        /// <summary>
        /// Turns zero-based indices into an address like "Sheet!AB1". Column 27 gives modulo 1, so
        /// the prefix is 'A', the rest is 1 ('B'), and row 0 prints as 1. Columns below 26 get no
        /// prefix.
        /// </summary>
        private static string AddressToString(Worksheet ws, int iRow, int iCol)
        {
            int modulo = iCol / 26;
            string moduloString = string.Empty;

            if (modulo > 0)
            {
                moduloString = ((char)('A' + modulo - 1)).ToString();
                iCol = iCol - modulo * 26;
            }

            return ws.Name + "!" + moduloString + (char)('A' + iCol) + (iRow + 1 /*starts with 0*/);
        }

        #endregion Method
    }
}
