/*
 * Gives a measurement node copied into the PC archive its own protocol file. CopyNodeToPc finds
 * the node's MeasurementFile and FileDeviceNode parameter descriptions and builds a target path
 * under databaseDataFolder. If the stored protocol file is already inside that folder, it is
 * copied; otherwise the protocol is found on the connected Soldalin device, read into the
 * storage's ProtocolManager and saved as XML. After success both parameters point to the new file
 * and the node gets a fresh Guid. PasteArchiveNode does nothing.
 */
using System;
using System.IO;
using Common.Logging;
using Obbera.Base;
using Obbera.BusinessObjects.Archive;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.BusinessObjects.Instrument.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Base.StructureDescription;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.DA;
using NValidate.Framework;

namespace ElnoRex.Soldalin
{
    [ObberaArchiveNodePasteHandler(ProgramType.InstrumentClima, NodeType.DeviceMeasurement)]
    public class ObberaClimateT835MeasurementPasteHandler : IObberaArchiveNodePasteHandler
    {
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        public ObberaClimateT835MeasurementPasteHandler()
        {
            Log.Info("creating instance of ObberaClimateT835MeasurementPasteHandler");
        }

        public virtual void CopyNodeToPc(IArchiveNode frameworkNodePc, IObberaArchiveTreeDescription treeDescriptionPc, int measurementCounterPc, string databaseDataFolder, object deviceStorageObject, object deviceDescriptionObject)
        {
            NValidate.Framework.Demand.That(frameworkNodePc, "frameworkNodePc").IsNotNull();
            NValidate.Framework.Demand.That(treeDescriptionPc, "treeDescriptionPc").IsNotNull();

            // Both objects are cast with as, so a wrong type yields null rather than an exception.
            // Only frameworkNodePc and treeDescriptionPc are required.
            SoldalinStorage t835Storage = deviceStorageObject as SoldalinStorage;
            IDeviceDescription instrument = deviceDescriptionObject as IDeviceDescription;

            IStringParameterDescription fileDeviceNodeParamDescr = null;
            IStringParameterDescription fileMeasurementParamDescr = null;

            Soldalin t835 = null;
            if (instrument != null)
                t835 = instrument.Device as Soldalin;

            // If the tree describes no such node type, both descriptions stay null, the warning is
            // logged, and the check below skips all further work.
            NodeType nodeType = treeDescriptionPc.GetNodeType(frameworkNodePc);
            if (treeDescriptionPc.ObberaArchiveNodeDescriptions.ContainsKey(nodeType))
            {
                string fileDeviceNodeTypeTag = Converter.TypeToString(StringAttributeType.FileDeviceNode);
                IObberaArchiveNodeDescription nodeDescr = treeDescriptionPc.ObberaArchiveNodeDescriptions[nodeType];
                if (nodeDescr.StringParameters.ObberaFrameworkParameters.ContainsKey(fileDeviceNodeTypeTag))
                    fileDeviceNodeParamDescr = nodeDescr.StringParameters.ObberaFrameworkParameters[fileDeviceNodeTypeTag];

                string fileMeasureNodeTypeTag = Converter.TypeToString(StringAttributeType.MeasurementFile);
                if (nodeDescr.StringParameters.ObberaFrameworkParameters.ContainsKey(fileMeasureNodeTypeTag))
                    fileMeasurementParamDescr = nodeDescr.StringParameters.ObberaFrameworkParameters[fileMeasureNodeTypeTag];
            }
            else
            {
                Log.WarnFormat("ObberaClimateT835MeasurementPasteHandler.CopyNodeToPc: Incompatible nodetype {0}", nodeType);
            }

            // Nothing is done unless the node actually carries a MeasurementFile parameter.
            if ((fileMeasurementParamDescr != null) && (frameworkNodePc.ContainsParameter(fileMeasurementParamDescr)))
            {
                // The folder path is upper-cased as a whole; for example, a data folder C:\Db\Data
                // gives C:\DB\DATA\T835.
                string pathProtocoll = Path.Combine(databaseDataFolder, "T835").ToUpperInvariant();

                if (!Directory.Exists(pathProtocoll))
                {
                    Log.InfoFormat("ObberaClimateT835MeasurementPasteHandler.CopyNodeToPc: creating directory {0}", pathProtocoll);
                    Directory.CreateDirectory(pathProtocoll);
                }

                // The file name is the PC measurement counter padded to ten digits, so 42 gives
                // 0000000042.xml and each counter value maps to its own file in that folder.
                pathProtocoll = Path.Combine(pathProtocoll, string.Format("{0:D10}.xml", measurementCounterPc));
                Log.InfoFormat("ObberaClimateT835MeasurementPasteHandler.CopyNodeToPc: new node measurement path = {0}", pathProtocoll);

                // Das Protkoll befindet sich schon im temporaeren DB Ordner
                string strprotocolPath = string.Empty;
                try
                {
                    // A failure here is only logged. strprotocolPath then stays empty, and the
                    // device branch below is taken.
                    strprotocolPath = treeDescriptionPc.GetStringValue(frameworkNodePc.Data as ArchiveNodeData, StringAttributeType.MeasurementFile);
                }
                catch (Exception e)
                {
                    Log.ErrorFormat("ObberaClimateT835MeasurementPasteHandler.CopyNodeToPc: can't get out attribute StringAttributeType.MeasurementFile, {0}", e.Message);
                }

                // A case-insensitive prefix test against the data folder decides what the stored
                // value is. A file already in the database is copied, and anything else is a
                // reference that the device must resolve.
                if ((string.IsNullOrEmpty(strprotocolPath) == false) && (strprotocolPath.ToUpperInvariant().StartsWith(databaseDataFolder.ToUpperInvariant())))
                {
                    // Kopiere das bereits vorhandene Protokoll unter dem Namen, das in Messwertdatei erwähnt wird.
                    CopyFileToNewNode(strprotocolPath, pathProtocoll);
                    // CopyFileToNewNode logs copy failures instead of throwing, so the parameters
                    // and Guid are updated only when the target file is present afterwards.
                    if (File.Exists(pathProtocoll))
                    {
                        frameworkNodePc.GetParameter(fileMeasurementParamDescr).Value = pathProtocoll;
                        frameworkNodePc.GetParameter(fileDeviceNodeParamDescr).Value = pathProtocoll;
                        treeDescriptionPc.SetStringValueToNode(frameworkNodePc, StringAttributeType.Guid, Guid.NewGuid().ToString());
                    }
                }
                else
                {
                    T835MeasProtocol protocol;
                    if (t835 != null)
                    {
                        protocol = t835.FindProtocol(strprotocolPath);
                        // When the device does not know the protocol, nothing is saved or logged
                        // and the node keeps its old values.
                        if (protocol != null)
                        {
                            t835.ReadProtocol(protocol, t835Storage.ProtocolManager.Protocol);
                            Log.InfoFormat("ObberaClimateT835MeasurementPasteHandler.CopyNodeToPc: creating protocol{0}", pathProtocoll);
                            t835Storage.ProtocolManager.SaveAsXml(pathProtocoll);
                            frameworkNodePc.GetParameter(fileMeasurementParamDescr).Value = pathProtocoll;
                            frameworkNodePc.GetParameter(fileDeviceNodeParamDescr).Value = pathProtocoll;
                            treeDescriptionPc.SetStringValueToNode(frameworkNodePc, StringAttributeType.Guid, Guid.NewGuid().ToString());
                        }
                    }
                    else
                    {
                        Log.ErrorFormat("ObberaClimateT835MeasurementPasteHandler.CopyNodeToPc: trying to copy a device node while device is NULL");
                    }
                }
            }
        }


        public virtual void PasteArchiveNode(IObberaArchiveTreeDescription pcTreeDescription, IBeforePasteEventArgs e)
        {
        }

        /// <summary>
        /// Copies with overwrite allowed. A missing source or any exception from File.Copy is
        /// gathered into strError and logged under the CopyNodeToPc name, so no exception from the
        /// copy reaches the caller.
        /// </summary>
        void CopyFileToNewNode(string strGuidOrPath, string measurementPath)
        {
            string strError = string.Empty;
            if (File.Exists(strGuidOrPath))
            {
                try
                {
                    File.Copy(strGuidOrPath, measurementPath, true);
                }
                catch (Exception ex)
                {
                    strError = ex.Message;
                }
            }
            else
            {
                strError = "source file doesn't exist";
            }
            if (string.IsNullOrEmpty(strError) == false)
            {
                Log.ErrorFormat("ObberaClimateT835MeasurementPasteHandler.CopyNodeToPc: can't copy file {0} to {1}, reason: {2}", strGuidOrPath, measurementPath, strError);
            }
        }
    }
}
