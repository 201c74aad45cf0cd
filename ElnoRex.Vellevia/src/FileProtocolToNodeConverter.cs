/*
 * Turns measurement-manager wrapper objects, either handed in or opened from a path with
 * WMmgr.Open, into ArchiveNodeData entries for an archive tree. GetArchiveNode tests the runtime
 * type of a file and looks up the matching NodeType description in the tree description.
 * GetArchiveNodeData then builds a node carrying the name and file path. A type-specific helper
 * copies header, program, point or location values through the tree description's typed setters.
 * Protocol and program variants become the punctual node types when their measuring program type
 * is MPT_TIME_TRIGGER, and the path-based methods close and dispose the opened file in a finally
 * block.
 */
namespace ElnoRex.Vellevia
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml;
    using wrapmmgr;
    using Obbera.BusinessObjects.Archive;
    using Obbera.BusinessObjects.Archive.Interfaces;
    using Obbera.Framework.Archive.BL.Interfaces.Description;
    using Obbera.Framework.Archive.DA;
    using Obbera.Library.Measurement;
    using Obbera.Base.StructureDescription;
    using System.IO;
    using NValidate.Framework;
    using Common.Logging;

    /// <summary>
    /// Converter to create archive nodes from Obbera c# wrapper primitives.
    /// </summary>
    public static class FileProtocolToNodeConverter
    {
        /// <summary>
        /// Gets the archive node from route.
        /// </summary>
        /// <param name="treeDescription"></param>
        /// <param name="file">The file.</param>
        /// <param name="fileInfoEntry"></param>
        /// <returns></returns>
        public static ArchiveNodeData GetArchiveNode(IObberaArchiveTreeDescription treeDescription, WMmFile file, WMmFileInfoEntry fileInfoEntry)
        {
            // Stays null when the file matches none of the tested types, so the caller gets null
            // back.
            ArchiveNodeData node = null;
            IArchiveNodeDescription description = null;
            // The chain stops at the first matching test, so a file that passes several tests
            // takes the earliest branch. The WMmFileProtocol branch below is reached only by
            // protocol files that matched none of the more specific protocol tests.
            if (file is WMmLocation)
            {
                // Each branch of this form chains a helper onto GetArchiveNodeData. When the
                // looked-up description is null, that node is null and the helper's not-null
                // demand on nodeData rejects it.
                description = treeDescription.ObberaArchiveNodeDescriptions[NodeType.Location].FrameworkNodeDescription;
                node = GetArchiveNodeData(treeDescription, description, file).GetArchiveNodeFromLocation(treeDescription, file as WMmLocation);
            }
            else if (file is WMmPoint)
            {
                description = treeDescription.ObberaArchiveNodeDescriptions[NodeType.Point].FrameworkNodeDescription;
                node = GetArchiveNodeData(treeDescription, description, file).GetArchiveNodeFromPoint(treeDescription, file as WMmPoint);
            }
            else if (file is WMmProgRlt)
            {
                description = treeDescription.ObberaArchiveNodeDescriptions[NodeType.MeasurementFolderRlt].FrameworkNodeDescription;
                node = GetArchiveNodeData(treeDescription, description, file).GetArchiveNodeRltMeasurementFolderFromProgRlt(treeDescription, file as WMmProgRlt);
            }
            else if (file is WMmProgRlt2)
            {
                description = treeDescription.ObberaArchiveNodeDescriptions[NodeType.MeasurementFolderRlt].FrameworkNodeDescription;
                node = GetArchiveNodeData(treeDescription, description, file).GetArchiveNodeRltMeasurementFolderFromProgRlt2(treeDescription, file as WMmProgRlt2);
            }
            else if (file is WMmProgTurb)
            {
                description = treeDescription.ObberaArchiveNodeDescriptions[NodeType.MeasurementFolderTurb].FrameworkNodeDescription;
                // The TURB folder helper adds no attributes, so this node carries only the name
                // and file path set by GetArchiveNodeData.
                node = GetArchiveNodeData(treeDescription, description, file).GetArchiveNodeTurbMeasurementFolderFromProgTurb(file as WMmProgTurb);
            }
            else if (file is WMmFileProtocolTURB)
            {
                description = treeDescription.ObberaArchiveNodeDescriptions[NodeType.ProtocolTURB].FrameworkNodeDescription;
                // TURB and RLT protocol files take fixed node types here, with no punctual variant
                // chosen.
                node = GetArchiveNodeData(treeDescription, description, file).GetArchiveNodeFromWMmFileProtocolTURB(treeDescription, file as WMmFileProtocolTURB);
            }
            else if (file is WMmFileProtocolRLT)
            {
                description = treeDescription.ObberaArchiveNodeDescriptions[NodeType.ProtocolRLT].FrameworkNodeDescription;
                node = GetArchiveNodeData(treeDescription, description, file).GetArchiveNodeFromWMmFileProtocolRLT(treeDescription, file as WMmFileProtocolRLT);
            }
            else if (file is WMmFileProtocolRLT2)
            {
                // The RLT2, PMV, NET and generic protocol branches pick their own node type,
                // punctual or not, from the protocol header, so they look up the description
                // themselves instead of using a fixed NodeType here.
                node = GetArchiveNodeFromWMmFileProtocolRLT2(treeDescription, file as WMmFileProtocolRLT2);
            }
            else if (file is WMmFileProtocolPMV)
            {
                node = GetArchiveNodeFromProtocolPmv(treeDescription, file as WMmFileProtocolPMV);
            }
            else if (file is WMmFileProtocolNET)
            {
                node = GetArchiveNodeFromProtocolNet(treeDescription, file as WMmFileProtocolNET);
            }
            else if (file is WMmFileProtocol)
            {
                node = GetArchiveNodeFromProtocol(treeDescription, file as WMmFileProtocol);
            }
            else if (file is WMmProgPmv)
            {
                description = treeDescription.ObberaArchiveNodeDescriptions[NodeType.MeasurementFolderPmv].FrameworkNodeDescription;
                // WMmProg is tested only after its specific program types, for the same
                // first-match reason as the protocol branches.
                node = GetArchiveNodeData(treeDescription, description, file).GetArchiveNodeFromProgPmv(treeDescription, file as WMmProgPmv);
            }
            else if (file is WMmProgNET)
            {
                description = treeDescription.ObberaArchiveNodeDescriptions[NodeType.MeasurementFolderNet].FrameworkNodeDescription;
                node = GetArchiveNodeData(treeDescription, description, file).GetArchiveNodeFromProg(treeDescription, file as WMmProgNET);
            }
            else if (file is WMmProgWbgt)
            {
                description = treeDescription.ObberaArchiveNodeDescriptions[NodeType.MeasurementFolderWbgt].FrameworkNodeDescription;
                node = GetArchiveNodeData(treeDescription, description, file).GetArchiveNodeFromProgWbgt(treeDescription, file as WMmProgWbgt);
            }
            else if (file is WMmProg)
            {
                description = treeDescription.ObberaArchiveNodeDescriptions[NodeType.Program].FrameworkNodeDescription;
                node = GetArchiveNodeData(treeDescription, description, file).GetArchiveNodeFromProg(treeDescription, file as WMmProg);
            }
            else if (file is WMmFolder)
            {
                description = treeDescription.ObberaArchiveNodeDescriptions[NodeType.Folder].FrameworkNodeDescription;
                // Folders, like TURB folders, get only the base name and file path.
                node = GetArchiveNodeData(treeDescription, description, file).GetArchiveNodeFromFolder(file as WMmFolder);
            }

            // Only newly built nodes are marked as new; a null result passes through unchanged.
            if (node != null)
            {
                node.Modification = ModificationData.New;
            }

            return node;
        }

        /// <summary>
        /// Gets the archive node data.
        /// </summary>
        /// <param name="treeDescription"></param>
        /// <param name="description">The description.</param>
        /// <param name="file">The file.</param>
        /// <returns></returns>
        private static ArchiveNodeData GetArchiveNodeData(IObberaArchiveTreeDescription treeDescription, IArchiveNodeDescription description, WMmFile file)
        {
            // With a null description no node is built and the file is not read at all.
            ArchiveNodeData node = 
                description != null ? new ArchiveNodeData(file.LongName, description.Data) : null;
            if (node != null)
            {
                // The file path stored on the node is read here from the file itself.
                WMmFileInfoEntry entry;
                file.GetFileInfo(out entry);

                treeDescription.SetStringValueToNodeData(node, StringAttributeType.FilePath, entry.Filepath);
                // Protocol files additionally store the same path as ArgFilePath. Their name is
                // replaced by AddFakedColon applied to the long name, overwriting the name given
                // to the constructor.
                if (file is WMmFileProtocolBase)
                {
                    treeDescription.SetStringValueToNodeData(node, StringAttributeType.ArgFilePath, entry.Filepath);
                    ProtocolColonHack hack = new ProtocolColonHack();
                    node.Name = hack.AddFakedColon(file.LongName);
                }
            }

            return node;
        }

        /// <summary>
        /// Classifies a file by its content: the extension test short-circuits XML files, otherwise
        /// the file is opened and its wrapper type and measuring program type decide the NodeType.
        /// Failures inside the classification are logged and reported as UnknownFile rather than
        /// thrown.
        /// </summary>
        public static NodeType GetNodeTypeFromFileName(string fileNameAndPath)
        {
            // The test is case-insensitive and matches any extension ending in XML, so both ".xml"
            // and ".XML" return GeneralProtocol without opening the file.
            if (Path.GetExtension(fileNameAndPath).ToUpperInvariant().EndsWith("XML"))
            {
                return NodeType.GeneralProtocol;
            }

            NodeType result = NodeType.UnknownFile;
            WMmFile file = null;
            // Open sits outside the try block, so an exception from it propagates to the caller
            // instead of becoming UnknownFile, and the finally block does not run for it.
            WMmgr.Open(out file, fileNameAndPath);

            try
            {
                if (file is WMmFileProtocolRLT)
                {
                    result = NodeType.ProtocolRLT;
                }
                else if (file is WMmFileProtocolRLT2)
                {
                    // For RLT2 the punctual decision reads the header nested in
                    // ProtocolInformation, disposing both wrapper objects on the way out.
                    using (var protocol = ((WMmFileProtocolRLT2)file).ProtocolInformation)
                    {
                        using (var hpi = protocol.tMeasProtocolHeader)
                        {
                            if (IsMeasuringTypeContiousPunctual(hpi))
                            {
                                result = NodeType.ProtocolRltPunctual;
                            }
                            else
                            {
                                result = NodeType.ProtocolRLT;
                            }
                        }
                    }
                }
                else if (file is WMmFileProtocolTURB)
                {
                    result = NodeType.ProtocolTURB;
                }
                else if (file is WMmFileProtocolPMV)
                {
                    WMmFileProtocol protocol = (WMmFileProtocol)file;

                    using (var hpi = protocol.ProtocolInformation)
                    {
                        // A time-trigger program yields the punctual variant; any other program
                        // type yields the plain WBGT type. The NET and generic branches below
                        // follow the same rule.
                        if (!IsMeasuringTypeContiousPunctual(hpi))
                        {
                            result = NodeType.WbgtProtocol;
                        }
                        else
                        {
                            result = NodeType.WbgtProtocolPunctual;
                        }
                    }
                }
                else if (file is WMmFileProtocolNET)
                {
                    WMmFileProtocol protocol = (WMmFileProtocol)file;

                    using (var hpi = protocol.ProtocolInformation)
                    {
                        if (!IsMeasuringTypeContiousPunctual(hpi))
                        {
                            result = NodeType.VirtPipeEstimateProtocol;
                        }
                        else
                        {
                            result = NodeType.VirtPipeEstimateProtocolPunctual;
                        }
                    }
                }
                else if (file is WMmFileProtocol)
                {
                    WMmFileProtocol protocol = (WMmFileProtocol)file;

                    using (var hpi = protocol.ProtocolInformation)
                    {
                        if (!IsMeasuringTypeContiousPunctual(hpi))
                        {
                            result = NodeType.GeneralProtocol;
                        }
                        else
                        {
                            result = NodeType.GeneralProtocolPunctual;
                        }
                    }
                }
                else
                {
                    // Reached for opened files that match none of the protocol types. If Open left
                    // file null, GetType throws here and the catch below turns that into
                    // UnknownFile.
                    LogManager.GetCurrentClassLogger().ErrorFormat("Error in retrieving protocol type for file {0}, file is not a protocol type {1}!", fileNameAndPath, file.GetType());
                }
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().ErrorFormat("Error in retrieving protocol type for file {0}: {1}!", fileNameAndPath, ex.Message);
                // Any exception in the classification reports UnknownFile, whatever was assigned
                // before it.
                result = NodeType.UnknownFile;
            }
            finally
            {
                // Close is followed by Dispose on every path that got past Open, including the
                // logging and exception paths.
                if (file != null)
                {
                    file.Close();
                    file.Dispose();
                }
            }

            return result;
        }

        /// <summary>
        /// Returns a display name for a protocol file: the first StartTime element's text for XML
        /// files, the wrapper's LongName for ARG files, and an empty string otherwise.
        /// </summary>
        public static string GetNameFromFileName(string fileNameAndPath)
        {
            var extension = Path.GetExtension(fileNameAndPath);
            // Path.GetExtension returns null only for a null path. A path without an extension
            // gives an empty string, which falls through both tests to the empty result.
            if (extension == null)
            {
                return string.Empty;
            }

            if (extension.ToUpperInvariant().EndsWith("XML"))
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver set, Load does not fetch external resources referenced by the
                // document.
                doc.XmlResolver = null;
                doc.Load(fileNameAndPath);
                XmlNodeList nodes = doc.GetElementsByTagName("StartTime");
                // An XML file without any StartTime element falls through to the final
                // empty-string return. Exceptions from Load for unreadable or malformed XML
                // propagate.
                if (nodes.Count > 0)
                {
                    return nodes[0].InnerText;
                }
            }
            else if (extension.ToUpperInvariant().EndsWith("ARG"))
            {
                WMmFile file = null;
                string retVal = string.Empty;

                try
                {
                    // Here Open is inside the try, so a file it produced is closed even if reading
                    // LongName throws. The exception itself still propagates.
                    WMmgr.Open(out file, fileNameAndPath);
                    retVal = file.LongName;
                }
                finally
                {
                    if (file != null)
                    {
                        file.Close();
                        file.Dispose();
                    }
                }

                return retVal;
            }

            return string.Empty;
        }

        /// <summary>
        /// Fills or builds a node for an existing ARG file. PMV and NET protocols get a freshly
        /// built node from their own description, which can be null, and nodeData is not used for
        /// them. RLT, TURB and generic protocols get their attributes written into the supplied
        /// nodeData and return it.
        /// </summary>
        public static ArchiveNodeData GetArchiveNodeFromFileName(ArchiveNodeData nodeData, string fileNameAndPath, IObberaArchiveTreeDescription treeDescription)
        {
            Demand.That(treeDescription, "treeDescription").IsNotNull();
            Demand.That(nodeData, "nodeData").IsNotNull();
            // The extension must be exactly ".arg" in any letter case; a path with no extension
            // yields an empty string and fails this demand.
            Demand.That(Path.GetExtension(fileNameAndPath).ToLower() == ".arg", "file name").IsTrue();
            
            WMmFile file = null;
            WMmgr.Open(out file, fileNameAndPath);

            try
            {
                // As in GetArchiveNode, the generic WMmFileProtocol test comes last so the
                // specific protocol types are handled first.
                if (file is WMmFileProtocolPMV)
                {
                    return GetArchiveNodeFromProtocolPmv(treeDescription, file as WMmFileProtocolPMV);
                }

                if (file is WMmFileProtocolNET)
                {
                    return GetArchiveNodeFromProtocolNet(treeDescription, file as WMmFileProtocolNET);
                }

                if (file is WMmFileProtocolRLT)
                {
                    return GetArchiveNodeFromWMmFileProtocolRLT(nodeData, treeDescription, file as WMmFileProtocolRLT);
                }

                if (file is WMmFileProtocolTURB)
                {
                    return GetArchiveNodeFromWMmFileProtocolTURB(nodeData, treeDescription, file as WMmFileProtocolTURB);
                }

                if (file is WMmFileProtocol)
                {
                    return GetArchiveNodeFromProtocol(nodeData, treeDescription, file as WMmFileProtocol);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the helpers leave the method after the finally block has closed
                // and disposed the file.
                throw ex;
            }
            finally
            {
                if (file != null)
                {
                    file.Close();
                    file.Dispose();
                }
            }

            // Reached when the opened file matches none of the tested protocol types, leaving
            // nodeData unchanged.
            return nodeData;
        }
        
        /// <summary>
        /// Copies the protocol's start time, parameter count and record count into nodeData. These
        /// setters pass false as their last argument, where SetMeasProgDataToNodeData passes true.
        /// </summary>
        private static ArchiveNodeData GetArchiveNodeFromProtocol(ArchiveNodeData nodeData, IObberaArchiveTreeDescription treeDescription, WMmFileProtocol file)
        {
            Demand.That(nodeData, "nodeData").IsNotNull();

            using (var info = file.ProtocolInformation)
            {
                treeDescription.SetDateTimeValueToNodeData(nodeData, DateTimeAttributeType.RecordingStartTime, info.tTimeStamp);
                treeDescription.SetLongValueToNodeData(nodeData, LongAttributeType.NoOfChannels, info.dwNumParams, false);
                treeDescription.SetLongValueToNodeData(nodeData, LongAttributeType.NoOfValues, info.dwNumRecords, false);
            }

            return nodeData;
        }
        
        /// <summary>
        /// Builds a generic protocol node, choosing GeneralProtocolPunctual over GeneralProtocol
        /// when the program is time triggered.
        /// </summary>
        private static ArchiveNodeData GetArchiveNodeFromProtocol(IObberaArchiveTreeDescription treeDescription, WMmFileProtocol file)
        {
            NodeType type = NodeType.GeneralProtocol;

            // The header is read and disposed before the node is built, and then read again by the
            // overload that fills the attributes.
            using (var info = file.ProtocolInformation)
            {
                if (IsMeasuringTypeContiousPunctual(info))
                {
                    type = NodeType.GeneralProtocolPunctual;
                }
            }

            var description = treeDescription.ObberaArchiveNodeDescriptions[type].FrameworkNodeDescription;
            var node = GetArchiveNodeData(treeDescription, description, file);

            // A null description yields a null node, which is returned before the header is read
            // again.
            if (node == null)
            {
                return null;
            }

            return GetArchiveNodeFromProtocol(node, treeDescription, file);
        }

        /// <summary>
        /// Same pattern as the generic protocol builder, choosing WbgtProtocol or
        /// WbgtProtocolPunctual. The cast binds the call to ProtocolInformation as declared on
        /// WMmFileProtocol.
        /// </summary>
        private static ArchiveNodeData GetArchiveNodeFromProtocolPmv(IObberaArchiveTreeDescription treeDescription, WMmFileProtocolPMV file)
        {
            NodeType type = NodeType.WbgtProtocol;

            using (var protocol = ((WMmFileProtocol)file).ProtocolInformation)
            {
                if (IsMeasuringTypeContiousPunctual(protocol))
                {
                    type = NodeType.WbgtProtocolPunctual;
                }
            }

            var description = treeDescription.ObberaArchiveNodeDescriptions[type].FrameworkNodeDescription;
            var node = GetArchiveNodeData(treeDescription, description, file);

            if (node != null)
            {
                node = GetArchiveNodeFromProtocolPmv(treeDescription, file, node);
            }

            return node;
        }
        
        /// <summary>
        /// Same pattern for NET files, choosing between VirtPipeEstimateProtocol and
        /// VirtPipeEstimateProtocolPunctual.
        /// </summary>
        private static ArchiveNodeData GetArchiveNodeFromProtocolNet(IObberaArchiveTreeDescription treeDescription, WMmFileProtocolNET file)
        {
            NodeType type = NodeType.VirtPipeEstimateProtocol;

            using (var protocol = ((WMmFileProtocol)file).ProtocolInformation)
            {
                if (IsMeasuringTypeContiousPunctual(protocol))
                {
                    type = NodeType.VirtPipeEstimateProtocolPunctual;
                }
            }

            var description = treeDescription.ObberaArchiveNodeDescriptions[type].FrameworkNodeDescription;
            var node = GetArchiveNodeData(treeDescription, description, file);

            if (node != null)
            {
                node = GetArchiveNodeFromProtocolNet(treeDescription, file, node);
            }

            return node;
        }

        /// <summary>
        /// Returns true only when the header's program type, cast to _WE_MEASPROGTYPE, is
        /// MPT_TIME_TRIGGER; every other value gives false. All punctual node-type choices in this
        /// class go through this test.
        /// </summary>
        private static bool IsMeasuringTypeContiousPunctual(_WMEASPROTOCOLHEADER protocolInfo)
        {
            using (var progData = protocolInfo.tMeasProgData)
            {
                _WE_MEASPROGTYPE progType = (_WE_MEASPROGTYPE)progData.eMeasProgType;

                if (progType == _WE_MEASPROGTYPE.MPT_TIME_TRIGGER)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Writes the same three header values as the generic protocol overload, reading them
        /// through the ProtocolInformation declared on WMmFileProtocol.
        /// </summary>
        private static ArchiveNodeData GetArchiveNodeFromProtocolPmv(IObberaArchiveTreeDescription treeDescription, WMmFileProtocolPMV file, ArchiveNodeData nodeData)
        {
            using (var info = ((WMmFileProtocol)file).ProtocolInformation)
            {
                treeDescription.SetDateTimeValueToNodeData(nodeData, DateTimeAttributeType.RecordingStartTime, info.tTimeStamp);
                treeDescription.SetLongValueToNodeData(nodeData, LongAttributeType.NoOfChannels, info.dwNumParams, false);
                treeDescription.SetLongValueToNodeData(nodeData, LongAttributeType.NoOfValues, info.dwNumRecords, false);
            }

            return nodeData;
        }
        
        /// <summary>
        /// Same three header values as the PMV overload, for NET protocol files.
        /// </summary>
        private static ArchiveNodeData GetArchiveNodeFromProtocolNet(IObberaArchiveTreeDescription treeDescription, WMmFileProtocolNET file, ArchiveNodeData nodeData)
        {
            using (var info = ((WMmFileProtocol)file).ProtocolInformation)
            {
                treeDescription.SetDateTimeValueToNodeData(nodeData, DateTimeAttributeType.RecordingStartTime, info.tTimeStamp);
                treeDescription.SetLongValueToNodeData(nodeData, LongAttributeType.NoOfChannels, info.dwNumParams, false);
                treeDescription.SetLongValueToNodeData(nodeData, LongAttributeType.NoOfValues, info.dwNumRecords, false);
            }

            return nodeData;
        }

        /// <summary>
        /// Copies the location's address fields into customer attributes; the contact goes to
        /// CustomerCompany and the order number to JobDescription.
        /// </summary>
        private static ArchiveNodeData GetArchiveNodeFromLocation(this ArchiveNodeData nodeData, IObberaArchiveTreeDescription treeDescription, WMmLocation file)
        {
            Demand.That(nodeData, "nodeData").IsNotNull();

            using (var data = file.LocationData)
            {
                treeDescription.SetStringValueToNodeData(nodeData, StringAttributeType.CustomerAddressStreet, data.ucszStreet);
                treeDescription.SetStringValueToNodeData(nodeData, StringAttributeType.CustomerZip, data.ucszPostalCode);
                treeDescription.SetStringValueToNodeData(nodeData, StringAttributeType.CustomerCity, data.ucszCity);
                treeDescription.SetStringValueToNodeData(nodeData, StringAttributeType.CustomerCompany, data.ucszContact);
                treeDescription.SetStringValueToNodeData(nodeData, StringAttributeType.JobDescription, data.ucszOrderNumber);
            }

            return nodeData;
        }
        
        /// <summary>
        /// Copies measurement-point settings: the measured flags, raw values, power and pipe
        /// geometry.
        /// </summary>
        private static ArchiveNodeData GetArchiveNodeFromPoint(this ArchiveNodeData nodeData, IObberaArchiveTreeDescription treeDescription, WMmPoint file)
        {
            Demand.That(nodeData, "nodeData").IsNotNull();

            using (var data = file.PointData)
            {
                treeDescription.SetBoolValueToNodeData(nodeData, BoolAttributeType.HasTemperature, data.bTemperatureMeasured);
                treeDescription.SetBoolValueToNodeData(nodeData, BoolAttributeType.HasHumidity, data.bHumidityMeasured);
                treeDescription.SetBoolValueToNodeData(nodeData, BoolAttributeType.HasPressure, data.bPressureMeasured);

                treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.RoughTemperature, data.fTemperatureValue);
                treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.ArchiveRelativeHumidity, data.fHumidityValue);
                treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.AtmosphericPressure, data.fPressureValue);
                treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.FlowProfileFactor, data.fFlowRateCorrectionFactorValue);
                treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.FlowFactor, data.fPitotFactorValue);

                // Power stays 0 when either conversion throws, so a bad stored unit still lets the
                // remaining attributes be written.
                float resultPower = 0.0f;
                try
                {
                    // The stored value is converted to ISO from the unit whose enum number is
                    // wPowerISOUnit, then back out as Unit.PowerW. The (Unit)(int) cast
                    // reinterprets the stored word as a Unit number.
                    float power = UnitConversion.UserToISO(data.fPowerValue, (Unit)(int)data.wPowerISOUnit);
                    resultPower = UnitConversion.ISOToUser(power, Unit.PowerW);
                }
                catch
                {}

                treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.Power, resultPower); // value in ISO unit
                // GeometryType keeps the raw eGeometry code, and the branches below choose which
                // dimensions to write by that code.
                treeDescription.SetIntegerValueToNodeData(nodeData, IntegerAttributeType.GeometryType, data.eGeometry);
                
                // Code 0 keeps only the diameter and zeroes both rectangle sides. The diameter
                // unit is stored under GeometryRectangleUnit.
                if (data.eGeometry == 0)
                {
                    treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.CircularPipelineDiameter, data.fGeometryDiameterValue);
                    treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.RectangularPipelineA, 0);
                    treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.RectangularPipelineB, 0);
                    treeDescription.SetIntegerValueToNodeData(nodeData, IntegerAttributeType.GeometryRectangleUnit, data.wGeometryDiameterUnit, false);
                }
                else if (data.eGeometry == 2)
                {
                    // Code 2 keeps the two rectangle sides, zeroes the diameter and stores the
                    // rectangle unit.
                    treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.CircularPipelineDiameter, 0);
                    treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.RectangularPipelineA, data.fGeometryRectangleAValue);
                    treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.RectangularPipelineB, data.fGeometryRectangleBValue);
                    treeDescription.SetIntegerValueToNodeData(nodeData, IntegerAttributeType.GeometryRectangleUnit, data.wGeometryRectangleUnit, false);
                }
                else if (data.eGeometry == 3)
                {
                    // Code 3 stores only the k factor, converted to ISO, and its unit, and writes
                    // no diameter or rectangle values. KFactorUnit is written only if the
                    // conversion on the line before it succeeds.
                    try
                    {
                        float kFactor = UnitConversion.UserToISO(data.fKFactorValue, (Unit)(int)data.wkFactorISOUnit);
                        treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.KFactor, kFactor);
                        treeDescription.SetIntegerValueToNodeData(nodeData, IntegerAttributeType.KFactorUnit, data.wkFactorUnit, false);
                    }
                    catch
                    {
                        // nothing to do, if this faile it is important that we can get the other data. 
                        // If the k factor is not available it does not matter that it was not possible to store the value
                    }
                }
                else
                {
                    // Any other code, such as 1 or 4, zeroes all three dimensions and stores no
                    // unit.
                    treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.CircularPipelineDiameter, 0);
                    treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.RectangularPipelineA, 0);
                    treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.RectangularPipelineB, 0);
                }
            }

            return nodeData;
        }
        
        /// <summary>
        /// For WMmProgRlt, RltVolumeFlow is written as 0 and only network data is copied. Unlike
        /// the RLT2 variant, no program data is written.
        /// </summary>
        private static ArchiveNodeData GetArchiveNodeRltMeasurementFolderFromProgRlt(this ArchiveNodeData nodeData, IObberaArchiveTreeDescription treeDescription, WMmProgRlt file)
        {
            Demand.That(nodeData, "nodeData").IsNotNull();

            using (var rltData = file.RltData)
            {
                treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.RltVolumeFlow, 0.0f);
                SetMeasNetworkDataToNodeData(treeDescription, nodeData, rltData);
            }

            return nodeData;
        }

        /// <summary>
        /// RLT2 folders take RltVolumeFlow from the target flow rate's value and also copy program
        /// and network data. Each nested wrapper is disposed right after its values are read.
        /// </summary>
        private static ArchiveNodeData GetArchiveNodeRltMeasurementFolderFromProgRlt2(this ArchiveNodeData nodeData, IObberaArchiveTreeDescription treeDescription, WMmProgRlt2 file)
        {
            Demand.That(nodeData, "nodeData").IsNotNull();

            using (var rltData = file.RltData)
            {
                using (var targetFlow = rltData.tTargetValueFlowRate)
                {
                    using (var measValue = targetFlow.tValueFlowRate)
                    {
                        treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.RltVolumeFlow, measValue.fValue);
                    }
                }

                using (var measProgData = rltData.tMeasProgData)
                {
                    SetMeasProgDataToNodeData(treeDescription, nodeData, measProgData);
                }

                using (var networkData = rltData.tMeasNetworkData)
                {
                    SetMeasNetworkDataToNodeData(treeDescription, nodeData, networkData);
                }
            }

            return nodeData;
        }

        /// <summary>
        /// Writes the probe serial, uncertainties, edge spacings and hole-position layout from the
        /// network data shared by both RLT folder variants.
        /// </summary>
        private static void SetMeasNetworkDataToNodeData(IObberaArchiveTreeDescription treeDescription, ArchiveNodeData nodeData, _WMEASNETWORKDATA rltdata)
        {
            // The serial number is stored as text in the ProbeType string attribute, so 12345
            // becomes "12345".
            using (var probe = rltdata.tProbe)
            {
                // SerialNumber of the probe used is needed for bothe RLT,RLT2,RLT2P
                treeDescription.SetStringValueToNodeData(nodeData, StringAttributeType.ProbeType,probe.dwSerialNumber.ToString());
            }

            treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.UncertaintyChannelValue, rltdata.fUncertaintyChannelValue);
            treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.UncertaintyDensityValue, rltdata.fUncertaintyDensityValue);
            treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.EdgeSpacingHorizontalValue, rltdata.fEdgeSpacingHorizontalValue);
            treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.EdgeSpacingVerticalValue, rltdata.fEdgeSpacingVerticalValue);
            treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.EdgeSpacingCircleValue, rltdata.fEdgeSpacingCircleValue);
            treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.EdgeSpacingSquareValue, rltdata.fEdgeSpacingSquareValue);

            using (var holeposdata = rltdata.tHolePositionData)
            {
                // The same eHolePosition value is written to both Grid and Method.
                treeDescription.SetLongValueToNodeData(nodeData, LongAttributeType.Grid, holeposdata.eHolePosition, false);
                treeDescription.SetLongValueToNodeData(nodeData, LongAttributeType.Method, holeposdata.eHolePosition, false);
            }

            // tHolePositionData is fetched again here so that the layout and its parent can be
            // disposed together by the stacked using statements.
            using (var holePositionData = rltdata.tHolePositionData)
            using (var layout = holePositionData.tLayout)
            {
                // Horizontal points become Cols, vertical points Rows, semi-axis points Semiaxes
                // and the axis count Radials.
                treeDescription.SetLongValueToNodeData(nodeData, LongAttributeType.Cols, layout.wPointsHorizontal, false);
                treeDescription.SetLongValueToNodeData(nodeData, LongAttributeType.Rows, layout.wPointsVertical, false);
                treeDescription.SetLongValueToNodeData(nodeData, LongAttributeType.Semiaxes, layout.wPointsSemiAxis, false);
                treeDescription.SetLongValueToNodeData(nodeData, LongAttributeType.Radials, layout.wAxis, false);
            }
        }
        
        /// <summary>
        /// Validates nodeData only; TURB folders get no attributes beyond those from
        /// GetArchiveNodeData.
        /// </summary>
        private static ArchiveNodeData GetArchiveNodeTurbMeasurementFolderFromProgTurb(this ArchiveNodeData nodeData, WMmProgTurb file)
        {
            Demand.That(nodeData, "nodeData").IsNotNull();
           
            return nodeData;
        }

        /// <summary>
        /// Copies the TURB protocol's timestamp as ReadingTime, the measured seconds as
        /// RecordingTime, and the mean velocity, mean temperature, turbulence and draught rating.
        /// </summary>
        private static ArchiveNodeData GetArchiveNodeFromWMmFileProtocolTURB(this ArchiveNodeData nodeData, IObberaArchiveTreeDescription treeDescription, WMmFileProtocolTURB file)
        {
            Demand.That(nodeData, "nodeData").IsNotNull();

            using (var protocolData = file.ProtocolInformation)
            {
                treeDescription.SetDateTimeValueToNodeData(nodeData, DateTimeAttributeType.ReadingTime, protocolData.tTimeStamp);
                // Convert.ToInt64 widens the seconds value to the long the setter takes, so 60
                // measured seconds become RecordingTime 60.
                treeDescription.SetLongValueToNodeData(nodeData, LongAttributeType.RecordingTime, Convert.ToInt64(protocolData.bySecsMeasured), false);
                treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.AverageVelocity, protocolData.fMeanFlowVelocity);
                treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.AverageTemperature, protocolData.fMeanTemperature);
                treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.Turbulence, protocolData.fTurbulence);
                treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.Draught, protocolData.fDraughtRating);
            }

            return nodeData;
        }

        /// <summary>
        /// RLT protocols contribute only their timestamp, as ReadingTime.
        /// </summary>
        private static ArchiveNodeData GetArchiveNodeFromWMmFileProtocolRLT(this ArchiveNodeData nodeData, IObberaArchiveTreeDescription treeDescription, WMmFileProtocolRLT file)
        {
            Demand.That(nodeData, "nodeData").IsNotNull();

            using (var protocolData = file.ProtocolInformation)
            {
                treeDescription.SetDateTimeValueToNodeData(nodeData, DateTimeAttributeType.ReadingTime, protocolData.tTimeStamp);
            }

            return nodeData;
        }
        
        /// <summary>
        /// Builds an RLT2 protocol node as ProtocolRLT or ProtocolRltPunctual. The header and
        /// timestamp are read in one pass, so the wrapper is disposed before the node is built.
        /// </summary>
        private static ArchiveNodeData GetArchiveNodeFromWMmFileProtocolRLT2(IObberaArchiveTreeDescription treeDescription, WMmFileProtocolRLT2 file)
        {
            NodeType type = NodeType.ProtocolRLT;
            DateTime? protocolTime = null;

            using (var protocol = file.ProtocolInformation)
            {
                using (var hpi = protocol.tMeasProtocolHeader)
                {
                    if (IsMeasuringTypeContiousPunctual(hpi))
                    {
                        type = NodeType.ProtocolRltPunctual;
                    }
                }

                // The timestamp comes from the RLT protocol data block, not from the header that
                // decided the type.
                using (var protocolData = protocol.tMeasRLTProtocolData)
                {
                    protocolTime = protocolData.tTimeStamp;
                }
            }

            var description = treeDescription.ObberaArchiveNodeDescriptions[type].FrameworkNodeDescription;
            var node = GetArchiveNodeData(treeDescription, description, file);

            // ReadingTime is written only when a node was built; with a null description the
            // method returns null.
            if (node != null && protocolTime.HasValue)
            {
                treeDescription.SetDateTimeValueToNodeData(node, DateTimeAttributeType.ReadingTime, protocolTime.Value); 
            }

            return node;
        }

        /// <summary>
        /// Writes the general program settings used for NET and plain program folders.
        /// </summary>
        private static ArchiveNodeData GetArchiveNodeFromProg(this ArchiveNodeData nodeData, IObberaArchiveTreeDescription treeDescription, WMmProg file)
        {
            Demand.That(nodeData, "nodeData").IsNotNull();

            using (var data = file.ProgData)
            {
                SetMeasProgDataToNodeData(treeDescription, nodeData, data);
            }

            return nodeData;
        }

        /// <summary>
        /// PMV folders get the program settings plus activity and clothing isolation, each with its
        /// unit.
        /// </summary>
        private static ArchiveNodeData GetArchiveNodeFromProgPmv(this ArchiveNodeData nodeData, IObberaArchiveTreeDescription treeDescription, WMmProgPmv file)
        {
            Demand.That(nodeData, "nodeData").IsNotNull();

            // The cast binds the call to ProgData as declared on WMmProg.
            using (var measProgData = ((WMmProg)file).ProgData)
            {
                SetMeasProgDataToNodeData(treeDescription, nodeData, measProgData);
            }

            using (var pmvData = file.PmvData)
            {
                treeDescription.SetIntegerValueToNodeData(nodeData, IntegerAttributeType.ActivityUnit, pmvData.wUnitActivity, false);
                treeDescription.SetIntegerValueToNodeData(nodeData, IntegerAttributeType.ClothIsolationUnit, pmvData.wUnitClothIsolation, false);
                
                using (var clothIsolation = pmvData.tClothIsolation)
                {
                    // Rounds to four decimals before storing, so 0.123456 becomes 0.1235; activity
                    // below is rounded the same way.
                    float resultValue = (float)Math.Round(clothIsolation.fValue, 4);
                    treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.MinClothIsolation, resultValue);
                }

                using (var activity = pmvData.tActivity)
                {
                    float resultValue = (float)Math.Round(activity.fValue, 4);
                    treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.Activity, resultValue);
                }
            }

            return nodeData;
        }

        /// <summary>
        /// WBGT folders keep their program settings inside WbgtData, so both wrappers are opened
        /// and disposed together.
        /// </summary>
        private static ArchiveNodeData GetArchiveNodeFromProgWbgt(this ArchiveNodeData nodeData, IObberaArchiveTreeDescription treeDescription, WMmProgWbgt file)
        {
            Demand.That(nodeData, "nodeData").IsNotNull();

            using (var wbgtData = file.WbgtData)
            using (var measProgData = wbgtData.tMeasProgData)
            {
                SetMeasProgDataToNodeData(treeDescription, nodeData, measProgData);
            }
            
            return nodeData;
        }

        /// <summary>
        /// Copies the program type, start and end criteria, rate, times, record count and duration.
        /// All these setters pass true as their final argument, unlike the protocol header setters.
        /// </summary>
        private static void SetMeasProgDataToNodeData(IObberaArchiveTreeDescription treeDescription, ArchiveNodeData nodeData, _WMEASPROGDATA progdata)
        {
            // The program type code is stored under the MeasurementInterval attribute, while
            // dwMeasRate below goes to Interval.
            treeDescription.SetIntegerValueToNodeData(nodeData, IntegerAttributeType.MeasurementInterval, progdata.eMeasProgType, true);
            treeDescription.SetIntegerValueToNodeData(nodeData, IntegerAttributeType.StartCondition, progdata.eMeasStartCriteria, true);
            treeDescription.SetIntegerValueToNodeData(nodeData, IntegerAttributeType.EndCondition, progdata.eMeasEndCriteria, true);

            treeDescription.SetLongValueToNodeData(nodeData, LongAttributeType.Interval, (long)progdata.dwMeasRate, true);

            // Both stored times are kept only when neither year is 1601. If either year is 1601,
            // StartTime and StopTime both become the current time, so a valid start paired with an
            // end in year 1601 is still replaced.
            if (progdata.tEndTime.Year != 1601 && progdata.tStartTime.Year != 1601)
            {
                treeDescription.SetDateTimeValueToNodeData(nodeData, DateTimeAttributeType.StopTime, progdata.tEndTime);
                treeDescription.SetDateTimeValueToNodeData(nodeData, DateTimeAttributeType.StartTime, progdata.tStartTime);
            }
            else
            {
                // The two DateTime.Now reads are separate, with StopTime read first, so the two
                // values may differ slightly.
                treeDescription.SetDateTimeValueToNodeData(nodeData, DateTimeAttributeType.StopTime, DateTime.Now);
                treeDescription.SetDateTimeValueToNodeData(nodeData, DateTimeAttributeType.StartTime, DateTime.Now);
            }
            
            treeDescription.SetLongValueToNodeData(nodeData, LongAttributeType.NoOfValues, (long)progdata.dwNumRecords, true);
            treeDescription.SetLongValueToNodeData(nodeData, LongAttributeType.Duration, (long)progdata.dwDuration, true);
        }

        /// <summary>
        /// Validates nodeData only; folders carry no attributes beyond the name and file path.
        /// </summary>
        private static ArchiveNodeData GetArchiveNodeFromFolder(this ArchiveNodeData nodeData, WMmFolder file)
        {
            Demand.That(nodeData, "nodeData").IsNotNull();
            return nodeData;
        }
    }
}
