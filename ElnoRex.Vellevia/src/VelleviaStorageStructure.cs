namespace ElnoRex.Vellevia
{
    using Obbera.DB;
    using Obbera.Base.StructureDescription;
    using Obbera.Base.StructureDescription.EasyClimate;

    /// <summary>
    /// Will generate a TreeView structure for Archive PC windows forms application
    /// </summary>
    [DeviceStructure(DeviceType = "Vellevia")]
    public class VelleviaStorageStructure : IStructureDescription
    {
        #region Fields
        const int _nodeMaxLength = 16; 
        private Config _config;
        #endregion

        #region c'tor

        public VelleviaStorageStructure(Config config)
        {
            this._config = config;
            CreateTreeDescription();
 
        }

        #endregion

        #region Properties
        public StructureRoot RootDescription
        {
            get; set;
        }

        public bool AutomaticSave
        {
            get { return false; }
        }

        public bool AllowsToCopyProtocolsToDevice
        {
            get
            {
                return true; 
            }
        }
        #endregion


        private void CreateTreeDescription()
        {
            RootDescription = new StructureRoot(15, NodeType.Root);

            // Settings folder:
            Node settingsNodeDescription = new Node(RootDescription, NodeType.Setting);
            // Readout standard settings node e.g. Report:
            Node standardSettingsNodeDescription = new Node(RootDescription, NodeType.StandardSetting);
            // Settings folder:
            Node deviceSettingsNodeDescription = new Node(RootDescription, NodeType.DeviceSetting);
            // Measurement (Folder):
            Node measurementNodeDescription = new Node(RootDescription, NodeType.MeasurementData);
            standardSettingsNodeDescription.MaxAllowedNesting = 9;
            // directory measuring point,measure site, meanArea etc. n.a
            Node folderNodeDescription = new Node(RootDescription, NodeType.Folder);
            Node folderMeanAreaProfiles = new Node(RootDescription, NodeType.SavedArea);

            settingsNodeDescription.MaxLength = _nodeMaxLength; 
            standardSettingsNodeDescription.MaxLength = _nodeMaxLength;
            deviceSettingsNodeDescription.MaxLength = _nodeMaxLength; 
            measurementNodeDescription.MaxLength = _nodeMaxLength;
            folderNodeDescription.MaxLength = _nodeMaxLength;
            folderMeanAreaProfiles.MaxLength = _nodeMaxLength;

            // MeasuringPoint
            Node measuringPointNodeDescription = new Node(RootDescription, RootDescription.RootNodeType, false);
            // Device settings
            ParameterDescriptionHelper.CreateStandardGroup(measuringPointNodeDescription, AttributeGroupType.Device);

            // Measuring point
            Node measuringPoint = new Node(RootDescription, NodeType.MeasuringPoint);
            Node folderMeasurements = new Node(RootDescription, NodeType.Measurement);

            // Measurement Folder
            // Measurements, Folders
            CreateMeasurementAndParentFolder(measuringPoint, folderMeasurements, folderNodeDescription, folderMeanAreaProfiles);
            CreateTurbulenceIntensityMeasurementAndFolder(folderNodeDescription, folderMeanAreaProfiles);
            CreatRltMeasurementAndFoler(folderNodeDescription, folderMeanAreaProfiles);
            CreateWBGTMeasurementAndFolder(measuringPoint, folderMeasurements, folderNodeDescription, folderMeanAreaProfiles);
            CreatePMVMeasurementAndFolder(folderNodeDescription, folderMeanAreaProfiles);
            CreateNetMeasurementAndFolder(folderNodeDescription, folderMeanAreaProfiles);

            settingsNodeDescription.AddAllowedChild(folderMeanAreaProfiles);
            standardSettingsNodeDescription.AddAllowedChild(settingsNodeDescription);
            standardSettingsNodeDescription.AddAllowedChild(standardSettingsNodeDescription);
            deviceSettingsNodeDescription.AddAllowedChild(measurementNodeDescription);
            deviceSettingsNodeDescription.MaxAllowedChildren = 1;
            measurementNodeDescription.AddAllowedChild(settingsNodeDescription);
            measurementNodeDescription.AddAllowedChild(standardSettingsNodeDescription);

            measuringPointNodeDescription.AddAllowedChild(folderNodeDescription);
            measuringPointNodeDescription.AddAllowedChild(settingsNodeDescription);
            measuringPointNodeDescription.AddAllowedChild(standardSettingsNodeDescription);
            measuringPointNodeDescription.AddAllowedChild(deviceSettingsNodeDescription);
            
            ParameterDescription.MeasuringPoint(_config, folderMeanAreaProfiles);

 
            ParameterDescription.MeasuringPoint(_config, folderNodeDescription);

            ParameterDescription.MeasureSite(settingsNodeDescription);

            ParameterDescription.Folder(standardSettingsNodeDescription);

            ParameterDescription.Folder(measurementNodeDescription);

            ParameterDescription.Folder(deviceSettingsNodeDescription);

        }

        /// <summary>
        /// use to create Rlt measurement, base created on an activation of the menu feature:
        /// "Taupunkt/Mischungsverhältnis  [Calculations:pt/x]" done via adding a RLT program (RltDeviceWrapper)
        /// </summary>
        private void CreatRltMeasurementAndFoler(Node defaultMeasuringPointNodeDescription,
                                                Node measuringPointNodeDescription)
        {
            Node measurementValueRltNodeDescription = new Node(RootDescription, NodeType.MeasurementValueRlt);
            Node meanValueRltNodeDescription = new Node(RootDescription, NodeType.MeanValueRlt);
            Node RltParameterNodeDescription = new Node(RootDescription, NodeType.RltParameter);

            measurementValueRltNodeDescription.MaxLength = _nodeMaxLength;
            meanValueRltNodeDescription.MaxLength = _nodeMaxLength;
            RltParameterNodeDescription.MaxLength = _nodeMaxLength;

            RltParameterNodeDescription.AddAllowedChild(measurementValueRltNodeDescription);
            RltParameterNodeDescription.AddAllowedChild(meanValueRltNodeDescription);

            ProgramParameterDescription.Rlt(RltParameterNodeDescription);
            MeasurementParameterDescription.Rlt(measurementValueRltNodeDescription);
            MeasurementParameterDescription.Rlt(meanValueRltNodeDescription);

            defaultMeasuringPointNodeDescription.AddAllowedChild(RltParameterNodeDescription);
            measuringPointNodeDescription.AddAllowedChild(RltParameterNodeDescription);
 
        }

        /// <summary>
        /// This will define the show wbgt feature, based on program WbgtDeviceWrapper
        /// note this program defines The folder of program, and includes the 
        /// corresponding measurements.
        /// </summary>
        private void CreateWBGTMeasurementAndFolder(Node measurementNodeDescription,
                                                    Node meanMeasurementNodeDescription,
                                                    Node defaultMeasuringPointNodeDescription,
                                                    Node measuringPointNodeDescription)
        {
            Node folderWbgtNodeDescription = new Node(RootDescription, NodeType.WbgtParam);
            folderWbgtNodeDescription.MaxLength = _nodeMaxLength;
            folderWbgtNodeDescription.AddAllowedChild(measurementNodeDescription);
            folderWbgtNodeDescription.AddAllowedChild(meanMeasurementNodeDescription);
            ProgramParameterDescription.Wbgt(folderWbgtNodeDescription);

            defaultMeasuringPointNodeDescription.AddAllowedChild(folderWbgtNodeDescription);
            measuringPointNodeDescription.AddAllowedChild(folderWbgtNodeDescription);
 
        }

        /// <summary>
        /// This will define the show PMV feature, based on program PMVDeviceWrapper
        /// Note this program defines The folder of program, and includes the 
        /// corresponding measurements.
        /// </summary>
        private void CreatePMVMeasurementAndFolder(Node defaultMeasuringPointNodeDescription,
                                                    Node measuringPointNodeDescription)
        {
            Node measurementPmvNodeDescription     = new Node(RootDescription, NodeType.MeasurementPMV);
            Node meanMeasurementPmvNodeDescription = new Node(RootDescription, NodeType.MeanMeasurementPMV);
            Node folderPmvNodeDescription          = new Node(RootDescription, NodeType.PmvParam);

            measurementPmvNodeDescription.MaxLength     =_nodeMaxLength;
            meanMeasurementPmvNodeDescription.MaxLength =_nodeMaxLength;
            folderPmvNodeDescription.MaxLength          = _nodeMaxLength;

            folderPmvNodeDescription.AddAllowedChild(measurementPmvNodeDescription);

            ProgramParameterDescription.Pmv(folderPmvNodeDescription);
            MeasurementParameterDescription.Pmv(measurementPmvNodeDescription);
            MeasurementParameterDescription.Pmv(meanMeasurementPmvNodeDescription);

            defaultMeasuringPointNodeDescription.AddAllowedChild(folderPmvNodeDescription);
            measuringPointNodeDescription.AddAllowedChild(folderPmvNodeDescription);

        }

        /// <summary>
        /// This will define the show net radiative temperature feature, based on program
        /// NetDeviceWrapper
        /// note this program defines The folder of program, and includes the corresponding 
        /// measurements.
        /// </summary>
        private void CreateNetMeasurementAndFolder(Node defaultMeasuringPointNodeDescription,
                                        Node measuringPointNodeDescription)
        {
            Node measurementNetNodeDescription     = new Node(RootDescription, NodeType.MeasurementNET);
            Node meanMeasurementNetNodeDescription = new Node(RootDescription, NodeType.MeanMeasurementNET);
            Node folderNetNodeDescription          = new Node(RootDescription, NodeType.NetParam);

            measurementNetNodeDescription.MaxLength     = _nodeMaxLength;
            meanMeasurementNetNodeDescription.MaxLength = _nodeMaxLength;
            folderNetNodeDescription.MaxLength          = _nodeMaxLength;

            folderNetNodeDescription.AddAllowedChild(measurementNetNodeDescription);

            ProgramParameterDescription.Net(folderNetNodeDescription);
            MeasurementParameterDescription.Net(measurementNetNodeDescription);
            MeasurementParameterDescription.Net(meanMeasurementNetNodeDescription);
            defaultMeasuringPointNodeDescription.AddAllowedChild(folderNetNodeDescription);
            measuringPointNodeDescription.AddAllowedChild(folderNetNodeDescription);

        }

        /// <summary>
        /// This describes the attributes (folders and measurements) which will be
        /// visible in the PC Archive GUI, as well as their cardinality rules. 
        /// </summary>
        private void CreateTurbulenceIntensityMeasurementAndFolder(Node defaultMeasuringPointNodeDescription,
                                                                    Node measuringPointNodeDescription)
        {
            Node folderTurbulenceNodeDescription = new Node(RootDescription, NodeType.TurbulenceParameter);
            Node measurementTurbulenceNodeDescription = new Node(RootDescription, NodeType.MeasurementValueTurbulence);

            folderTurbulenceNodeDescription.MaxLength        = _nodeMaxLength;
            measurementTurbulenceNodeDescription.MaxLength   = _nodeMaxLength;

            folderTurbulenceNodeDescription.AddAllowedChild(measurementTurbulenceNodeDescription);
 
            MeasurementParameterDescription.TurbulenceIntensity(_config, measurementTurbulenceNodeDescription);
            defaultMeasuringPointNodeDescription.AddAllowedChild(folderTurbulenceNodeDescription);

            // Each of the measurement programs can have a corresponding (one) default measuring point.
            // This could be the default measuringpoint say device folder, and where a result is
            // the device measuringPointNodeDescription  folder
            ProgramParameterDescription.Turbulence(folderTurbulenceNodeDescription);

            measuringPointNodeDescription.AddAllowedChild(folderTurbulenceNodeDescription);
        }

        private void CreateMeasurementAndParentFolder(Node measurementNodeDescription,
                                                        Node meanMeasurementNodeDescription,
                                                        Node defaultMeasuringPointNodeDescription,
                                                        Node measuringPointNodeDescription)
        {


            // This is a folder, representing a wmm directory structure when placed on a 480. 
            // some kind of folders can be represented as folders in the 480, whereas others can only be represented as files. 
            // this sort of folder is really a measurement from the point of view of 480 directory structure.
            // 480 doesn't have the ability of a folder per measurement.
            Node folderMeasurementNodeDescription = new Node(RootDescription, NodeType.MeasuringProgram);


            measurementNodeDescription.MaxLength       = _nodeMaxLength;
            meanMeasurementNodeDescription.MaxLength   = _nodeMaxLength;
            folderMeasurementNodeDescription.MaxLength = _nodeMaxLength;


            // This is the list of valid leaf nodes under the MeasuringPoint node in the 480.
            folderMeasurementNodeDescription.AddAllowedChild(measurementNodeDescription);
            folderMeasurementNodeDescription.AddAllowedChild(meanMeasurementNodeDescription);

            defaultMeasuringPointNodeDescription.AddAllowedChild(folderMeasurementNodeDescription);
            measuringPointNodeDescription.AddAllowedChild(folderMeasurementNodeDescription);

            // create these measuring folder parameters with a definition of values for data and programId.  
            ProgramParameterDescription.MeasuringProgram(folderMeasurementNodeDescription);

            // These are the leaf node parameter descriptions:
            // template to create a mean WMM value
            // template to create a instantaneous WMM value
            MeasurementParameterDescription.T480(measurementNodeDescription);
            MeasurementParameterDescription.T480(meanMeasurementNodeDescription);

        }
    }
}
