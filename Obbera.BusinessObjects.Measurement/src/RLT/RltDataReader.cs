/*
 * Reads an RLT protocol file through wrapmmgr and turns it into an IRltDataObject, converting
 * velocity and volume flow values into user units. ReadData opens the file, chooses one of two
 * format readers by the file object's run-time type, and disposes the file afterwards; open
 * failures and unknown types are logged and yield RltDataObject.NULL. Both format readers fill
 * geometry first, then measurement data, then probe data, because the measured grid layout depends
 * on the geometry just stored. The target unit for volume flow is kept in a field that each format
 * reader sets before volume flow is converted.
 */
using Obbera.BusinessObjects.Measurement.Interfaces.RLT;
using Obbera.DataAccess.Interfaces;
using Obbera.Library.Measurement;
using wrapmmgr;

namespace Obbera.BusinessObjects.Measurement.RLT
{
    internal sealed class RltDataReader
    {
        private static readonly Common.Logging.ILog Log = Common.Logging.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Velocity unit taken once from the configuration; it is the target unit for point values
        /// and for the overall velocity.
        /// </summary>
        private Unit _velocityUnitFromSettings;
        /// <summary>
        /// Target unit for volume flow. Each format reader sets it before ReadMeasurementData reads
        /// volume flow, and it keeps its value across calls on the same instance.
        /// </summary>
        private Unit _volumeFlowUnitFromProtocol;

        public RltDataReader(IUnitConfig config)
        {
            _velocityUnitFromSettings = config.PreferedFlow;
        }

        /// <summary>
        /// Returns a newly filled object on success and the shared RltDataObject.NULL on failure;
        /// the velocity target unit comes from the constructor's config.
        /// </summary>
        public IRltDataObject ReadData(IUnitConfig config, string path)
        {
            IRltDataObject result = RltDataObject.NULL;
            WMmFile wMmFile;
            var rRes = WMmgr.Open(out wMmFile, path);
            // A result code of 0 means the file opened; any other code is logged and gives
            // RltDataObject.NULL.
            if (rRes == 0)
            {
                try
                {
                    // The file object's run-time type selects the format reader, and the
                    // first-format type is checked first.
                    var fileProt1 = wMmFile as WMmFileProtocolRLT;
                    var fileProt2 = wMmFile as WMmFileProtocolRLT2;
                    if (wMmFile is WMmFileProtocolRLT && fileProt1 != null)
                    {
                        result = ReadDataFromFile(fileProt1);
                    }
                    else if (wMmFile is WMmFileProtocolRLT2 && fileProt2 != null)
                    {
                        result = ReadDataFromFile(fileProt2);
                    }
                    else
                    {
                        Log.Error("wMmFile is wrong type (" + wMmFile.GetType() + ")");
                        result = RltDataObject.NULL;
                    }
                }
                finally
                {
                    // Once the file is opened, it is disposed in every case, also when reading
                    // throws; the exception still reaches the caller.
                    wMmFile.Dispose();
                }
            }
            else
            {
                Log.Error("open wMmFile returned " + rRes);
                result = RltDataObject.NULL;
            }
            return result;
        }

        private IRltDataObject ReadDataFromFile(WMmFileProtocolRLT protocolFile)
        {
            IRltDataObject rltDataObject = new RltDataObject();

            // The first format holds no measurement program data, so these stay null.
            rltDataObject.MeasurementDuration = null;
            rltDataObject.MeasurementRate = null;
            rltDataObject.MeasurementType = null;
            // The volume flow unit follows the velocity setting: Velocity gives VolStrom and
            // VelocityE gives VolStromE. For any other setting the field keeps its previous value,
            // or its default on a new reader.
            if (_velocityUnitFromSettings == Unit.Velocity)
            {
                _volumeFlowUnitFromProtocol = Unit.VolStrom;
            }
            else if (_velocityUnitFromSettings == Unit.VelocityE)
            {
                _volumeFlowUnitFromProtocol = Unit.VolStromE;
            }

            // Geometry must be read before measurement data, because ReadMeasurementData chooses
            // the grid layout from the stored Geometry.
            using (var measNetworkProt = protocolFile.ProtocolInformation)
            {
                ReadGeometryData(measNetworkProt, rltDataObject);
                ReadMeasurementData(measNetworkProt, rltDataObject);
                ReadProbeData(measNetworkProt, rltDataObject);
            }

            return rltDataObject;
        }

