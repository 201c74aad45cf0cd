/*
 * Keeps measurement-manager files, opened and created through WMmgr, in step with archive tree
 * nodes. The node type, taken from the node description's name, decides which file class is made
 * or edited: location, measurement point, program, folder or copied protocol. Attribute values
 * come from the tree description through a family of typed helpers, which fall back to the file's
 * current value when an attribute is missing or out of range. Each file object is closed and
 * disposed in the same method that obtained it, and ModifyWMmFile marks the node Changed once its
 * file has been updated.
 */
using System;
using Common.Logging;
using Obbera.Base.StructureDescription;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.Framework.Archive.DA;
using wrapmmgr;
using System.IO;
using Obbera.BusinessObjects.Archive;
using Obbera.Library.Measurement;
using NValidate.Framework;

namespace ElnoRex.Soldalin
{
    public static class FileProtocolFromNodeConverter
    {
        /// <summary>
        /// Rewrites the stored file at currentPath from the node's name and attributes. Nothing
        /// happens, and the node keeps its Modification state, when archiveNodeData is null, when
        /// Open returns anything but 0, or when Open hands back no file object.
        /// </summary>
        public static void ModifyWMmFile(IObberaArchiveTreeDescription treeDescription, ArchiveNodeData archiveNodeData, String currentPath)
        {
            WMmFile wmmFile;
            if (archiveNodeData != null && WMmgr.Open(out wmmFile, currentPath) == 0)
            {
                if (wmmFile != null)
                {
                    // Close and Dispose follow the edit, and only then is the node marked Changed,
                    // so an exception thrown inside ModifyWMmFileInfo leaves the node unmarked.
                    ModifyWMmFileInfo(treeDescription, archiveNodeData, wmmFile, currentPath);
                    wmmFile.Close();
                    wmmFile.Dispose();
                    archiveNodeData.Modification = ModificationData.Changed;
                }
            }
        }

        /// <summary>
        /// Only location, measurement point and program nodes carry editable file data. For any
        /// other node type, or for a file whose class does not match its node type, only the long
        /// name is changed.
        /// </summary>
        private static void ModifyWMmFileInfo(IObberaArchiveTreeDescription treeDescription, ArchiveNodeData archiveNodeData, WMmFile wmmFile, String currentPath)
        {
            NodeType nodetype = Converter.StringToNodeType(archiveNodeData.Description.Name);

            // A null, empty or blank node name leaves the file's long name as it was.
            if (!String.IsNullOrWhiteSpace(archiveNodeData.Name))
                wmmFile.LongName = archiveNodeData.Name;

            switch (nodetype)
            {
                case NodeType.LocationNode:
                    if (wmmFile is WMmLocation)
                    {
                        SetFileInfoInWMmLocation(treeDescription, archiveNodeData, nodetype, (wmmFile as WMmLocation));
                    }
                    break;
                case NodeType.MeasurementPointNode:
                    if (wmmFile is WMmPoint)
                    {
                        SetFileInfoInWMmPoint(treeDescription, archiveNodeData, nodetype, (wmmFile as WMmPoint));
                    }
                    break;
                case NodeType.ProgramNode:
                    if (wmmFile is WMmProg)
                    {
                        SetFileInfoInWMmProg(archiveNodeData, treeDescription, nodetype, (wmmFile as WMmProg));
                    }
                    break;
            }
        }

        /// <summary>
        /// Only an existing path is logged and passed to WMmgr.Delete, so a missing file is skipped
        /// without a log entry or an error.
        /// </summary>
        public static void DeleteWMmFile(String path)
        {
            if (System.IO.File.Exists(path))
            {
                Log.Info("Soldalin.FileProtocolFromNodeConverter: deleting file " + path);
                WMmgr.Delete(path);
            }
        }

