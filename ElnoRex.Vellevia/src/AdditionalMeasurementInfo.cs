/*
 * Collects descriptive attributes for one archived measurement of the Vellevia device type and
 * exposes them as string dictionaries keyed by attribute name, grouped by archive node type.
 * Initialize reads the path stored on the first archive node. A path ending in .ARG is opened
 * through WMmgr and read according to the runtime class of the file (PMV, NET, plain protocol with
 * optional WBGT, RLT, RLT2, TURB). A path ending in .XML is described from the IProtocol and the
 * node's ancestors. The readers write into four shared attribute dictionaries and register them,
 * plus extra measurement groups, in _groups; values are stored as formatted text and
 * Dictionary.Add is used throughout, so most keys can be written only once per Initialize. The air
 * density computed while reading a measuring point is kept in a field and reused by the RLT
 * measuring-program reader that runs after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obbera.Base.StructureDescription;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces;
using ElnoRex.Interfaces;
using Obbera.BusinessObjects.Instrument.Interfaces;
using Obbera.Library.Measurement;
using Unit = Obbera.Library.Measurement.Unit;
using wrapmmgr;
using Common.Logging;
using Obbera.BusinessObjects.Archive;
using Obbera.BusinessObjects.Archive.Interfaces;
using System.Collections;

namespace ElnoRex.Vellevia
{
    /// <summary>
    /// Marked with device type "Vellevia". The dictionaries are created only by Initialize, so
    /// every property returns null before that call.
    /// </summary>
    [AdditionalMeasurementInfo(DeviceType = "Vellevia")]
    public class AdditionalMeasurementInfo : IAdditionalMeasurementInfo
    {
        /// <summary>
        /// Decimal digits for turbulence and draught rating, for the main probe and for each extra
        /// probe alike. With 0 digits a value such as 12.4 is stored as "12".
        /// </summary>
        private const byte TURBULENCE_NUM_DECIMAL_DIGITS = 0;
        private const byte DRAUGHT_RATING_NUM_DECIMAL_DIGITS = 0;
        /// <summary>
        /// Fixed channel positions in a PMV protocol. The mean PMV comes from column 4, the PPD
        /// precision from column 5 and CO2 from column 6. The code reads these columns without
        /// checking channel types, so PMV protocols must keep this column order.
        /// </summary>
        private const int PmvColumnIndex = 4;
        private const int PpdColumnIndex = 5;
        private const int CO2ColumnIndex = 6;
        /// <summary>
        /// A protocol counts as WBGT only with exactly this many channels, all in temperature
        /// units. The indexes below then name the column each of the five means is read from.
        /// </summary>
        private const int NumberOfWbgtChannels = 5;
        private const int WbgtRadiationColumnIndex = 0;
        private const int WbgtAmbientColumnIndex = 1;
        private const int WbgtHumidityColumnIndex = 2;
        private const int WbgtColumnIndex = 3;
        private const int WbgtSColumnIndex = 4;

        /// <summary>
        /// Class-wide logger. Conversion failures and an invalid program end time are reported here
        /// instead of being thrown.
        /// </summary>
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Attribute bags for the measure site, measuring point, measuring program and the protocol
        /// itself. Readers fill them directly, and initializeGroups or
        /// InitializeGeneralMeasurementGroups registers these same instances in _groups under
        /// node-type keys. Later writes therefore show up through both the properties and Groups.
        /// </summary>
        private Dictionary<string, string> _protocolMeasureSiteAttributes;
        private Dictionary<string, string> _protocolMeasuringPointAttributes;
        private Dictionary<string, string> _protocolMeasuringProgramAttributes;
        private Dictionary<string, string> _protocolAttributes;

        /// <summary>
        /// _rltVelocityUnitFromSettings is the preferred flow unit passed to Initialize and is the
        /// target unit for RLT velocity values. _rltVolumeFlowUnitFromProtocol is assigned only by
        /// the RLT2 reader and is the target unit for RLT volume flow values.
        /// </summary>
        private Unit _rltVelocityUnitFromSettings;
        private Unit _rltVolumeFlowUnitFromProtocol;
        /// <summary>
        /// Maps a group name (a node type string, or a measurement key such as
        /// "Enum.Archive.KlimaNode.PMVMeasurement") to its attribute dictionary. This is the object
        /// Groups returns.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> _groups;
        /// <summary>
        /// Air density from the last measuring point read; NaN means none was computed. It is set
        /// only in the constructor and by AddDensityAttribute, so Initialize does not reset it, and
        /// ReadRLTMeasuringProgram copies it only when it is a number.
        /// </summary>
        private float _fAirDensity;

        /// <summary>
        /// Starts with NaN density, so the RLT program reader adds no P.AirDensity.Duplicate entry
        /// unless a measuring point reader has computed a density first.
        /// </summary>
        public AdditionalMeasurementInfo()
        {
            _fAirDensity = Single.NaN;
        }

        /// <summary>
        /// Rebuilds every dictionary, then fills them from the first node only. nodes must not be
        /// empty, because First throws InvalidOperationException on an empty sequence. preferedFlow
        /// becomes the target unit for RLT velocity values. A path with neither extension leaves
        /// _groups empty but not null.
        /// </summary>
        public void Initialize(IProtocolManager protocolManager, IEnumerable<IArchiveNode> nodes, IObberaArchiveTreeDescription obberaArchiveTreeDescription,
                               Unit preferedTemperature, Unit preferedClimatePressure, Unit preferedFlow)
        {
            IProtocol protocol = protocolManager.Protocol;
            var node = nodes.First();

            _protocolMeasureSiteAttributes = new Dictionary<string, string>();
            _protocolMeasuringPointAttributes = new Dictionary<string, string>();
            _protocolMeasuringProgramAttributes = new Dictionary<string, string>();
            _protocolAttributes = new Dictionary<string, string>();
            _groups = new Dictionary<string, Dictionary<string, string>>();
            _rltVelocityUnitFromSettings = preferedFlow;
            // The Protocol default is replaced at once by the node type the tree description
            // reports. That type is passed on when reading the node's string attribute 0.
            NodeType nType = NodeType.Protocol;
            nType = obberaArchiveTreeDescription.GetNodeType(node);

            // String attribute 0 is treated as the file path and upper-cased, so the extension
            // tests match ".arg" and ".ARG" alike.
            string path = obberaArchiveTreeDescription.GetStringValue(node, nType, StringAttributeType.StringAttributeIndex0);
            path = path.ToUpperInvariant();
            if (!string.IsNullOrEmpty(path) && path.EndsWith(".ARG"))
            {
                // The .ARG branch opens the file itself. The IProtocol is still passed because the
                // PMV, NET and WBGT readers compute channel means from it.
                initializeGroups(path, protocol);
            }
            else if (path.EndsWith(".XML"))
            {
                // For .XML protocols the site and point names are taken from the protocol node's
                // ancestors in the archive tree.
                IArchiveNode nodeParent = node.Parent;
                this.InitializeGeneralMeasurementGroups(obberaArchiveTreeDescription, protocol, nodeParent);
            }
        }

        /// <summary>
        /// Builds the four groups for an XML protocol. The measuring point is named after the
        /// protocol node's parent and the measure site after the grandparent. Both names default to
        /// the empty string, so each of these two groups holds its name key even when the node has
        /// no parent.
        /// </summary>
        private void InitializeGeneralMeasurementGroups(IObberaArchiveTreeDescription treeDescription, IProtocol proto, IArchiveNode parentNode)
        {
            string measureSiteValue = string.Empty;
            string measuringPointValue = string.Empty;

            if (parentNode != null)
            {
                measuringPointValue = parentNode.Name;

                IArchiveNode nodeParent = parentNode.Parent;
                if (nodeParent != null)
                {
                    // A grandparent of one of the archive-level node types is not used as a site,
                    // and the site name then stays empty. A grandparent of any other type gives
                    // its name.
                    NodeType type = treeDescription.GetNodeType(nodeParent);
                    if (type != NodeType.Archives && type != NodeType.MeasurementInstrumentArchives && type != NodeType.MeasurementInstrumentArchive && type != NodeType.NextDaysRoot)
                    {
                        measureSiteValue = nodeParent.Name;
                    }
                }
            }

            _protocolMeasureSiteAttributes.Add(NodeType.MeasureSite.TypeToString(), measureSiteValue);
            _protocolMeasuringPointAttributes.Add(NodeType.MeasuringPoint.TypeToString(), measuringPointValue);

            // Start time, channel count and data row count go under the same generic indexed keys
            // that ReadMeasurement writes for .ARG files: DateTimeAttributeIndex1,
            // LongAttributeIndex0 and LongAttributeIndex1.
            _protocolAttributes.Add(DateTimeAttributeType.DateTimeAttributeIndex1.TypeToString(), proto.StartTime.ToString());

            _protocolAttributes.Add(LongAttributeType.LongAttributeIndex0.TypeToString(), proto.Channels.Count.ToString());
            _protocolAttributes.Add(LongAttributeType.LongAttributeIndex1.TypeToString(), proto.MeasureDataRows.Count.ToString());

            // XML protocols are always recorded as the punctual measuring type, and no other
            // program attributes are written for them.
            _protocolMeasuringProgramAttributes.Add(IntegerAttributeType.MeasuringType.TypeToString(), "Enum.Archive.Klima.IntegerAttribute.MeasuringTypePunctual");

            // Add serial numbers and probenames
            _protocolAttributes.Add("Probe.Names", proto.Instrument);
            _protocolAttributes.Add("Probe.Serials", proto.SerialNumber);

            // f√ºr das Emissivity
            _protocolAttributes.Add("Pro.Emissivity", proto.OptionalInformations.EmissivityRange);

            // Registers the dictionary instances themselves, not copies, so changes made through
            // the properties are visible in Groups.
            _groups.Add(NodeType.MeasuringProgram.TypeToString(), _protocolMeasuringProgramAttributes);
            _groups.Add(NodeType.Protocol.TypeToString(), _protocolAttributes);
            _groups.Add(NodeType.MeasureSite.TypeToString(), _protocolMeasureSiteAttributes);
            _groups.Add(NodeType.MeasuringPoint.TypeToString(), _protocolMeasuringPointAttributes);
        }


        /// <summary>
        /// Opens the .ARG file and dispatches on its runtime class. The type tests are independent
        /// ifs, not else-ifs, so a file object that matches several of the tested classes runs
        /// every matching block. Those blocks must then add different keys to _groups, or
        /// Dictionary.Add throws ArgumentException. The site and point groups are added once for
        /// any opened file.
        /// </summary>
        private void initializeGroups(string currentPath, IProtocol protocol)
        {
            WMmFile wMMgrMeasFile;

            // Only a zero return together with a non-null file object is read. Any other result
            // leaves _groups empty.
            if (WMmgr.Open(out wMMgrMeasFile, currentPath) == 0)
            {
                if (wMMgrMeasFile != null)
                {
                    // The PMV and NET readers build their own extra group and do not write to the
                    // four shared dictionaries.
                    if (wMMgrMeasFile is wrapmmgr.WMmFileProtocolPMV)
                    {
                        ReadWMmFileProtocolPMV(wMMgrMeasFile as wrapmmgr.WMmFileProtocolPMV, protocol);
                    }
                    if (wMMgrMeasFile is wrapmmgr.WMmFileProtocolNET)
                    {
                        ReadWMmFileProtocolNET(wMMgrMeasFile as wrapmmgr.WMmFileProtocolNET, protocol);
                    }

                    // For a plain protocol the program and protocol groups are registered before
                    // the WBGT check. That check only adds a separate group when the channel
                    // layout matches.
                    if (wMMgrMeasFile is wrapmmgr.WMmFileProtocol)
                    {
                        ReadWMmProg(wMMgrMeasFile as wrapmmgr.WMmFileProtocol);

                        _groups.Add(NodeType.MeasuringProgram.TypeToString(), _protocolMeasuringProgramAttributes);
                        _groups.Add(NodeType.Protocol.TypeToString(), _protocolAttributes);

                        ReadWMmProgWBGT(protocol);
                    }

                    // RLT and RLT2 files reuse the shared program and protocol dictionaries but
                    // register them under the RLT node-type keys instead of the generic ones.
                    if (wMMgrMeasFile is wrapmmgr.WMmFileProtocolRLT)
                    {
                        ReadWMmFileProtocolRLT(wMMgrMeasFile as wrapmmgr.WMmFileProtocolRLT);

                        _groups.Add(NodeType.RltMeasuringProgram.TypeToString(), _protocolMeasuringProgramAttributes);
                        _groups.Add(NodeType.RltMeasurement.TypeToString(), _protocolAttributes);
                    }

                    if (wMMgrMeasFile is wrapmmgr.WMmFileProtocolRLT2)
                    {
                        ReadWMmFileProtocolRLT2(wMMgrMeasFile as wrapmmgr.WMmFileProtocolRLT2);

                        _groups.Add(NodeType.RltMeasuringProgram.TypeToString(), _protocolMeasuringProgramAttributes);
                        _groups.Add(NodeType.RltMeasurement.TypeToString(), _protocolAttributes);
                    }

                    // Turbulence files also reuse the shared dictionaries, registered under the
                    // turbulence node-type keys.
                    if (wMMgrMeasFile is wrapmmgr.WMmFileProtocolTURB)
                    {
                        ReadWMmFileProtocolTURB(wMMgrMeasFile as wrapmmgr.WMmFileProtocolTURB);
                        _groups.Add(NodeType.TurbulenceMeasuringProgram.TypeToString(), _protocolMeasuringProgramAttributes);
                        _groups.Add(NodeType.TurbulenceMeasurement.TypeToString(), _protocolAttributes);
                    }

                    // Registered for every opened file, even when no reader above filled them, so
                    // these two groups can be present but empty.
                    _groups.Add(NodeType.MeasureSite.TypeToString(), _protocolMeasureSiteAttributes);
                    _groups.Add(NodeType.MeasuringPoint.TypeToString(), _protocolMeasuringPointAttributes);

                    // By this point every value has been copied into strings, so the wrapper file
                    // is closed and disposed.
                    wMMgrMeasFile.Close();
                    wMMgrMeasFile.Dispose();
                    wMMgrMeasFile = null;
                }
            }
        }

        /// <summary>
        /// Returns the live dictionary, not a copy. It is null before Initialize, and changes made
        /// by a caller alter this object's state.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> Groups
        {
            get
            {
                return _groups;
            }
        }

        /// <summary>
        /// Like the other attribute properties, returns the field itself rather than a copy.
        /// </summary>
        public Dictionary<string, string> ProtocolMeasureSiteAttributes
        {
            get
            {
                return _protocolMeasureSiteAttributes;
            }
        }

        public Dictionary<string, string> ProtocolMeasuringPointAttributes
        {
            get
            {
                return _protocolMeasuringPointAttributes;
            }
        }

        public Dictionary<string, string> ProtocolMeasuringProgramAttributes
        {
            get
            {
                return _protocolMeasuringProgramAttributes;
            }
        }

        public Dictionary<string, string> ProtocolAttributes
        {
            get
            {
                return _protocolAttributes;
            }
        }


        /// <summary>
        /// Reads a turbulence file in a fixed order: site, point, a constant program, then the
        /// measurement. The site reader writes the MeasureSite key into both _protocolAttributes
        /// and the site dictionary.
        /// </summary>
        private void ReadWMmFileProtocolTURB(WMmFileProtocolTURB file)
        {
            ReadTurbMeasureSite(file);
            ReadTurbMeasuringPoint(file);
            ReadTurbFakeProgram(file);
            ReadTurbMeasurement(file);
        }

        //we need this FakeProgram for a MeasurementType HeaderPresenter
        private void ReadTurbFakeProgram(WMmFileProtocolTURB file)
        {
            // The program values are fixed strings, not read from the file: interval "1" and
            // duration "180". The using block only disposes ProtocolInformation afterwards.
            using (file.ProtocolInformation)
            {
                _protocolMeasuringProgramAttributes.Add(LongAttributeType.MeasuringInterval.TypeToString(), "1");
                _protocolMeasuringProgramAttributes.Add(LongAttributeType.MeasurementDuration.TypeToString(), "180");
            }
        }

        /// <summary>
        /// The site name goes into _protocolAttributes as well as the site dictionary. The address
        /// and contact fields are then added through the shared site helper.
        /// </summary>
        private void ReadTurbMeasureSite(WMmFileProtocolTURB file)
        {
            _protocolAttributes.Add(NodeType.MeasureSite.TypeToString(), file.ProtocolInformation.ucszMeasLocName);
            //muss ich trotzdem rein wegen HasColumn
            using (var info = file.ProtocolInformation)
            {
                _protocolMeasureSiteAttributes.Add(NodeType.MeasureSite.TypeToString(), info.ucszMeasLocName);
                using (var data = info.tMeasLocData)
                {
                    AddProtocolMeasureSiteAttributes(data);
                }
            }
        }

        /// <summary>
        /// Passes withCalInfo false and a null dictionary, so no measuring point calibration data
        /// is collected for turbulence files. Density and geometry are still written by the helper.
        /// </summary>
        private void ReadTurbMeasuringPoint(WMmFileProtocolTURB file)
        {
            _protocolMeasuringPointAttributes.Add(NodeType.MeasuringPoint.TypeToString(), file.ProtocolInformation.ucszMeasPtName);
            using (var data = file.ProtocolInformation.tMeasPtData)
            {
                Dictionary<string, string> dummy = null;
                AddProtocolMeasuringPointAttributes(data, false, ref dummy);
            }
        }


        /// <summary>
        /// Fills the turbulence protocol attributes for the main probe and, through
        /// ProtocolAdditionalData, for up to two extra probes numbered 2 and 3. Probe names,
        /// serials and cal info are gathered in local dictionaries as newline-joined lists and
        /// copied into _protocolAttributes only at the end, so each list key is added once. The
        /// seconds measured are stored under both LongAttributeIndex11 and LongAttributeIndex1.
        /// </summary>
        private void ReadTurbMeasurement(WMmFileProtocolTURB file)
        {
            _protocolAttributes.Add(NodeType.TurbulenceMeasurement.TypeToString(), file.LongName);
            _protocolAttributes.Add(NodeType.Protocol.TypeToString(), file.LongName);

            using (var info = file.ProtocolInformation)
            {
                _protocolAttributes.Add(DateTimeAttributeType.ValidFrom.TypeToString(), info.tTimeStamp.ToString());
                _protocolAttributes.Add(LongAttributeType.LongAttributeIndex11.TypeToString(), info.bySecsMeasured.ToString());
                _protocolAttributes.Add(LongAttributeType.LongAttributeIndex1.TypeToString(), info.bySecsMeasured.ToString());

                string serialnumber = info.dwSerNr.ToString();
                _protocolAttributes.Add(StringAttributeType.InstrumentSerialNumber.TypeToString(), serialnumber);

                Dictionary<string, string> calInfosValues = new Dictionary<string, string>();
                Dictionary<string, string> probes = new Dictionary<string, string>();
                AppendToDictionary(ref probes, "Probe.Names", info.ecAlias);
                AppendToDictionary(ref probes, "Probe.Serials", serialnumber);
                // The main probe's serial also becomes the program's serial number attribute.
                _protocolMeasuringProgramAttributes.Add(StringAttributeType.SerialNumber.TypeToString(), serialnumber);

                // Main probe cal info is recorded with an empty probe name, so the
                // CalInfo.Probenames list gets an empty line for these records while the serial is
                // filled in.
                using (var calInfoData = info.tTemperatureCalInfo)
                {
                    AddProtocolCalInfoAttributes(calInfoData, ref calInfosValues, "", serialnumber);
                }

                using (var calInfoData = info.tVelocityCalInfo)
                {
                    AddProtocolCalInfoAttributes(calInfoData, ref calInfosValues, "", serialnumber);
                }

                //for 2-probe version, we have an additional data structure in WMmFileProtocolTURB
                using (_WMEASTURBADDDATA proAddData = file.ProtocolAdditionalData)
                {
                    // The main probe's exponents are read at index 0 of the additional data. A
                    // stored 0 is replaced by -1 for temperature, and AddISOAndUserValue negates
                    // it into one decimal digit: 21.46 is stored as "21.5".
                    sbyte tempExp = proAddData.get_byTempExp(0);
                    if (tempExp == 0)
                        tempExp = -1;
                    AddISOAndUserValue(ref _protocolAttributes, FloatAttributeType.MeanTemperature, info.fMeanTemperature, info.wTemperatureISOUnit, tempExp, info.wTemperatureUnit, "Turb.MeanTemperatureConverted", "Turb.MeanTemperatureUnit");
                    // Turbulence and draught rating are stored with no decimals and have no
                    // converted or unit counterpart.
                    AddFloatAttribute(ref _protocolAttributes, FloatAttributeType.Turbulence, info.fTurbulence, TURBULENCE_NUM_DECIMAL_DIGITS);
                    AddFloatAttribute(ref _protocolAttributes, FloatAttributeType.DraughtRating, info.fDraughtRating, DRAUGHT_RATING_NUM_DECIMAL_DIGITS);
                    _protocolAttributes.Add("Turb.Probe.1", info.ecAlias);


                    // For velocity a stored exponent of 0 becomes -2, so the ISO mean velocity
                    // keeps two decimals: 0.187 becomes "0.19".
                    sbyte velExp = proAddData.get_byVelExp(0);
                    if (velExp == 0)
                        velExp = -2;
                    AddISOAndUserValue(ref _protocolAttributes, "Turb.MeanFlowVelocityISO", info.fMeanFlowVelocity, info.wFlowVelocityISOUnit, velExp, info.wFlowVelocityUnit, "Turb.MeanFlowVelocity", "Turb.MeanFlowVelocityUnit");

                    //need to check parameters for probe 2 & 3
                    int probeIndex = 0;
                    // A second probe exists when wNumProbes is above 1. Its measured values are
                    // read at probeIndex 0 of the additional-data arrays, while its serial is read
                    // at probeIndex + 1.
                    if (proAddData.wNumProbes > 1)
                    {
                        probeIndex = 0;
                        serialnumber = proAddData.get_dwSerNr(probeIndex + 1).ToString();
                        string alias = proAddData.tAliasSet1;
                        _protocolAttributes.Add("Turb.Probe.2", alias);
                        _protocolAttributes.Add("Turb.Percent.2", "%");

                        AppendToDictionary(ref probes, "Probe.Serials", serialnumber);
                        AppendToDictionary(ref probes, "Probe.Names", alias);

                        AddTurbAdditionalData(proAddData, probeIndex);
                        AddAdditionalProtocolCalInfoAttributes(ref calInfosValues, proAddData, probeIndex, serialnumber, alias);

                        // A third probe is read only when the count is exactly 3. probeIndex then
                        // becomes 1, so its values come from index 1 and its serial from index 2.
                        if (proAddData.wNumProbes == 3)
                        {
                            probeIndex++;
                            serialnumber = proAddData.get_dwSerNr(probeIndex + 1).ToString();
                            alias = proAddData.tAliasSet2;
                            AddAdditionalProtocolCalInfoAttributes(ref calInfosValues, proAddData, probeIndex, serialnumber, alias);

                            AppendToDictionary(ref probes, "Probe.Serials", serialnumber);
                            AppendToDictionary(ref probes, "Probe.Names", alias);
                            _protocolAttributes.Add("Turb.Percent.3", "%");
                            _protocolAttributes.Add("Turb.Probe.3", alias);

                            AddTurbAdditionalData(proAddData, probeIndex);
                        }
                    }
                }


                // Probe lists and cal info are merged last. Add would throw if a reader above had
                // already written one of these keys into _protocolAttributes.
                foreach (var k in probes.Keys)
                {
                    _protocolAttributes.Add(k, probes[k]);
                }

                foreach (var k in calInfosValues.Keys)
                {
                    _protocolAttributes.Add(k, calInfosValues[k]);
                }
            }
        }

        /// <summary>
        /// Collects the temperature and velocity calibration records of one extra probe. index is
        /// its position in the additional-data arrays (0 for probe 2), and the records are tagged
        /// with the probe's alias and serial.
        /// </summary>
        private void AddAdditionalProtocolCalInfoAttributes(ref Dictionary<string, string> calInfos, _WMEASTURBADDDATA addData, int index, string probeSerial, string probeName)
        {
            using (var calInfoData = addData.get_tTemperatureCalInfo(index))
            {
                AddProtocolCalInfoAttributes(calInfoData, ref calInfos, probeName, probeSerial);
            }

            using (var calInfoData = addData.get_tVelocityCalInfo(index))
            {
                AddProtocolCalInfoAttributes(calInfoData, ref calInfos, probeName, probeSerial);
            }
        }

        /// <summary>
        /// Stores one extra probe's means under the main probe's keys plus the suffix "." and index
        /// + 2, so index 0 writes "Turb.MeanFlowVelocity.2". A NaN value leaves its keys out.
        /// Exponents are read at index + 1 and passed as read, so an exponent of 0 gives whole
        /// numbers.
        /// </summary>
        private void AddTurbAdditionalData(_WMEASTURBADDDATA addData, int index)
        {
            string postFix = "." + (index + 2);
            float v = addData.get_fMeanFlowVelocity(index);
            if (!float.IsNaN(v))
            {
                AddISOAndUserValue(ref _protocolAttributes, "Turb.MeanFlowVelocityISO" + postFix, v, addData.get_wFlowVelocityISOUnit(index), addData.get_byVelExp(index + 1), addData.get_wFlowVelocityUnit(index), "Turb.MeanFlowVelocity" + postFix, "Turb.MeanFlowVelocityUnit" + postFix);
            }

            v = addData.get_fMeanTemperature(index);
            if (!float.IsNaN(v))
            {
                AddISOAndUserValue(ref _protocolAttributes, FloatAttributeType.MeanTemperature.TypeToString() + postFix, v, addData.get_wTemperatureISOUnit(index), addData.get_byTempExp(index + 1), addData.get_wTemperatureUnit(index), "Turb.MeanTemperatureConverted" + postFix, "Turb.MeanTemperatureUnit" + postFix);
            }

            v = addData.get_fTurbulence(index);
            if (!float.IsNaN(v))
            {
                AddFloatAttribute(ref _protocolAttributes, FloatAttributeType.Turbulence.TypeToString() + postFix, addData.get_fTurbulence(index), TURBULENCE_NUM_DECIMAL_DIGITS);
            }

            v = addData.get_fDraughtRating(index);
            if (!float.IsNaN(v))
            {
                AddFloatAttribute(ref _protocolAttributes, FloatAttributeType.DraughtRating.TypeToString() + postFix, v, DRAUGHT_RATING_NUM_DECIMAL_DIGITS);
            }
        }

        /// <summary>
        /// Sets the punctual measuring type, then reads site, point, program and measurement from
        /// one network data block. The point must come before the program, because the program
        /// reader reuses the air density the point helper computes.
        /// </summary>
        private void ReadWMmFileProtocolRLT(WMmFileProtocolRLT file)
        {
            _protocolMeasuringProgramAttributes.Add(IntegerAttributeType.MeasuringType.TypeToString(), "Enum.Archive.Klima.IntegerAttribute.MeasuringTypePunctual");
            using (var info = file.ProtocolInformation)
            {
                ReadRLTMeasureSite(info);
                ReadRLTMeasuringPoint(info);
                ReadRLTMeasuringProgram(info);
                this.ReadRLTMeasurement(info, file.LongName);
            }
        }

        /// <summary>
        /// Reads program data from the header, then the target volume flow, then the same network
        /// block the RLT reader uses. The flow's view unit is saved in
        /// _rltVolumeFlowUnitFromProtocol before ReadRLTMeasurement runs, because that method
        /// converts the mean volume flow and its uncertainty into this unit.
        /// </summary>
        private void ReadWMmFileProtocolRLT2(WMmFileProtocolRLT2 rlt2)
        {
            using (var rltpotocoldata = rlt2.ProtocolInformation)
            {
                using (var protocolHeader = rltpotocoldata.tMeasProtocolHeader)
                {
                    using (var measProgData = protocolHeader.tMeasProgData)
                    {
                        AddProtocolMeasuringProgramAttributes(measProgData);
                    }
                }
                using (var valueFlow = rltpotocoldata.tTargetValueFlowRate)
                {
                    using (var value = valueFlow.tValueFlowRate)
                    {
                        AddISOAndUserValue(ref _protocolAttributes, "RltPro.ReferenceVolumeFlow", value.fValue, value.wUnit, value.byExp, valueFlow.wViewUnit, "RltPro.ReferenceVolumeFlowConverted", "RltPro.ReferenceVolumeFlowUnit");
                        _rltVolumeFlowUnitFromProtocol = (Unit)valueFlow.wViewUnit;

                        // When the settings ask for Unit.Velocity and the protocol's view unit is
                        // Unit.VolStrom, the volume flow target becomes Unit.VolStromM3PerSec.
                        // Otherwise the protocol's unit is kept as it is.
                        if (_rltVelocityUnitFromSettings == Unit.Velocity
                            && _rltVolumeFlowUnitFromProtocol == Unit.VolStrom)
                        {
                            _rltVolumeFlowUnitFromProtocol = Unit.VolStromM3PerSec;
                        }
                    }
                }

                using (var protocolData = rltpotocoldata.tMeasRLTProtocolData)
                {
                    ReadRLTMeasureSite(protocolData);
                    ReadRLTMeasuringPoint(protocolData);
                    ReadRLTMeasuringProgram(protocolData);
                    this.ReadRLTMeasurement(protocolData, rlt2.LongName);
                }
            }
        }

        /// <summary>
        /// Shared by the RLT and RLT2 readers: the site name plus the address and contact fields
        /// from the network data block.
        /// </summary>
        private void ReadRLTMeasureSite(_WMEASNETWORKPROTOCOLDATA protData)
        {
            _protocolMeasureSiteAttributes.Add(NodeType.MeasureSite.TypeToString(), protData.ucszMeasLocName);
            using (var data = protData.tMeasLocData)
            {
                AddProtocolMeasureSiteAttributes(data);
            }
        }

        /// <summary>
        /// As for turbulence files, no point calibration data is collected here. Density, pressure
        /// and geometry are still written by the point helper.
        /// </summary>
        private void ReadRLTMeasuringPoint(_WMEASNETWORKPROTOCOLDATA protocolData)
        {
            _protocolMeasuringPointAttributes.Add(NodeType.MeasuringPoint.TypeToString(), protocolData.ucszMeasPtName);
            using (var data = protocolData.tMeasPtData)
            {
                Dictionary<String, String> dummy = null;
                AddProtocolMeasuringPointAttributes(data, false, ref dummy);
            }
        }

        /// <summary>
        /// Stores the network's name, probe identity, velocity cal info, uncertainty and edge
        /// spacing values, and the grid layout. The ISO exponents are fixed here: -3 gives three
        /// decimals for duct dimension accuracy and edge spacings, and -1 gives one decimal for the
        /// air density uncertainty.
        /// </summary>
        private void ReadRLTMeasuringProgram(_WMEASNETWORKPROTOCOLDATA protocolData)
        {
            _protocolMeasuringProgramAttributes.Add(NodeType.RltMeasuringProgram.TypeToString(), protocolData.ucszMeasNetworkName);
            using (var networkData = protocolData.tMeasNetworkData)
            {
                Dictionary<string, string> calInfos = new Dictionary<string, string>();
                Dictionary<string, string> probes = new Dictionary<string, string>();
                string serial = "";
                string name = networkData.ucszAlias;

                using (var probedata = networkData.tProbe)
                {
                    AppendToDictionary(ref probes, "Probe.Names", name);
                    serial = probedata.dwSerialNumber.ToString();
                    AppendToDictionary(ref probes, "Probe.Serials", serial);
                    _protocolMeasuringProgramAttributes.Add(StringAttributeType.SerialNumber.TypeToString(), probedata.dwSerialNumber.ToString());
                }

                using (var calInfoData = networkData.tCalInfoVelocity)
                {
                    AddProtocolCalInfoAttributes(calInfoData, ref calInfos,name,serial);
                }
                AddISOAndUserValue(ref _protocolMeasuringProgramAttributes, FloatAttributeType.AccuracyOfDuctDimensions, networkData.fUncertaintyChannelValue, networkData.wUncertaintyChannelISOUnit, -3, networkData.wUncertaintyChannelUnit, "Rlt.AccuracyOfDuctDimensionsConverted", "Rlt.AccuracyOfDuctDimensionsUnit");

                AddISOAndUserValue(ref _protocolMeasuringProgramAttributes, FloatAttributeType.UncertaintyOfAirDensity, networkData.fUncertaintyDensityValue, networkData.wUncertaintyDensityISOUnit, -1, networkData.wUncertaintyDensityUnit, "Rlt.UncertaintyOfAirDensityConverted", "Rlt.UncertaintyOfAirDensityUnit");

                // Copies the measuring point's density into the point dictionary under a separate
                // key, because P.AirDensity is already present there. It uses one ISO decimal and
                // is converted into the unit used for the density uncertainty. It is skipped while
                // the density is NaN.
                if (!float.IsNaN(_fAirDensity))
                {
                    AddISOAndUserValue(ref _protocolMeasuringPointAttributes, "P.AirDensity.Duplicate", _fAirDensity, Unit.KgPerMeter3, -1, (Unit)networkData.wUncertaintyDensityUnit, "P.AirDensityConverted", "P.AirDensityUnit");
                }
                AddISOAndUserValue(ref _protocolMeasuringProgramAttributes, FloatAttributeType.EdgeSpacingRectangleHorizontal, networkData.fEdgeSpacingHorizontalValue, networkData.wEdgeSpacingRectangleISOUnit, -3, networkData.wEdgeSpacingRectangleUnit, "Rlt.HorizontalSpacingConverted", "Rlt.HorizontalSpacingUnit");
                AddISOAndUserValue(ref _protocolMeasuringProgramAttributes, FloatAttributeType.EdgeSpacingRectangleVertical, networkData.fEdgeSpacingVerticalValue, networkData.wEdgeSpacingRectangleISOUnit, -3, networkData.wEdgeSpacingRectangleUnit, "Rlt.VerticalSpacingConverted", "Rlt.VerticalSpacingUnit");
                AddISOAndUserValue(ref _protocolMeasuringProgramAttributes, FloatAttributeType.EdgeSpacingCircle, networkData.fEdgeSpacingCircleValue, networkData.wEdgeSpacingCircleISOUnit, -3, networkData.wEdgeSpacingCircleUnit, "Rlt.EdgeSpacingCircleConverted", "Rlt.EdgeSpacingCircleUnit");

                // The square edge spacing has no unit pair and is stored with three decimals only.
                AddFloatAttribute(ref _protocolMeasuringProgramAttributes, FloatAttributeType.EdgeSpacingRectangleSquare, networkData.fEdgeSpacingSquareValue, 3);

                using (var holeData = networkData.tHolePositionData)
                {
                    var holePosition = holeData.eHolePosition;

                    using (var layout = holeData.tLayout)
                    {
                        // Grid point counts are stored as plain integers.
                        _protocolMeasuringProgramAttributes.Add(LongAttributeType.GridPointsHorizontal.TypeToString(), layout.wPointsHorizontal.ToString());
                        _protocolMeasuringProgramAttributes.Add(LongAttributeType.GridPointsVertical.TypeToString(), layout.wPointsVertical.ToString());
                        _protocolMeasuringProgramAttributes.Add(LongAttributeType.GridPointsSemiAxis.TypeToString(), layout.wPointsSemiAxis.ToString());
                        _protocolMeasuringProgramAttributes.Add(LongAttributeType.GridPointsAxis.TypeToString(), layout.wAxis.ToString());
                    }
                }

                // Probe and cal info lists go into the protocol dictionary, not the program one,
                // as in the other readers.
                foreach (string key in probes.Keys)
                {
                    _protocolAttributes.Add(key, probes[key]);
                }

                foreach (string key in calInfos.Keys)
                {
                    _protocolAttributes.Add(key, calInfos[key]);
                }
            }
        }


        /// <summary>
        /// These overloads only adapt the key (enum to its string) and the units (ushort to Unit).
        /// All of them end in the string and Unit version below.
        /// </summary>
        private void AddISOAndUserValue(ref Dictionary<string, string> dic, FloatAttributeType typeISOValue, float fISO, ushort unitISO, sbyte precisionISO, ushort unitUser, string strConvKey, string strConvUnitKey)
        {
            AddISOAndUserValue(ref dic, typeISOValue.TypeToString(), fISO, unitISO, precisionISO, unitUser, strConvKey, strConvUnitKey);
        }

        private void AddISOAndUserValue(ref Dictionary<string, string> dic, FloatAttributeType typeISOValue, float fISOValue, Unit unitISO, sbyte precisionISO, Unit unitUser, string strConvKey, string strConvUnitKey)
        {
            AddISOAndUserValue(ref dic, typeISOValue.TypeToString(), fISOValue, unitISO, precisionISO, unitUser, strConvKey, strConvUnitKey);
        }

        private void AddISOAndUserValue(ref Dictionary<string, string> dic, string keyISOValue, float fISOValue, ushort unitISO, sbyte precisionISO, ushort unitUser, string strConvKey, string strConvUnitKey)
        {
            AddISOAndUserValue(ref dic, keyISOValue, fISOValue, (Unit)unitISO, precisionISO, (Unit)unitUser, strConvKey, strConvUnitKey);
        }

        /// <summary>
        /// Writes three entries: the ISO value under keyISOValue with -precisionISO decimals, the
        /// value converted from unitISO to unitUser under strConvKey, and the localized unit name
        /// under strConvUnitKey. The converted value uses the decimal count UnitConversion derives
        /// for the target unit. With precisionISO -2, 21.456 is stored as "21.46". Any exception,
        /// including a duplicate key from Add, is logged and swallowed, so entries written before
        /// the failure remain and later ones are missing.
        /// </summary>
        private void AddISOAndUserValue(ref Dictionary<string, string> dic, string keyISOValue, float fISOValue, Unit unitISO, sbyte precisionISO, Unit unitUser, string strConvKey, string strConvUnitKey)
        {
            try
            {
                AddFloatAttribute(ref dic, keyISOValue, fISOValue, -precisionISO);

                var value = UnitConversion.UserToUser(fISOValue, unitISO, unitUser);

                AddFloatAttribute(ref dic, strConvKey, value, (int)UnitConversion.GetDestinationNumberOfDecimalDigits(precisionISO, unitISO, unitUser));

                // The unit name goes through AppendToDictionary, so a repeated call with the same
                // unit key adds a second line instead of throwing.
                AppendToDictionary(ref dic, strConvUnitKey, UnitName.GetLocalizedName(unitUser));
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message);
            }
        }

        /// <summary>
        /// Stores the measurement name, timestamp, number of measuring points, uncertainty
        /// percentages, and the mean volume flow and velocity with their uncertainties. Volume flow
        /// values are converted into _rltVolumeFlowUnitFromProtocol and velocity values into
        /// _rltVelocityUnitFromSettings. Each uncertainty uses the exponent of its mean value.
        /// </summary>
        private void ReadRLTMeasurement(_WMEASNETWORKPROTOCOLDATA protocolInfo, string name)
        {
            _protocolAttributes.Add(NodeType.RltMeasurement.TypeToString(), name);
            float vFlowUncValue = 0;
            float velUncValue = 0;
            float velValue = 0;
            float vFlowValue = 0;

            _protocolAttributes.Add(DateTimeAttributeType.ValidFrom.TypeToString(), protocolInfo.tTimeStamp.ToString());
            _protocolAttributes.Add(LongAttributeType.LongAttributeIndex1.TypeToString(), protocolInfo.dwNumMeasPoints.ToString());

            vFlowUncValue = protocolInfo.fVolFlowUncertaintyValue;
            velUncValue = protocolInfo.fVelocityUncertaintyValue;
            using (var tmp = protocolInfo.tVelocity)
            {
                velValue = tmp.fValue;
            }
            using (var tmp = protocolInfo.tVolFlow)
            {
                vFlowValue = tmp.fValue;
            }
            // Relative uncertainties in percent: an uncertainty of 0.05 on a flow of 1.25 gives 4,
            // stored as "4.0". These are float divisions, so a zero mean yields infinity or NaN
            // rather than an exception.
            float uncertaintyVFlowInPercent = vFlowUncValue / vFlowValue * 100.0f;
            float uncertaintyVelocityInPercent = velUncValue / velValue * 100.0f;

            AddFloatAttribute(ref _protocolAttributes, "RltPro.VolFlowUncertaintyPercent", uncertaintyVFlowInPercent, 1);
            AddFloatAttribute(ref _protocolAttributes, "RltPro.VelocityUncertaintyPercent", uncertaintyVelocityInPercent, 1);

            AddISOAndUserValue(ref _protocolAttributes, FloatAttributeType.MeanVolFlow, protocolInfo.tVolFlow.fValue, Unit.VolStrom, protocolInfo.tVolFlow.byExp, _rltVolumeFlowUnitFromProtocol, "RltPro.MeanVolFlowConverted", "RltPro.MeanVolFlowUnit");
            AddISOAndUserValue(ref _protocolAttributes, FloatAttributeType.MeanFlowVelocity, protocolInfo.tVelocity.fValue, Unit.Velocity, protocolInfo.tVelocity.byExp, _rltVelocityUnitFromSettings, "RltPro.MeanFlowVelocityConverted", "RltPro.MeanFlowVelocityUnit");

            AddISOAndUserValue(ref _protocolAttributes, FloatAttributeType.VolFlowUncertainty, vFlowUncValue, Unit.VolStrom, protocolInfo.tVolFlow.byExp, _rltVolumeFlowUnitFromProtocol, "RltPro.VolFlowUncertaintyConverted", "RltPro.VolFlowUncertaintyUnit_UNUSED_because_of_RltPro.MeanVolFlowUnit");
            AddISOAndUserValue(ref _protocolAttributes, FloatAttributeType.VelocityUncertainty, velUncValue, Unit.Velocity, protocolInfo.tVelocity.byExp, _rltVelocityUnitFromSettings, "RltPro.VelocityUncertaintyConverted", "RltPro.VelocityUncertaintyUnit_UNUSED_because_of_RltPro.MeanFlowVelocityUnit");
        }

        /// <summary>
        /// Builds a NET measurement group from channel means of the IProtocol. Columns are found by
        /// physical value in the file's parameter list and then used as indexes into
        /// protocol.Channels, so the file's parameter order and the protocol's channel order must
        /// agree. Radiant temperature falls back from TEMP_INT1 to TEMP_INT2. CET and radiant
        /// temperature are skipped when not found, while the NET, air temperature, humidity and
        /// velocity columns are used without a check.
        /// </summary>
        private void ReadWMmFileProtocolNET(WMmFileProtocolNET wMmProt, IProtocol protocol)
        {
            int colAirTemp = GetColumnIndexForPhysval(wMmProt, T480Physval.TEMP);
            int colHumidity = GetColumnIndexForPhysval(wMmProt, T480Physval.HUM);
            int colVel = GetColumnIndexForPhysval(wMmProt, T480Physval.VELOCITY);
            int colRadTemp = GetColumnIndexForPhysval(wMmProt, T480Physval.TEMP_INT1);
            if (colRadTemp == -1)
            {
                colRadTemp = GetColumnIndexForPhysval(wMmProt, T480Physval.TEMP_INT2);
            }
            int colNET = GetColumnIndexForPhysval(wMmProt, T480Physval.NET);
            int colCET = GetColumnIndexForPhysval(wMmProt, T480Physval.CET);

            var attributes = new Dictionary<string, string>();

            float netValue = protocol.ComputeMeanValue(colNET);
            // Each mean is formatted with the decimal count derived from its channel's Precision
            // by GetNumberOfDecimalDigits.
            this.AddFloatAttribute(ref attributes, "NET.NET", netValue, GetNumberOfDecimalDigits(protocol, colNET));
            attributes.Add("NET.NETUnit", UnitName.GetLocalizedName(protocol.Channels[colNET].Unit));

            if (colCET > -1)
            {
                float cetValue = protocol.ComputeMeanValue(colCET);
                this.AddFloatAttribute(ref attributes, "NET.CET", cetValue, GetNumberOfDecimalDigits(protocol, colCET));
                attributes.Add("NET.CETUnit", UnitName.GetLocalizedName(protocol.Channels[colCET].Unit));
            }

            float airTempValue = protocol.ComputeMeanValue(colAirTemp);
            this.AddFloatAttribute(ref attributes, "NET.AirTemperature", airTempValue, GetNumberOfDecimalDigits(protocol, colAirTemp));
            attributes.Add("NET.AirTemperatureUnit", UnitName.GetLocalizedName(protocol.Channels[colNET].Unit));

            float humidity = protocol.ComputeMeanValue(colHumidity);
            this.AddFloatAttribute(ref attributes, "NET.WetTemperature", humidity, GetNumberOfDecimalDigits(protocol, colHumidity));
            attributes.Add("NET.WetTemperatureUnit", UnitName.GetLocalizedName(protocol.Channels[colHumidity].Unit));

            float velocity = protocol.ComputeMeanValue(colVel);
            this.AddFloatAttribute(ref attributes, "NET.Velocity", velocity, GetNumberOfDecimalDigits(protocol, colVel));
            attributes.Add("NET.VelocityUnit", UnitName.GetLocalizedName(protocol.Channels[colVel].Unit));

            if (colRadTemp > -1)
            {
                float radValue = protocol.ComputeMeanValue(colRadTemp);
                this.AddFloatAttribute(ref attributes, "NET.RadTemperature", radValue, GetNumberOfDecimalDigits(protocol, colRadTemp));
                attributes.Add("NET.RadTemperatureUnit", UnitName.GetLocalizedName(protocol.Channels[colRadTemp].Unit));
            }

            // The group is added under a fixed measurement key, and NET values never enter the
            // shared dictionaries.
            _groups.Add("Enum.Archive.KlimaNode.NETMeasurement", attributes);
        }

        /// <summary>
        /// Linear search of the measurement parameters. The col &lt; 0 test ends the loop at the
        /// first match, so with duplicates the lowest index wins. It returns -1 when nothing
        /// matches or NumCols is 0.
        /// </summary>
        private int GetColumnIndexForPhysval(WMmFileProtocol protocol, T480Physval physval)
        {
            int col = -1;

            for (int i = 0; i < protocol.NumCols && col < 0; ++i)
            {
                using (var param = protocol.ProtocolInformation.get_MeasParams(i))
                {
                    if (param.dwPhysVal != (uint)physval)
                    {
                        continue;
                    }
                    col = i;
                }
            }
            return col;
        }

        /// <summary>
        /// Turns a channel Precision into a decimal count: zero or negative values are negated, so
        /// -2 gives 2, and any positive value gives 0.
        /// </summary>
        private int GetNumberOfDecimalDigits(IProtocol prot, int columnIndex)
        {
            var precision = prot.Channels[columnIndex].Precision;

            if (precision > 0)
            {
                return 0;
            }

            return -precision;
        }

        /// <summary>
        /// Writes activity and cloth isolation twice each: the stored value, and the value scaled
        /// by a fixed factor. An activity of 1.2 stores "1.2", and 1.2 × 58.2 = 69.84 is stored as
        /// "70". PPD is computed from the mean PMV, not averaged from its own column. CO2 entries
        /// are added only when the CO2 mean is not exactly 0.
        /// </summary>
        private void ReadWMmFileProtocolPMV(WMmFileProtocolPMV wMmProt, IProtocol protocol)
        {
            Dictionary<string, string> protPmvValue = new Dictionary<string, string>();

            using (var pmv = wMmProt.PMVProtocolInformation)
            {
                using (var tmp = pmv.tActivity)
                {
                    this.AddFloatAttribute(ref protPmvValue, "PMV.ActivityMet", tmp.fValue, 1);
                    float vValue = tmp.fValue * 58.2f;
                    this.AddFloatAttribute(ref protPmvValue, "PMV.ActivityIso", vValue, 0);
                }
                using (var tmp = pmv.tClothIsolation)
                {
                    this.AddFloatAttribute(ref protPmvValue, "PMV.ClothIsolationClo", tmp.fValue, 2);
                    float vValue = tmp.fValue * 0.155f;
                    this.AddFloatAttribute(ref protPmvValue, "PMV.ClothIsolationIso", vValue, 3);
                }
            }

            var pmvValue = protocol.ComputeMeanValue(PmvColumnIndex);
            var ppdValue = protocol.ComputePPDValue(pmvValue);
            var co2 = protocol.ComputeMeanValue(CO2ColumnIndex);
            // Math.Abs turns the channel Precision into a digit count, so -1 gives one decimal.
            this.AddFloatAttribute(ref protPmvValue, "PMV.PMV", pmvValue, Math.Abs(protocol.Channels[PmvColumnIndex].Precision));
            this.AddFloatAttribute(ref protPmvValue, "PMV.PPD", ppdValue, Math.Abs(protocol.Channels[PpdColumnIndex].Precision));

            if (co2 != 0)
            {
                this.AddFloatAttribute(ref protPmvValue, "PMV.CO2.Value", co2, protocol.Channels[CO2ColumnIndex].Precision);
                protPmvValue.Add("PMV.CO2.Unit", protocol.Channels[CO2ColumnIndex].Unit.ToString());
                protPmvValue.Add("PMV.CO2.Text", "CO2");
            }
            _groups.Add("Enum.Archive.KlimaNode.PMVMeasurement", protPmvValue);

        }
        /// <summary>
        /// Adds a WBGT group only for protocols IsWbgtMeasurement accepts, reading the five means
        /// from fixed columns. Any exception while formatting or adding is swallowed. Because the
        /// _groups Add is the last step, a failure leaves no WBGT group.
        /// </summary>
        private void ReadWMmProgWBGT(IProtocol protocol)
        {
            if (IsWbgtMeasurement(protocol))
            {
                var radTemp = protocol.ComputeMeanValue(WbgtRadiationColumnIndex);
                var ambientTemp = protocol.ComputeMeanValue(WbgtAmbientColumnIndex);
                var humidityTemp = protocol.ComputeMeanValue(WbgtHumidityColumnIndex);
                var wbgt = protocol.ComputeMeanValue(WbgtColumnIndex);
                var wbgts = protocol.ComputeMeanValue(WbgtSColumnIndex);

                Dictionary<string, string> protWbgtValue = new Dictionary<string, string>();
                try
                {
                    this.AddFloatAttribute(ref protWbgtValue, "WBGT.RadiationTemp", radTemp, Math.Abs(protocol.Channels[WbgtRadiationColumnIndex].Precision));
                    this.AddFloatAttribute(ref protWbgtValue, "WBGT.AmbientTemp", ambientTemp, Math.Abs(protocol.Channels[WbgtAmbientColumnIndex].Precision));
                    this.AddFloatAttribute(ref protWbgtValue, "WBGT.HumidityTemp", humidityTemp, Math.Abs(protocol.Channels[WbgtHumidityColumnIndex].Precision));
                    this.AddFloatAttribute(ref protWbgtValue, "WBGT.WBGT", wbgt, Math.Abs(protocol.Channels[WbgtColumnIndex].Precision));
                    this.AddFloatAttribute(ref protWbgtValue, "WBGT.WBGTS", wbgts, Math.Abs(protocol.Channels[WbgtSColumnIndex].Precision));
                    protWbgtValue.Add("WBGT.UnitTemp", UnitName.GetLocalizedName(protocol.Channels[WbgtRadiationColumnIndex].Unit));
                    _groups.Add("Enum.Archive.KlimaNode.WBGTMeasurement", protWbgtValue);
                }
                catch
                { }
            }
        }

        /// <summary>
        /// True only for exactly five channels whose units are all GradC, GradF or Kelvin. A
        /// temperature-only protocol with four or six channels is not treated as WBGT.
        /// </summary>
        private bool IsWbgtMeasurement(IProtocol protocol)
        {
            return protocol.Channels.Count == NumberOfWbgtChannels
                   && protocol.Channels.Where(channel => !IsTemperatureUnit(channel.Unit)).Count() == 0;
        }

        private bool IsTemperatureUnit(Unit unit)
        {
            return unit == Unit.GradC || unit == Unit.GradF || unit == Unit.Kelvin;
        }

        /// <summary>
        /// Reads site, point, program and measurement in that order. The point step also sets
        /// _fAirDensity, and the measurement step merges the probe and cal info lists into
        /// _protocolAttributes.
        /// </summary>
        private void ReadWMmProg(WMmFileProtocol wMmProt)
        {
            this.ReadMeasureSite(wMmProt);
            this.ReadMeasuringPoint(wMmProt);
            this.ReadMeasuringProgram(wMmProt);
            this.ReadMeasurement(wMmProt);


        }

        private void ReadMeasureSite(WMmFileProtocol file)
        {
            _protocolMeasureSiteAttributes.Add(NodeType.MeasureSite.TypeToString(), file.MeasLocName);

            using (var info = file.ProtocolInformation)
            {
                using (var data = info.tMeasLocData)
                {
                    AddProtocolMeasureSiteAttributes(data);
                }
            }
        }

        /// <summary>
        /// Writes the point name first, then the flags, values, density and geometry of the point
        /// block through the shared helper.
        /// </summary>
        private void ReadMeasuringPoint(WMmFileProtocol file)
        {
            _protocolMeasuringPointAttributes.Add(NodeType.MeasuringPoint.TypeToString(), file.MeasPtName);
            using (var data = file.ProtocolInformation.tMeasPtData)
            {
                Dictionary<String, String> dummy = null;
                AddProtocolMeasuringPointAttributes(data, true, ref dummy);
            }
        }

        private void ReadMeasuringProgram(WMmFileProtocol file)
        {
            _protocolMeasuringProgramAttributes.Add(NodeType.MeasuringProgram.TypeToString(), file.MeasProgName);

            using (var data = file.ProtocolInformation.tMeasProgData)
            {
                AddProtocolMeasuringProgramAttributes(data);
            }
        }

        /// <summary>
        /// Records timestamp, parameter count and record count, then walks every measurement
        /// parameter to collect probe names, serials and calibration info. A serial is listed only
        /// the first time it appears, so several parameters from one probe give a single name and
        /// serial pair. Every parameter still contributes its own cal info record.
        /// </summary>
        private void ReadMeasurement(WMmFileProtocol file)
        {
            _protocolAttributes.Add(NodeType.Protocol.TypeToString(), file.LongName);

            using (var info = file.ProtocolInformation)
            {
                _protocolAttributes.Add(DateTimeAttributeType.DateTimeAttributeIndex1.TypeToString(), info.tTimeStamp.ToString());
                _protocolAttributes.Add(LongAttributeType.LongAttributeIndex0.TypeToString(), info.dwNumParams.ToString());
                _protocolAttributes.Add(LongAttributeType.LongAttributeIndex1.TypeToString(), info.dwNumRecords.ToString());

                //Add serial numbers and probenames
                Dictionary<string, string> calInfosValues = new Dictionary<string, string>();
                Dictionary<string, string> probes = new Dictionary<string, string>();
                Dictionary<string, bool> seen = new Dictionary<string, bool>();

                uint num_params = info.dwNumParams;
                for (int i = 0; i < num_params; ++i)
                {
                    using (var param = info.get_MeasParams(i))
                    {
                        string name = "";
                        string serial = "";

                        serial = Convert.ToString(param.dwSerialNumber);
                        using (var aliasset = param.tAliasSet)
                        {
                            name = aliasset.chAliasName;
                        }

                        // seen[serial] is set to true after the first visit, so this test passes
                        // once per serial. The serial "65535" is never listed as a probe, and
                        // AddProtocolCalInfoAttributes skips it too.
                        if (!seen.ContainsKey(serial) || !seen[serial])
                        {
                            if (!this.IsWeirdSerialNumberOfUnknownOrigin(serial))
                            {
                                AppendToDictionary(ref probes, "Probe.Names", name);
                                AppendToDictionary(ref probes, "Probe.Serials", serial);
                            }
                        }
                        seen[serial] = true;

                        // Cal info is tagged with this parameter's alias and serial and appended
                        // to the parallel newline-joined lists.
                        using (var calInfoData = param.tCalInfo)
                        {
                            AddProtocolCalInfoAttributes(calInfoData, ref calInfosValues, name, serial);
                        }
                    }
                }

                // The lists are merged after the loop, so each list key is added to the protocol
                // dictionary exactly once.
                foreach (var key in probes.Keys)
                {
                    _protocolAttributes.Add(key, probes[key]);
                }
                foreach (var key in calInfosValues.Keys)
                {
                    _protocolAttributes.Add(key, calInfosValues[key]);
                }
            }
        }

        //------------------Support methods --------------
        private void AddProtocolMeasuringProgramAttributes(_WMEASPROGDATA progdata)
        {
            // Each program type writes a MeasuringType entry. MPT_TIME, MPT_TIME_TRIGGER and
            // MPT_TRIGGER each map to their resource string, and any other value stores an empty
            // string, so the key is always present.
            switch ((_WE_MEASPROGTYPE)progdata.eMeasProgType)
            {
                case _WE_MEASPROGTYPE.MPT_TIME:
                    _protocolMeasuringProgramAttributes.Add(IntegerAttributeType.MeasuringType.TypeToString(), "Enum.Archive.Klima.IntegerAttribute.MeasuringTypeContious");
                    break;
                case _WE_MEASPROGTYPE.MPT_TIME_TRIGGER:
                    _protocolMeasuringProgramAttributes.Add(IntegerAttributeType.MeasuringType.TypeToString(), "Enum.Archive.Klima.IntegerAttribute.MeasuringTypeContiousPunctual");
                    break;
                case _WE_MEASPROGTYPE.MPT_TRIGGER:
                    _protocolMeasuringProgramAttributes.Add(IntegerAttributeType.MeasuringType.TypeToString(), "Enum.Archive.Klima.IntegerAttribute.MeasuringTypePunctual");
                    break;
                default:
                    _protocolMeasuringProgramAttributes.Add(IntegerAttributeType.MeasuringType.TypeToString(), "");
                    break;
            }

            _protocolMeasuringProgramAttributes.Add(IntegerAttributeType.MeasuringStartCriteria.TypeToString(), progdata.eMeasStartCriteria.ToString());
            _protocolMeasuringProgramAttributes.Add(IntegerAttributeType.MeasuringEndCriteria.TypeToString(), progdata.eMeasEndCriteria.ToString());
            _protocolMeasuringProgramAttributes.Add(LongAttributeType.MeasuringInterval.TypeToString(), progdata.dwMeasRate.ToString());
            // Formatting the end time can throw ArgumentOutOfRangeException for an invalid stored
            // time. The error is logged, the stop timestamp key is left out, and the following
            // attributes are still written.
            try
            {
                _protocolMeasuringProgramAttributes.Add(DateTimeAttributeType.MeasuringStopCriterionTimeStamp.TypeToString(), progdata.tEndTime.ToString());
            }
            catch (ArgumentOutOfRangeException)
            {
                Log.Error("Protocol contained invalid tEndTime and is probably broken");
            }
            _protocolMeasuringProgramAttributes.Add(DateTimeAttributeType.MeasuringStartCriterionTimeStamp.TypeToString(), progdata.tStartTime.ToString());
            _protocolMeasuringProgramAttributes.Add(LongAttributeType.LongAttributeIndex1.TypeToString(), progdata.dwNumRecords.ToString());
            _protocolMeasuringProgramAttributes.Add(LongAttributeType.MeasurementDuration.TypeToString(), progdata.dwDuration.ToString());
        }

        /// <summary>
        /// Used by every reader that has a location block. Each call adds the same five keys, so it
        /// can run only once per Initialize.
        /// </summary>
        private void AddProtocolMeasureSiteAttributes(_WMEASLOCATIONDATA locationdata)
        {
            _protocolMeasureSiteAttributes.Add(StringAttributeType.Street.TypeToString(), locationdata.ucszStreet.ToString());
            _protocolMeasureSiteAttributes.Add(StringAttributeType.PostalCode.TypeToString(), locationdata.ucszPostalCode.ToString());
            _protocolMeasureSiteAttributes.Add(StringAttributeType.City.TypeToString(), locationdata.ucszCity.ToString());

            _protocolMeasureSiteAttributes.Add(StringAttributeType.Contact.TypeToString(), locationdata.ucszContact.ToString());
            _protocolMeasureSiteAttributes.Add(StringAttributeType.OrderNumber.TypeToString(), locationdata.ucszOrderNumber.ToString());
        }
        /// <summary>
        /// Fills the measuring point dictionary. It writes three measured or not-measured flags
        /// from nonzero tests, temperature as ISO plus converted value with two decimals, humidity
        /// and correction factors, absolute pressure, power in three units, air density, optional
        /// cal info, and finally geometry-dependent size data. Every entry uses Add, so a second
        /// call throws on the first flag.
        /// </summary>
        private void AddProtocolMeasuringPointAttributes(_WMEASPOINTDATA pointdata, Boolean withCalInfo, ref Dictionary<string, string> calInfoValues)
        {
            if (pointdata.bTemperatureMeasured != 0)
            {
                _protocolMeasuringPointAttributes.Add(BoolAttributeType.MeasureTemperatur.TypeToString(), "Archive.Klima.TemperaturMeasured");
            }
            else
            {
                _protocolMeasuringPointAttributes.Add(BoolAttributeType.MeasureTemperatur.TypeToString(), "Archive.Klima.TemperaturNotMeasured");
            }

            if (pointdata.bHumidityMeasured != 0)
            {
                _protocolMeasuringPointAttributes.Add(BoolAttributeType.MeasureHumidity.TypeToString(), "Archive.Klima.RelativeHumidityMeasured");
            }
            else
            {
                _protocolMeasuringPointAttributes.Add(BoolAttributeType.MeasureHumidity.TypeToString(), "Archive.Klima.RelativeHumidityNotMeasured");
            }

            if (pointdata.bPressureMeasured != 0)
            {
                _protocolMeasuringPointAttributes.Add(BoolAttributeType.MeasurePressure.TypeToString(), "Archive.Klima.AbsolutePressureMeasured");
            }
            else
            {
                _protocolMeasuringPointAttributes.Add(BoolAttributeType.MeasurePressure.TypeToString(), "Archive.Klima.AbsolutePressureNotMeasured");
            }

            AddISOAndUserValue(ref _protocolMeasuringPointAttributes, "Enum.Archive.Klima.FloatAttribute.Temperatur", pointdata.fTemperatureValue, pointdata.wTemperatureISOUnit, -2, pointdata.wTemperatureUnit, "Enum.Archive.Klima.FloatAttribute.TemperaturConverted", "Enum.Archive.Klima.FloatAttribute.TemperaturUnit");

            AddFloatAttribute(ref _protocolMeasuringPointAttributes, FloatAttributeType.Humidity, pointdata.fHumidityValue, 2);
            AddMeasuringPointAbsolutPressure(pointdata);
            AddFloatAttribute(ref _protocolMeasuringPointAttributes, FloatAttributeType.FlowRateCorrectionFactor, pointdata.fFlowRateCorrectionFactorValue, 2);
                AddFloatAttribute(ref _protocolMeasuringPointAttributes, FloatAttributeType.PitotFactor, pointdata.fPitotFactorValue, 2);
            try
            {
                // Power is converted from its stored ISO unit into an ISO value, and from there
                // into Unit.PowerW and Unit.BTUPerHour. The ISO value is kept with three decimals
                // and the others as whole numbers. A failing conversion is swallowed and can leave
                // some or all of these power keys absent.
                var powerISO = UnitConversion.UserToISO(pointdata.fPowerValue, (Unit)pointdata.wPowerISOUnit);
                var kilojouleValue = UnitConversion.ISOToUser(powerISO, Unit.PowerW);
                var btuValue = UnitConversion.ISOToUser(powerISO, Unit.BTUPerHour);

                AddFloatAttribute(ref _protocolMeasuringPointAttributes, FloatAttributeType.ElectricPower, kilojouleValue, 0);
                AddFloatAttribute(ref _protocolMeasuringPointAttributes, "Enum.Archive.Klima.FloatAttribute.ElectricPowerKW", powerISO, 3);
                AddFloatAttribute(ref _protocolMeasuringPointAttributes, "Enum.Archive.Klima.FloatAttribute.ElectricPowerBTUh", btuValue, 0);
            }
            catch
            { }
            // Sets _fAirDensity, which ReadRLTMeasuringProgram reads later. This helper must
            // therefore run before that program reader.
            AddDensityAttribute(pointdata);

            // Cal info is collected only when requested and only into a non-null dictionary. These
            // three records carry no probe name or serial.
            if (withCalInfo)
            {
                using (var calInfoData = pointdata.tHumidityCalInfo)
                {
                    AddProtocolCalInfoAttributes(calInfoData, ref calInfoValues);
                }

                using (var calInfoData = pointdata.tPressureCalInfo)
                {
                    AddProtocolCalInfoAttributes(calInfoData, ref calInfoValues);
                }
                using (var calInfoData = pointdata.tTemperatureCalInfo)
                {
                    AddProtocolCalInfoAttributes(calInfoData, ref calInfoValues);
                }
            }

            // The geometry value selects which size attributes follow. Each branch stores a
            // resource key under Geometry, and unknown values get the no-geometry key.
            if (pointdata.eGeometry == (uint)_WE_GEOMETRY.WE_GEOMETRY_CIRCLE)
            {
                _protocolMeasuringPointAttributes.Add(IntegerAttributeType.Geometry.TypeToString(), "Archive.Klima.Geometry.Circle");
                // Circle: the diameter is stored with three decimals and converted to the user
                // length unit. The area π·(d/2)² is computed from the unconverted diameter and
                // stored with four decimals, so d = 0.2 gives 0.0314159, stored as "0.0314". The
                // area is then converted into the square of the user unit.
                var diameter = pointdata.fGeometryDiameterValue;
                AddFloatAttribute(ref _protocolMeasuringPointAttributes, FloatAttributeType.GeometryCircleDiameter, diameter, 3);
                var userUnit = (Unit)pointdata.wGeometryDiameterUnit;
                var convertedDiameter = UnitConversion.ISOToUser(diameter, userUnit);
                var numberOfDecimalDigits = (int)UnitConversion.GetDestinationNumberOfDecimalDigits(-3, (Unit)pointdata.wGeometryRectangleISOUnit, userUnit);
                AddFloatAttribute(ref _protocolMeasuringPointAttributes, "Enum.Archive.Klima.FloatAttribute.DiameterConverted", convertedDiameter, numberOfDecimalDigits); // 'Len. mm/in' in Details
                _protocolMeasuringPointAttributes.Add("P.Length.Unit", UnitName.GetLocalizedName(userUnit));

                float area = (float)(diameter / 2.0 * (diameter / 2.0) * Math.PI);
                AddFloatAttribute(ref _protocolMeasuringPointAttributes, "P.Area", area, 4);

                var squareUnit = UnitConversion.GetSquareUnit(userUnit);
                var convertedArea = UnitConversion.ISOToUser(area, squareUnit);
                var numberOfDecimalDigitsArea = (int)UnitConversion.GetDestinationNumberOfDecimalDigits(-4, Unit.SquareMeter, squareUnit);
                AddFloatAttribute(ref _protocolMeasuringPointAttributes, "P.AreaConverted", convertedArea, numberOfDecimalDigitsArea); // 'Cross-sect. ft2/m2' in Details
                _protocolMeasuringPointAttributes.Add("P.AreaConverted.Unit", UnitName.GetLocalizedName(squareUnit));
            }
            else if (pointdata.eGeometry == (uint)_WE_GEOMETRY.WE_GEOMETRY_RECTANGLE)
            {
                _protocolMeasuringPointAttributes.Add(IntegerAttributeType.Geometry.TypeToString(), "Archive.Klima.Geometry.Rectangle");
                var rectSideA = pointdata.fGeometryRectangleAValue;
                var rectSideB = pointdata.fGeometryRectangleBValue;
                AddFloatAttribute(ref _protocolMeasuringPointAttributes, FloatAttributeType.GeometryRectangleSideALength, rectSideA, 3);
                AddFloatAttribute(ref _protocolMeasuringPointAttributes, FloatAttributeType.GeometryRectangleSideBLength, rectSideB, 3);
                var userUnit = (Unit)pointdata.wGeometryRectangleUnit;
                var convertedSideA = UnitConversion.ISOToUser(rectSideA, userUnit);
                var convertedSideB = UnitConversion.ISOToUser(rectSideB, userUnit);
                var numberOfDecimalDigits = (int)UnitConversion.GetDestinationNumberOfDecimalDigits(-3, (Unit)pointdata.wGeometryRectangleISOUnit, userUnit);

                AddFloatAttribute(ref _protocolMeasuringPointAttributes, "Enum.Archive.Klima.FloatAttribute.RectangleASideLengthConverted", convertedSideA, numberOfDecimalDigits);
                AddFloatAttribute(ref _protocolMeasuringPointAttributes, "Enum.Archive.Klima.FloatAttribute.RectangleBSideLengthConverted", convertedSideB, numberOfDecimalDigits);
                _protocolMeasuringPointAttributes.Add("P.Length.Unit", UnitName.GetLocalizedName(userUnit));

                // Rectangle: the area is A·B in the stored unit, so 0.5 × 0.3 = 0.15 is stored as
                // "0.1500". Side lengths and area are converted as in the circle branch.
                float area = rectSideA * rectSideB;
                AddFloatAttribute(ref _protocolMeasuringPointAttributes, "P.Area", area, 4);

                var squareUnit = UnitConversion.GetSquareUnit(userUnit);
                var convertedArea = UnitConversion.ISOToUser(area, squareUnit);
                var numberOfDecimalDigitsArea = (int)UnitConversion.GetDestinationNumberOfDecimalDigits(-4, Unit.SquareMeter, squareUnit);
                AddFloatAttribute(ref _protocolMeasuringPointAttributes, "P.AreaConverted", convertedArea, numberOfDecimalDigitsArea); // 'Cross-sect. ft2/m2' in Details
                _protocolMeasuringPointAttributes.Add("P.AreaConverted.Unit", UnitName.GetLocalizedName(squareUnit));
            }
            else if (pointdata.eGeometry == (uint)_WE_GEOMETRY.WE_GEOMETRY_KFAKTOR)
            {
                _protocolMeasuringPointAttributes.Add(IntegerAttributeType.Geometry.TypeToString(), "Archive.Klima.Geometry.KFactor");
                const string kFactorUnit = "Enum.Archive.Klima.FloatAttribute.KFactorUnit";
                // K-factor: ISO and converted values with two ISO decimals. The unit text then
                // gets "/√Pa" appended, but only if AddISOAndUserValue got far enough to write the
                // unit key.
                AddISOAndUserValue(ref _protocolMeasuringPointAttributes, "Enum.Archive.Klima.FloatAttribute.KFactor", pointdata.fKFactorValue, pointdata.wkFactorISOUnit, -2, pointdata.wkFactorUnit, "Enum.Archive.Klima.FloatAttribute.KFactorConverted", kFactorUnit);

                if (_protocolMeasuringPointAttributes.ContainsKey(kFactorUnit))
                    _protocolMeasuringPointAttributes[kFactorUnit] += "/" + "√Pa";
            }
            else if (pointdata.eGeometry == (uint)_WE_GEOMETRY.WE_GEOMETRY_FUNNEL_1)
            {
                // The funnel geometries store only their geometry key and no dimensions.
                _protocolMeasuringPointAttributes.Add(IntegerAttributeType.Geometry.TypeToString(), "Archive.Klima.Geometry.Funnel1");
            }
            else if (pointdata.eGeometry == (uint)_WE_GEOMETRY.WE_GEOMETRY_FUNNEL_2)
            {
                _protocolMeasuringPointAttributes.Add(IntegerAttributeType.Geometry.TypeToString(), "Archive.Klima.Geometry.Funnel2");
            }
            else
            {
                _protocolMeasuringPointAttributes.Add(IntegerAttributeType.Geometry.TypeToString(), "Enum.Archive.Klima.IntegerAttribute.NoGeometry");
            }
        }

        /// <summary>
        /// Computes air density from the point's pressure, humidity and temperature through the
        /// library function and stores it with one decimal. Any exception resets _fAirDensity to
        /// NaN, which also stops ReadRLTMeasuringProgram from copying it, and stores "---" as the
        /// value.
        /// </summary>
        private void AddDensityAttribute(_WMEASPOINTDATA pointdata)
        {
            try
            {
                _fAirDensity = wrapmmgr.Fw2009KlimalibFunctions.Bib_GetDensity(pointdata.fPressureValue, pointdata.fHumidityValue, pointdata.fTemperatureValue);

                AddFloatAttribute(ref _protocolMeasuringPointAttributes, "P.AirDensity", _fAirDensity, 1);
            }
            catch (Exception)
            {
                _fAirDensity = float.NaN;
                _protocolMeasuringPointAttributes.Add("P.AirDensity", "---");
            }
        }

        /// <summary>
        /// Stores absolute pressure with two ISO decimals plus its converted value and unit. If an
        /// exception leaves the call, the fallback writes "---" for whichever of the ISO and
        /// converted keys are still missing. The unit key is added together with the converted one.
        /// </summary>
        private void AddMeasuringPointAbsolutPressure(_WMEASPOINTDATA pointdata)
        {
            try
            {
                AddISOAndUserValue(ref _protocolMeasuringPointAttributes, FloatAttributeType.PressureA, pointdata.fPressureValue, pointdata.wPressureISOUnit, -2, pointdata.wPressureUnit, "P.AbsolutPressureConverted", "P.AbsolutPressureUnit");
            }
            catch
            {
                string attributeKey = FloatAttributeType.PressureA.TypeToString();
                if (!_protocolMeasuringPointAttributes.ContainsKey(attributeKey))
                {
                    _protocolMeasuringPointAttributes.Add(attributeKey, "---");
                }

                if (!_protocolMeasuringPointAttributes.ContainsKey("P.AbsolutPressureConverted"))
                {
                    _protocolMeasuringPointAttributes.Add("P.AbsolutPressureConverted", "---");
                    _protocolMeasuringPointAttributes.Add("P.AbsolutPressureUnit", "---");
                }
            }
        }

        /// <summary>
        /// Appends one calibration record to seven parallel lists: probe names, serials, dates,
        /// expiry dates, physical values, numbers and units. Each list is joined with newlines, so
        /// line n of every list describes the same record. Nothing is added when the dictionary is
        /// null, the serial is "65535", or byUsedPoints is 0. Dates use ToShortDateString and so
        /// follow the current culture.
        /// </summary>
        private void AddProtocolCalInfoAttributes(_WTCALINFO calInfoData, ref Dictionary<string, string> calInfoValues, string probeName = "", string probeSerial = "")
        {
            if (calInfoValues == null || IsWeirdSerialNumberOfUnknownOrigin(probeSerial))
                return;

            if (calInfoData.byUsedPoints > 0)
            {
                AppendToDictionary(ref calInfoValues, "CalInfo.Probenames", probeName);
                AppendToDictionary(ref calInfoValues, "CalInfo.Probeserials", probeSerial);
                AppendToDictionary(ref calInfoValues, "CalInfo.Dates", calInfoData.GetCalDate().ToShortDateString());
                AppendToDictionary(ref calInfoValues, "CalInfo.ExpiryDates", calInfoData.GetExpiryDate().ToShortDateString());
                AppendToDictionary(ref calInfoValues, "CalInfo.Physvals", Vellevia.GetPhysValName(Convert.ToInt32(calInfoData.dwPhysVal)));
                AppendToDictionary(ref calInfoValues, "CalInfo.Numbers", calInfoData.szCalNumber);
                AppendToDictionary(ref calInfoValues, "CalInfo.Units", UnitName.GetLocalizedName((Unit)calInfoData.wCalUnit));
            }
        }

        /// <summary>
        /// Adds the key on first use and otherwise appends the delimiter and value, so "A" then "B"
        /// gives "A\nB". It never throws on a repeated key, so list-like entries are built by
        /// calling it repeatedly.
        /// </summary>
        private void AppendToDictionary(ref Dictionary<string, string> dic, string key, string value, string delimiter="\n")
        {
            if (!dic.ContainsKey(key))
            {
                dic[key] = value;
            }
            else
            {
                dic[key] = string.Format("{0}{1}{2}", dic[key], delimiter, value);
            }
        }

        /// <summary>
        /// Enum overload; it only turns the attribute type into its key string.
        /// </summary>
        private void AddFloatAttribute(ref Dictionary<string, string> attributes, FloatAttributeType type, float value, int precision)
        {
            AddFloatAttribute(ref attributes, type.TypeToString(), value, precision);
        }

        /// <summary>
        /// A negative precision is raised to 0. The value is rounded with Math.Round, which rounds
        /// midpoints to even, and formatted with an "F" format of the same digit count using the
        /// current culture's decimal separator, so 3.14159 with 2 gives "3.14". Math.Round throws
        /// ArgumentOutOfRangeException for more than 15 digits, and Add throws on a duplicate key.
        /// </summary>
        private void AddFloatAttribute(ref Dictionary<string, string> attributes, string type, float value, int precision)
        {
            precision = Math.Max(precision, 0);
            string formattedValue = Math.Round(value, precision).ToString("F" + precision);
            attributes.Add(type, formattedValue);
        }

        /// <summary>
        /// Compares with the literal text "65535" only. Both probe listing and cal info collection
        /// skip this serial.
        /// </summary>
        private bool IsWeirdSerialNumberOfUnknownOrigin(string serial)
        {
            return serial == "65535";
        }
    }
}