        private IRltDataObject ReadDataFromFile(WMmFileProtocolRLT2 protocolFile)
        {
            IRltDataObject rltDataObject = new RltDataObject();
            using (var rltProt = protocolFile.ProtocolInformation)
            {
                using (var rltProtHeader = rltProt.tMeasProtocolHeader)
                {
                    using (var rltProgData = rltProtHeader.tMeasProgData)
                    {
                        // Program type, rate and duration are cast from the file's fields, and the
                        // type enum becomes its integer value.
                        rltDataObject.MeasurementType = (int)rltProgData.eMeasProgType;
                        rltDataObject.MeasurementRate = (long)rltProgData.dwMeasRate;
                        rltDataObject.MeasurementDuration = (long)rltProgData.dwDuration;
                    }
                }
                // The reference flow passes NaN as its uncertainty and is converted from its
                // stored unit to the file's view unit.
                rltDataObject.ReferenceVolumeFlow = ReadMeasuredValue(rltProt.tTargetValueFlowRate.tValueFlowRate, float.NaN, (Unit)rltProt.tTargetValueFlowRate.tValueFlowRate.wUnit, (Unit)rltProt.tTargetValueFlowRate.wViewUnit);
                // Volume flow then takes the reference flow's unit, except that a VelocityE
                // setting turns VolStrom into VolStromE so that flow follows that setting.
                _volumeFlowUnitFromProtocol = rltDataObject.ReferenceVolumeFlow.UnitOfValue;
                if (_velocityUnitFromSettings == Unit.VelocityE && _volumeFlowUnitFromProtocol == Unit.VolStrom)
                {
                    _volumeFlowUnitFromProtocol = Unit.VolStromE;
                }

                using (var measNetworkProt = rltProt.tMeasRLTProtocolData)
                {
                    ReadGeometryData(measNetworkProt, rltDataObject);
                    ReadMeasurementData(measNetworkProt, rltDataObject);
                    ReadProbeData(measNetworkProt, rltDataObject);
                }
            }
            return rltDataObject;
        }

        /// <summary>
        /// Copies the geometry fields as stored: sizes keep the file's values, units are cast from
        /// their numeric codes, and layout counts are widened to int.
        /// </summary>
        private void ReadGeometryData(_WMEASNETWORKPROTOCOLDATA protocolInformation, IRltDataObject rltDataObject)
        {
            rltDataObject.Diameter = protocolInformation.tMeasPtData.fGeometryDiameterValue;
            rltDataObject.DiameterIsoUnit = (Unit)protocolInformation.tMeasPtData.wGeometryDiameterISOUnit;
            rltDataObject.DiameterUnit = (Unit)protocolInformation.tMeasPtData.wGeometryDiameterUnit;
            rltDataObject.Geometry = ConvertGeometryTypeToGeometryKind(protocolInformation);
            rltDataObject.HolePosition = ConvertHolePositionToHoleLocation(protocolInformation);
            rltDataObject.NumberOfAxes = protocolInformation.tMeasNetworkData.tHolePositionData.tLayout.wAxis;
            rltDataObject.PointsHorizontal = protocolInformation.tMeasNetworkData.tHolePositionData.tLayout.wPointsHorizontal;
            rltDataObject.PointsPerSemiAxis = protocolInformation.tMeasNetworkData.tHolePositionData.tLayout.wPointsSemiAxis;
            rltDataObject.PointsSquare = protocolInformation.tMeasNetworkData.tHolePositionData.tLayout.wPointsSquare;
            rltDataObject.PointsVertical = protocolInformation.tMeasNetworkData.tHolePositionData.tLayout.wPointsVertical;
            rltDataObject.RectangleA = protocolInformation.tMeasPtData.fGeometryRectangleAValue;
            rltDataObject.RectangleB = protocolInformation.tMeasPtData.fGeometryRectangleBValue;
            rltDataObject.RectangleIsoUnit = (Unit)protocolInformation.tMeasPtData.wGeometryRectangleISOUnit;
            rltDataObject.RectangleUnit = (Unit)protocolInformation.tMeasPtData.wGeometryRectangleUnit;
        }