        /// <summary>
        /// Makes sure a folder file exists at exactly fullArgFilePath, and returns true at once if
        /// it already does. Otherwise WMmgr adds a folder named after the file in the same
        /// directory, and that folder's file and its companion directory are then moved to the
        /// requested names.
        /// </summary>
        public static bool CreateSyncOrRoot(String fullArgFilePath)
        {
            if (System.IO.File.Exists(fullArgFilePath))
                return true;

            // For "C:\Data\Sync.arg", the folder is added in "C:\Data" under the name "Sync".
            String currentPath = Path.GetDirectoryName(fullArgFilePath);
            String nodeName = Path.GetFileNameWithoutExtension(fullArgFilePath);

            WMmFolder folder;
            WMmgr.AddFolder(currentPath, nodeName, out folder);
            String full_name;
            using (folder)
            {
                // The created file's path is read inside the using block, while the folder object
                // is still alive.
                full_name = GetPathFromFileInfo(folder);
            }

            // An empty path means no created folder was reported, so nothing is moved and the
            // final existence check decides the result.
            if (!String.IsNullOrWhiteSpace(full_name))
            {
                System.IO.File.Move(full_name, fullArgFilePath);

                // The companion directory sits beside the file and has the file's name without its
                // extension. A created "C:\Data\F1.arg" has the directory "C:\Data\F1", which is
                // moved to "C:\Data\Sync" to match the renamed file.
                String oldDirPath = Path.Combine(Path.GetDirectoryName(full_name), Path.GetFileNameWithoutExtension(full_name));
                String newDirPath = Path.Combine(currentPath, nodeName);
                System.IO.Directory.Move(oldDirPath, newDirPath);
            }
            // The result is read from the disk after the moves, so it reflects what actually
            // exists there.
            return System.IO.File.Exists(fullArgFilePath);
        }

        /// <summary>
        /// Returns the path of the file that represents the node. A source path from PathToPmd, or
        /// else from PathToPmdFile, that is not an .arg file is returned unchanged and nothing is
        /// created. Otherwise a new file is made in currentPath according to the node type, and an
        /// empty string comes back for node types that create nothing.
        /// </summary>
        public static String CreateWMmFileFromArchiveNodeData(IObberaArchiveTreeDescription treeDescription, ArchiveNodeData archiveNodeData, String currentPath)
        {
            NodeType nodetype = Converter.StringToNodeType(archiveNodeData.Description.Name);
            String pathToFile = treeDescription.GetValue(archiveNodeData, nodetype, StringAttributeType.PathToPmd);
            
            if (String.IsNullOrWhiteSpace(pathToFile))
                pathToFile = treeDescription.GetValue(archiveNodeData, nodetype, StringAttributeType.PathToPmdFile);

            if (!String.IsNullOrWhiteSpace(pathToFile))
            {
                // ToUpperInvariant makes the test case-insensitive, so ".arg", ".Arg" and ".ARG"
                // all go on to creation.
                String checkPath = Path.GetExtension(pathToFile).ToUpperInvariant();
                if (checkPath != ".ARG")
                {
                    return pathToFile;
                }
            }

            // pathToFile may still be empty here when neither attribute was set, and it is passed
            // to the WMmgr calls below as it is.
            String nodeName = archiveNodeData.Name;
            String fullName = String.Empty;
            switch (nodetype)
            {
                // Protocol-type nodes are copied from pathToFile into currentPath, and the path of
                // the copy is returned.
                case NodeType.EventNode:
                case NodeType.InfoNode:
                case NodeType.InfoQAProtocolNode:
                case NodeType.ValuesNode:
                case NodeType.ValuesRecoNode:
                case NodeType.ValuesNodeWithLimit:
                case NodeType.ValuesReducedNode:
                case NodeType.ValuesNode30min:
                case NodeType.ValuesNode24h:
                    WMmFileProtocolBase wmmFileProtocol;
                    WMmgr.CopyProtocol(pathToFile, currentPath, out wmmFileProtocol);
                    fullName = GetPathFromFileInfo(wmmFileProtocol);
                    if (wmmFileProtocol != null)
                    {
                        wmmFileProtocol.Close();
                        wmmFileProtocol.Dispose();
                    }
                    break;
                case NodeType.FolderNode:
                    WMmFolder foldertmp = null;
                    WMmgr.AddFolder(pathToFile, currentPath, nodeName, ref foldertmp);
                    fullName = GetPathFromFileInfo(foldertmp);
                    if (foldertmp != null)
                    {
                        foldertmp.Close();
                        foldertmp.Dispose();
                    }
                    break;
                case NodeType.LocationNode:
                    WMmLocation tmpFile = null;
                    WMmgr.AddLocation(pathToFile, currentPath, nodeName, ref tmpFile);
                    // Location, point and program files get their data written from the node
                    // attributes before their path is read and they are closed.
                    if (tmpFile != null)
                        SetFileInfoInWMmLocation(treeDescription, archiveNodeData, nodetype, tmpFile);
                    fullName = GetPathFromFileInfo(tmpFile);
                    if (tmpFile != null)
                    {
                        tmpFile.Close();
                        tmpFile.Dispose();
                    }
                    break;
                case NodeType.MeasurementPointNode:
                    WMmPoint point = null;
                    // When no file exists at pathToFile, the point is added from currentPath and
                    // nodeName only. When one exists, the overload that also takes pathToFile is
                    // used.
                    if (!File.Exists(pathToFile))
                    {
                        WMmgr.AddPoint(currentPath, nodeName, ref point);
                    }
                    else
                    {
                        WMmgr.AddPoint(pathToFile, currentPath, nodeName, ref point);
                    }
                    if (point != null)
                        SetFileInfoInWMmPoint(treeDescription, archiveNodeData, nodetype, point);
                    fullName = GetPathFromFileInfo(point);
                    if (point != null)
                    {
                        point.Close();
                        point.Dispose();
                    }
                    break;
                case NodeType.ProgramNode:
                    WMmProg prog = null;
                    WMmgr.AddProg(pathToFile, currentPath, nodeName, ref prog);
                    if (prog != null)
                        SetFileInfoInWMmProg(archiveNodeData, treeDescription, nodetype, prog);
                    fullName = GetPathFromFileInfo(prog);
                    if (prog != null)
                    {
                        prog.Close();
                        prog.Dispose();
                    }
                    break;
                // These node types, and any other value, create no file, so fullName stays empty.
                case NodeType.PmdNode:
                case NodeType.DataStorageRoot:
                case NodeType.PresetValuesRoot:
                case NodeType.TemplateIAQ:
                case NodeType.TemplateRH:
                case NodeType.TemplateCO2:
                case NodeType.TemplateTC:
                case NodeType.TemplateIAQPointNode:
                case NodeType.TemplateRHPointNode:
                case NodeType.TemplateCO2PointNode:
                case NodeType.TemplateTCPointNode:
                case NodeType.Unknown:
                default:
                    break;

            }
            return fullName;
        }

        /// <summary>
        /// Returns the Filepath of the file's info entry, or an empty string for a null file. The
        /// using block disposes the given object when the block ends.
        /// </summary>
        private static String GetPathFromFileInfo(WMmFile wmmFile)
        {
            String fullName = String.Empty;
            if (wmmFile != null)
            {
                WMmFileInfoEntry newFileInfo;
                using (WMmFile tempFile = wmmFile)
                {
                    wmmFile.GetFileInfo(out newFileInfo);
                    fullName = newFileInfo.Filepath;
                }
            }
            return fullName;
        }