        private void ReadMeasurementData(_WMEASNETWORKPROTOCOLDATA protocolInformation, IRltDataObject rltDataObject)
        {
            var measNetworkData = protocolInformation.tMeasNetworkData;
            var holePositionData = measNetworkData.tHolePositionData;
            var layoutData = holePositionData.tLayout;
            // None and any geometry value not listed here both produce an empty 0 by 0 table.
            switch (rltDataObject.Geometry)
            {
                case GeometryKind.Circle:
                    rltDataObject.MeasuredDataTable = ReadMeasuredCircleData(layoutData, protocolInformation);
                    break;
                case GeometryKind.None:
                    rltDataObject.MeasuredDataTable = new IMeasuredDataObject[0, 0];
                    break;
                case GeometryKind.Rectangle:
                    rltDataObject.MeasuredDataTable = ReadMeasuredRectangleData(layoutData, protocolInformation);
                    break;
                default:
                    rltDataObject.MeasuredDataTable = new IMeasuredDataObject[0, 0];
                    break;
            }
            // ReadVolumeFlow uses _volumeFlowUnitFromProtocol, which the calling format reader has
            // set by this point.
            rltDataObject.Velocity = ReadVelocity(protocolInformation);
            rltDataObject.VolumeFlow = ReadVolumeFlow(protocolInformation);
            rltDataObject.TimeStamp = protocolInformation.tTimeStamp;

        }

        private IMeasuredDataObject[,] ReadMeasuredCircleData(_WLAYOUTDATA layoutData, _WMEASNETWORKPROTOCOLDATA protocolInformation)
        {
            ushort numRows = layoutData.wAxis;
            // For example, 4 axes with 5 points per semi-axis give a 4 by 10 table, and 40 points
            // are read from the file.
            int numCols = layoutData.wPointsSemiAxis<<1; // assembling measured data of 2 semi-axes into 1 row, so we have twice as many columns
            
            var measuredDataObjectList = ReadMeasuredData(numRows, numCols, protocolInformation);
            // Sorting by coordinates replaces the file's point order, so the table layout follows
            // MeasuredDataObject.CompareByCoors.
            measuredDataObjectList.Sort(MeasuredDataObject.CompareByCoors);
            
            var measuredDataTable = CreateMeasuredDataMatrix(numRows, numCols, measuredDataObjectList);
            
            return measuredDataTable;
        }

        private IMeasuredDataObject[,] ReadMeasuredRectangleData(_WLAYOUTDATA layoutData, _WMEASNETWORKPROTOCOLDATA protocolInformation)
        {
            // Rectangles map vertical points to rows and horizontal points to columns; for
            // example, 3 vertical by 4 horizontal points read 12 entries.
            int numCols = layoutData.wPointsHorizontal;
            int numRows = layoutData.wPointsVertical;

            var measuredDataObjectList = ReadMeasuredData(numRows, numCols, protocolInformation);
            measuredDataObjectList.Sort(MeasuredDataObject.CompareByCoors);

            var measuredDataTable = CreateMeasuredDataMatrix(numRows, numCols, measuredDataObjectList);   

            return measuredDataTable;
        }

        /// <summary>
        /// Fills the table row by row from the list, so list index i goes to row i / numCols and
        /// column i % numCols; with 10 columns, entry 23 lands in row 2, column 3. The list must
        /// hold at least numRows * numCols items, or the List indexer throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private IMeasuredDataObject[,] CreateMeasuredDataMatrix(int numRows, int numCols, System.Collections.Generic.List<MeasuredDataObject> measuredDataObjectList)
        {
            var linearCount = 0;
            var measuredDataTable = new IMeasuredDataObject[numRows, numCols];
            for(int row=0; row < numRows; row++)
            {
                for(int col=0; col < numCols; col++)
                {
                    var measData = measuredDataObjectList[linearCount];
                    measuredDataTable[row, col] = measData;
                    linearCount++;
                }
            }
            return measuredDataTable;
        }


        /// <summary>
        /// Reads exactly numRows * numCols points in index order 0, 1, 2 and so on, and the nested
        /// loops only count. Each value is converted from ISO to the configured velocity unit,
        /// while error and coordinates are copied as stored. Every point gets the exponent derived
        /// from the overall velocity's exponent, not an exponent of its own.
        /// </summary>
        private System.Collections.Generic.List<MeasuredDataObject> ReadMeasuredData(int numRows, int numCols, _WMEASNETWORKPROTOCOLDATA protocolInformation)
        {
            var measuredDataObjectList = new System.Collections.Generic.List<MeasuredDataObject>();
            int linearCount = 0;
            for(int row=0; row < numRows; row++)
            {
                for(int col=0; col < numCols; col++)
                {
                    _WMEASNETWORKPOINTDATA measData = protocolInformation.get_tMeasPointList(linearCount);
                    linearCount++;

                    var measuredDataObject = new MeasuredDataObject()
                    {
                        Error = measData.fError,
                        Value = UnitConversion.ISOToUser(measData.fValue, _velocityUnitFromSettings),
                        CoorX = measData.fXPos,
                        CoorY = measData.fYPos,
                        Exp = UnitConversion.GetDestinationExponent(protocolInformation.tVelocity.byExp, Unit.Velocity, _velocityUnitFromSettings)
                    };

                    measuredDataObjectList.Add(measuredDataObject);
                }
            }
            return measuredDataObjectList;
        }