        /// <summary>
        /// Each address field takes the node's string attribute when there is one. A null attribute
        /// keeps the field's current text, while an empty string replaces it.
        /// </summary>
        private static void SetFileInfoInWMmLocation(IObberaArchiveTreeDescription treeDescription, ArchiveNodeData nodeData, NodeType nodetype, WMmLocation file)
        {
            NValidate.Framework.Demand.That(nodeData, "nodeData").IsNotNull();

            using (_WMEASLOCATIONDATA LocationInfo = file.LocationData)
            {
                LocationInfo.ucszStreet = SetFileInfoFromArchiveNodeParam(treeDescription, nodeData, nodetype, StringAttributeType.ARG_Location_Street, LocationInfo.ucszStreet);
                LocationInfo.ucszPostalCode = SetFileInfoFromArchiveNodeParam(treeDescription, nodeData, nodetype, StringAttributeType.ARG_Location_Postalcode, LocationInfo.ucszPostalCode);
                LocationInfo.ucszCity = SetFileInfoFromArchiveNodeParam(treeDescription, nodeData, nodetype, StringAttributeType.ARG_Location_City, LocationInfo.ucszCity);
                LocationInfo.ucszContact = SetFileInfoFromArchiveNodeParam(treeDescription, nodeData, nodetype, StringAttributeType.ARG_Location_Contact, LocationInfo.ucszContact);
                LocationInfo.ucszOrderNumber = SetFileInfoFromArchiveNodeParam(treeDescription, nodeData, nodetype, StringAttributeType.ARG_Location_OrderNumber, LocationInfo.ucszOrderNumber);
                // The edited data is assigned back to file.LocationData inside the using block,
                // before the data object is disposed.
                file.LocationData = LocationInfo;
            }
        }

        /// <summary>
        /// Copies the measure flags and the numeric point values from the node attributes, with the
        /// bool flags stored as the bytes 1 and 0.
        /// </summary>
        private static void SetFileInfoInWMmPoint(IObberaArchiveTreeDescription treeDescription, ArchiveNodeData nodeData, NodeType nodetype, WMmPoint file)
        {
            NValidate.Framework.Demand.That(nodeData, "nodeData").IsNotNull();

            using (_WMEASPOINTDATA pointData = file.PointData)
            {
                pointData.bTemperatureMeasured = SetFileInfoFromArchiveNodeParam(treeDescription, nodeData, nodetype, BoolAttributeType.ARG_Point_MeasureT, pointData.bTemperatureMeasured);
                pointData.bHumidityMeasured = SetFileInfoFromArchiveNodeParam(treeDescription, nodeData, nodetype, BoolAttributeType.ARG_Point_MeasureRH, pointData.bHumidityMeasured);
                pointData.bPressureMeasured = SetFileInfoFromArchiveNodeParam(treeDescription, nodeData, nodetype, BoolAttributeType.ARG_Point_MeasureP, pointData.bPressureMeasured);
                pointData.fTemperatureValue = SetFileInfoFromArchiveNodeParam(treeDescription, nodeData, nodetype, FloatAttributeType.ARG_Point_T, pointData.fTemperatureValue);
                pointData.fHumidityValue = SetFileInfoFromArchiveNodeParam(treeDescription, nodeData, nodetype, FloatAttributeType.ARG_Point_RH, pointData.fHumidityValue);
                pointData.fPressureValue = SetFileInfoFromArchiveNodeParam(treeDescription, nodeData, nodetype, FloatAttributeType.ARG_Point_P, pointData.fPressureValue);
                pointData.fFlowRateCorrectionFactorValue = SetFileInfoFromArchiveNodeParam(treeDescription, nodeData, nodetype, FloatAttributeType.ARG_Point_FlowRateCorrectionFactor, pointData.fFlowRateCorrectionFactorValue);
                pointData.fPitotFactorValue = SetFileInfoFromArchiveNodeParam(treeDescription, nodeData, nodetype, FloatAttributeType.ARG_Point_PitotFactor, pointData.fPitotFactorValue);
                pointData.fGeometryDiameterValue = SetFileInfoFromArchiveNodeParam(treeDescription, nodeData, nodetype, FloatAttributeType.ARG_Point_GeometryDiameter, pointData.fGeometryDiameterValue);
                pointData.fGeometryRectangleAValue = SetFileInfoFromArchiveNodeParam(treeDescription, nodeData, nodetype, FloatAttributeType.ARG_Point_GeometryRectangleA, pointData.fGeometryRectangleAValue);
                pointData.fGeometryRectangleBValue = SetFileInfoFromArchiveNodeParam(treeDescription, nodeData, nodetype, FloatAttributeType.ARG_Point_GeometryRectangleB, pointData.fGeometryRectangleBValue);
                pointData.fPowerValue = SetFileInfoFromArchiveNodeParam(treeDescription, nodeData, nodetype, FloatAttributeType.ARG_Point_Power, pointData.fPowerValue);
                pointData.eGeometry = SetFileInfoFromArchiveNodeParam(treeDescription, nodeData, nodetype, IntegerAttributeType.ARG_Point_GeometryType, pointData.eGeometry);

                // The geometry read from ARG_Point_GeometryType is always replaced here by one
                // derived from the sizes. A positive diameter gives 0, two positive rectangle
                // sides give 2, and anything else gives 1. For example, diameter 0 with sides 0.3
                // and 0.2 gives 2, and diameter 0.1 gives 0 whatever the sides are.
                if (pointData.fGeometryDiameterValue > 0.0f)
                    pointData.eGeometry = 0;
                else if (pointData.fGeometryRectangleAValue > 0.0f && pointData.fGeometryRectangleBValue > 0.0f)
                    pointData.eGeometry = 2;
                else
                    pointData.eGeometry = 1;
                file.PointData = pointData;
            }
        }

        /// <summary>
        /// Declared as an extension method on ArchiveNodeData, but called with all its arguments in
        /// order. It copies the program mode, the start and stop criteria and times, the measure
        /// interval, the record count and the duration.
        /// </summary>
        private static void SetFileInfoInWMmProg(this ArchiveNodeData nodeData, IObberaArchiveTreeDescription treeDescription, NodeType nodetype, WMmProg file)
        {
            NValidate.Framework.Demand.That(nodeData, "nodeData").IsNotNull();

            using (_WMEASPROGDATA progData = file.ProgData)
            {
                //program setting
                progData.eMeasProgType = SetFileInfoFromArchiveNodeParam(treeDescription, nodeData, nodetype, IntegerAttributeType.ARG_Program_Measmode, progData.eMeasProgType);
                progData.eMeasStartCriteria = SetFileInfoFromArchiveNodeParam(treeDescription, nodeData, nodetype, IntegerAttributeType.ARG_Program_Startmode, progData.eMeasStartCriteria);
                progData.eMeasEndCriteria = SetFileInfoFromArchiveNodeParam(treeDescription, nodeData, nodetype, IntegerAttributeType.ARG_Program_Stopmode, progData.eMeasEndCriteria);
                progData.dwMeasRate = SetFileInfoFromArchiveNodeParam(treeDescription, nodeData, nodetype, LongAttributeType.ARG_Program_MeasInterval, progData.dwMeasRate);
                progData.tEndTime = SetFileInfoFromArchiveNodeParam(treeDescription, nodeData, nodetype, DateTimeAttributeType.ARG_Program_Stoptime, progData.tEndTime);
                progData.tStartTime = SetFileInfoFromArchiveNodeParam(treeDescription, nodeData, nodetype, DateTimeAttributeType.ARG_Program_Starttime, progData.tStartTime);
                progData.dwNumRecords = SetFileInfoFromArchiveNodeParam(treeDescription, nodeData, nodetype, LongAttributeType.ARG_Program_Nummea, progData.dwNumRecords);
                progData.dwDuration = SetFileInfoFromArchiveNodeParam(treeDescription, nodeData, nodetype, LongAttributeType.ARG_Program_Duration, progData.dwDuration);
                file.ProgData = progData;
            }
        }

        /// <summary>
        /// Each overload below returns the tree's attribute value converted to the field's type, or
        /// returns val unchanged when the attribute is missing or does not fit, calling
        /// InvalidValue on that fallback path. Here the long must lie in 0..4294967295, so -1 or
        /// 4294967296 keeps the old value.
        /// </summary>
        private static uint SetFileInfoFromArchiveNodeParam(IObberaArchiveTreeDescription treeDescription, ArchiveNodeData nodeData, NodeType nodetype, LongAttributeType atributeType, uint val)
        {
            long? attribute = treeDescription.GetValue(nodeData, nodetype, atributeType);
            if (attribute.HasValue && attribute >= 0 && attribute <= uint.MaxValue)
            {
                return Convert.ToUInt32(attribute.Value);
            }
            InvalidValue();
            return val;
        }