        /// <summary>
        /// Takes the probe ident from the probe's channel info and casts the probe serial number to
        /// MeasIdent.
        /// </summary>
        private void ReadProbeData(_WMEASNETWORKPROTOCOLDATA protocolInformation, IRltDataObject rltDataObject)
        {
            rltDataObject.ProbeIdent = protocolInformation.tMeasNetworkData.tProbe.ChannelInfo.dwIdent;
            rltDataObject.ProbeSerialNumber = ConvertProbeSerialToMeasIdent(protocolInformation.tMeasNetworkData.tProbe.dwSerialNumber);
        }
        /// <summary>
        /// If reading the geometry field throws, None is returned, which later gives an empty
        /// measured table.
        /// </summary>
        private GeometryKind ConvertGeometryTypeToGeometryKind(_WMEASNETWORKPROTOCOLDATA protocolInformation)
        {
            try
            {
                return (GeometryKind)protocolInformation.tMeasPtData.eGeometry;
            }
            catch (System.Exception)
            {
                return GeometryKind.None;
            }
        }

        /// <summary>
        /// If reading the hole position throws, Front is used.
        /// </summary>
        private HoleLocation ConvertHolePositionToHoleLocation(_WMEASNETWORKPROTOCOLDATA protocolInformation)
        {
            try
            {
                return (HoleLocation)protocolInformation.tMeasNetworkData.tHolePositionData.eHolePosition;
            }
            catch (System.Exception)
            {
                return HoleLocation.Front;
            }
        }

        /// <summary>
        /// Casts the serial number straight to MeasIdent; the Invalid fallback is only used if this
        /// throws.
        /// </summary>
        private Interfaces.MeasIdent ConvertProbeSerialToMeasIdent(uint probeSerial)
        {
            try
            {
                return (Interfaces.MeasIdent)probeSerial;
            }
            catch (System.Exception)
            {
                return Interfaces.MeasIdent.Invalid;
            }
        }

        /// <summary>
        /// Velocity is stored in the base unit Velocity and converted to the configured velocity
        /// unit.
        /// </summary>
        private IMeasurementValue ReadVelocity(_WMEASNETWORKPROTOCOLDATA protocolInformation)
        {
            return ReadMeasuredValue(protocolInformation.tVelocity, protocolInformation.fVelocityUncertaintyValue, Unit.Velocity, _velocityUnitFromSettings);
        }

        /// <summary>
        /// Volume flow is stored in the base unit VolStrom and converted to the unit chosen by the
        /// format reader.
        /// </summary>
        private IMeasurementValue ReadVolumeFlow(_WMEASNETWORKPROTOCOLDATA protocolInformation)
        {
            return ReadMeasuredValue(protocolInformation.tVolFlow, protocolInformation.fVolFlowUncertaintyValue, Unit.VolStrom, _volumeFlowUnitFromProtocol);
        }

        /// <summary>
        /// Converts both value and uncertainty into destinationUnit with ISOToUser, and adjusts the
        /// stored exponent from actualBaseUnit to destinationUnit. The result carries
        /// destinationUnit as its unit.
        /// </summary>
        private IMeasurementValue ReadMeasuredValue(_WTMEASVALUE measValue, float uncertainty, Unit actualBaseUnit, Unit destinationUnit)
        {
            var rawValueExponent = measValue.byExp;
            var rawValue = measValue.fValue;
            var destinationValue = UnitConversion.ISOToUser(rawValue, destinationUnit);
            var destinationExponent = UnitConversion.GetDestinationExponent(rawValueExponent, actualBaseUnit, destinationUnit);
            var destinationUncertainty = UnitConversion.ISOToUser(uncertainty, destinationUnit);
            var measurementValue = new MeasurementValue(destinationExponent, destinationUncertainty, destinationUnit, destinationValue);

            return measurementValue;
        }

    }
}