        /// <summary>
        /// The same rule for ushort fields: 70000 fails the range test, and the field keeps its
        /// current value.
        /// </summary>
        private static ushort SetFileInfoFromArchiveNodeParam(IObberaArchiveTreeDescription treeDescription, ArchiveNodeData nodeData, NodeType nodetype, IntegerAttributeType atributeType, ushort val)
        {
            long? attribute = treeDescription.GetValue(nodeData, nodetype, atributeType);
            if (attribute.HasValue && attribute >= 0 && attribute <= ushort.MaxValue)
            {
                return Convert.ToUInt16(attribute.Value);
            }
            InvalidValue();
            return val;
        }

        /// <summary>
        /// IntegerAttributeType values bound for uint fields get the full 0..uint.MaxValue range.
        /// The type of the val argument decides whether this overload or the ushort one is chosen.
        /// </summary>
        private static uint SetFileInfoFromArchiveNodeParam(IObberaArchiveTreeDescription treeDescription, ArchiveNodeData nodeData, NodeType nodetype, IntegerAttributeType atributeType, uint val)
        {
            long? attribute = treeDescription.GetValue(nodeData, nodetype, atributeType);
            if (attribute.HasValue && attribute >= 0 && attribute <= uint.MaxValue)
            {
                return Convert.ToUInt32(attribute.Value);
            }
            InvalidValue();
            return val;
        }

        /// <summary>
        /// Only null counts as missing, so an empty string from the tree is returned and overwrites
        /// the field.
        /// </summary>
        private static String SetFileInfoFromArchiveNodeParam(IObberaArchiveTreeDescription treeDescription, ArchiveNodeData nodeData, NodeType nodetype, StringAttributeType atributeType, String val)
        {
            String attribute = treeDescription.GetValue(nodeData, nodetype, atributeType);
            if (attribute != null)
            {
                return attribute;
            }
            InvalidValue();
            return val;
        }

        /// <summary>
        /// DateTime and float attributes have no range check, and any value that is present is
        /// taken as it is.
        /// </summary>
        private static DateTime SetFileInfoFromArchiveNodeParam(IObberaArchiveTreeDescription treeDescription, ArchiveNodeData nodeData, NodeType nodetype, DateTimeAttributeType atributeType, DateTime val)
        {
            DateTime? attribute = treeDescription.GetValue(nodeData, nodetype, atributeType);
            if (attribute.HasValue)
            {
                return attribute.Value;
            }
            InvalidValue();
            return val;
        }

        private static float SetFileInfoFromArchiveNodeParam(IObberaArchiveTreeDescription treeDescription, ArchiveNodeData nodeData, NodeType nodetype, FloatAttributeType atributeType, float val)
        {
            float? attribute = treeDescription.GetValue(nodeData, nodetype, atributeType);
            if (attribute.HasValue)
            {
                return attribute.Value;
            }
            InvalidValue();
            return val;
        }

        /// <summary>
        /// A present true becomes 1 and a present false 0. A missing value returns val, which may
        /// be any byte the file held.
        /// </summary>
        private static byte SetFileInfoFromArchiveNodeParam(IObberaArchiveTreeDescription treeDescription, ArchiveNodeData nodeData, NodeType nodetype, BoolAttributeType atributeType, byte val)
        {
            bool? attribute = treeDescription.GetValue(nodeData, nodetype, atributeType);
            if (!attribute.HasValue)
            {
                InvalidValue();
                return val;
            }
            if (attribute.Value)
            {
                return 1;
            }
            return 0;
        }

        private static void InvalidValue()
        {
        }

        //Logging
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();
    }
}
