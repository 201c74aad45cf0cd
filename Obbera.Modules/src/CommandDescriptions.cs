using System.Resources;
using Obbera.Base;
using Obbera.Base.StructureDescription;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.DataAccess.Interfaces;
using Obbera.DB;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Modules.Interfaces;
using NodeType = Obbera.Base.StructureDescription.NodeType;

namespace Obbera.Modules
{
    /// <summary>
    /// This class creates the instances of all needed archive tree commands and pastable nodes.
    /// </summary>
    public class CommandDescriptions : ICommandDescriptions
    {       
        #region private members        
        CommandDescriptionShowMeasurements  _commandDescriptionShowMeasurements;
        CommandDescriptionExportMeasurements _commandDescriptionExportMeasurements;
        CommandDescriptionExportMeasurementsExcel _commandDescriptionExportMeasurementsExcel;
        CommandDescriptionExportMeasurementsExcel _commandDescriptionDeviceTreeExportMeasurementsExcel;
        readonly ResourceManager _rm; 
        #endregion

        #region public properties

        /// <summary>
        /// Gets the instance of the export measurement description.
        /// </summary>
        public ICustomTreeCommandDescription ExportMeasurementCommandDescription
        {
            get { return _commandDescriptionExportMeasurements; }
        }
        /// <summary>
        /// Gets the instance of the export measurement to excel description.
        /// </summary>
        public ICustomTreeCommandDescription ExportMeasurementExcelCommandDescription
        {
            get { return _commandDescriptionExportMeasurementsExcel; }
        }
        /// <summary>
        /// Gets the instance of the export measurement to excel description in device tree.
        /// </summary>
        public ICustomTreeCommandDescription ExportMeasurementExcelDeviceTreeCommandDescription
        {
            get { return _commandDescriptionDeviceTreeExportMeasurementsExcel; }
        }
        /// <summary>
        /// Gets the instance of the show measurement description.
        /// </summary>
        public ICustomTreeCommandDescription ShowMeasurementCommandDescription
        {
            get { return _commandDescriptionShowMeasurements; }
        }        
        #endregion
 
        public CommandDescriptions()
        {
           _commandDescriptionShowMeasurements = null;
           _commandDescriptionExportMeasurements = null;
           _commandDescriptionExportMeasurementsExcel = null;
           _commandDescriptionDeviceTreeExportMeasurementsExcel = null;            
            
            _rm = new ResourceManager("Obbera.Modules.Obbera.Modules", GetType().Assembly);
        }

        /// <summary>
        /// Builds the command description for a easykool archive. This contains the commands for pasting nodes and 
        /// measurements.
        /// After creating the commands these will be added to the framwork archive tree description.
        /// This description should be used to create the framework archive tree.
        /// </summary>
        /// <param name="explorer"></param>
        /// <param name="obberaArchiveTreeDescription"> Desctription to fill</param>
        /// <param name="archiveExplorer"></param>
        /// <param name="frameworkArchive"></param>
        public void CreateEasykoolDeviceCommands(IExplorer explorer,
            IObberaArchiveTreeDescription obberaArchiveTreeDescription,
            IArchiveExplorer archiveExplorer,
            IArchive frameworkArchive)
        {            
            //create commands for nodes in device
            foreach (var nodeDescriptionPair in obberaArchiveTreeDescription.ObberaArchiveNodeDescriptions)
            {
                IObberaArchiveNodeDescription nodeDescription = nodeDescriptionPair.Value;
                AddPasteCommands(explorer, archiveExplorer, frameworkArchive, nodeDescription);
            }                       
        }

        /// <summary>
        /// Builds the command description for a pc archive. This contains the commands for pasting nodes, 
        /// some other commands for measurements and the possibility to import useful nodes.
        /// After creating the commands these will be added to the framwork archive tree description.
        /// This description should be used to create the framework archive tree.
        /// </summary>
        /// <param name="explorer"></param>
        /// <param name="programType"></param>
        /// <param name="obberaArchiveTreeDescription">Desctription to fill</param>
        /// <param name="archiveExplorer"></param>
        /// <param name="database"></param>
        /// <param name="frameworkArchive"></param>
        /// <param name="protocolManager"></param>
        /// <param name="measurementImport"></param>
        /// <param name="archiveNodeImport"></param>
        public void CreatePcCommands(PcExplorer explorer,
            ProgramType programType,
            IObberaArchiveTreeDescription obberaArchiveTreeDescription,
            IArchiveExplorer archiveExplorer,
            IDatabase database,
            IArchive frameworkArchive,
            IProtocolManager protocolManager,
            IMeasurementImport measurementImport,
            IArchiveNodeImport archiveNodeImport)
        {            
            var config = new Config(database);
            CreateMeasurementTreeCommands(explorer, database, obberaArchiveTreeDescription, programType, protocolManager, config);
            measurementImport.ResourceManager = _rm;
            measurementImport.ArchiveExplorer = archiveExplorer;
            archiveNodeImport.ResourceManager = _rm;
            archiveNodeImport.ArchiveExplorer = archiveExplorer;
            //creates all paste and import commands
            foreach (var nodeDescriptionPair in obberaArchiveTreeDescription.ObberaArchiveNodeDescriptions)
            {
                IObberaArchiveNodeDescription nodeDescription = nodeDescriptionPair.Value;
                AddPasteCommands(explorer, archiveExplorer, frameworkArchive, nodeDescription);
                AddImportCommands(archiveExplorer, database, nodeDescription, measurementImport, archiveNodeImport, programType);
            }
        }
        /// <summary>
        /// Builds the command description for a easyklima archive. This contains the commands for pasting nodes and 
        /// measurements for easyklima devices opened as a directory structure. 
        /// After creating the commands these will be added to the framwork archive tree description.
        /// This description should be used to create the framework archive tree.
        /// </summary>
        /// <param name="explorer"></param>
        /// <param name="obberaArchiveTreeDescription"></param>
        /// <param name="archiveExplorer"></param>
        /// <param name="frameworkArchive"></param>
        /// <param name="protocolManager"></param>
        /// <param name="config"></param>
        public void CreateEasyklimaDeviceCommands(IExplorer explorer,
            IObberaArchiveTreeDescription obberaArchiveTreeDescription,
            IArchiveExplorer archiveExplorer,
            IArchive frameworkArchive,
            IProtocolManager protocolManager,
            Config config)
        {
            _commandDescriptionDeviceTreeExportMeasurementsExcel =
                   new CommandDescriptionExportMeasurementsExcel(explorer, "", ProgramType.EasyClimate, protocolManager, config);
            
            //create commands for nodes in device
            obberaArchiveTreeDescription.FrameworkArchiveTreeDescription.Add(_commandDescriptionDeviceTreeExportMeasurementsExcel);
            CreateEasykoolDeviceCommands(explorer, obberaArchiveTreeDescription, archiveExplorer, frameworkArchive);            
        }
        #region private functions
        /// <summary>
        /// Adds commands for pasting nodes to the given nodeDescription.
        /// </summary>
        /// <param name="explorer"></param>
        /// <param name="archiveExplorer"></param>
        /// <param name="frameworkArchive"></param>
        /// <param name="nodeDescription">Description of the node to add pasting ability.</param>
        private void AddPasteCommands(IExplorer explorer,
            IArchiveExplorer archiveExplorer,
            IArchive frameworkArchive,
            IObberaArchiveNodeDescription nodeDescription)
        {
            if (nodeDescription.StructureDescriptionNode.PasteableChildren.Count > 0)
            {
                nodeDescription.FrameworkCommandDescriptions.AddPasteDeviceNodesCommandDescription(
                    new CommandDescriptionPasteDeviceNodes(archiveExplorer, frameworkArchive, explorer));

                nodeDescription.FrameworkCommandDescriptions.AddPastePcNodesCommandDescription(
                    new CommandDescriptionPastePcNodes(archiveExplorer, frameworkArchive, explorer));
            }
        }

        /// <summary>
        /// Adds available import commands to the given nodeDescription. 
        /// </summary>
        /// <param name="archiveExplorer"></param>
        /// <param name="database"></param>
        /// <param name="nodeDescription">Description of the node to add a import command.</param>
        /// <param name="measurementImport"></param>
        /// <param name="archiveNodeImport"></param>
        /// <param name="progType"></param>
        private void AddImportCommands(    IArchiveExplorer archiveExplorer,
            IDatabase database,
            IObberaArchiveNodeDescription nodeDescription,
            IMeasurementImport measurementImport,
            IArchiveNodeImport archiveNodeImport, ProgramType progType)
        {         
            //check if childs are importable
            bool add = true;
            bool addArchiveImport = true;
            foreach (var type in nodeDescription.StructureDescriptionNode.ImportableChildren)
            {
                switch (type)
                {
                    case NodeType.Measurement:
                    case NodeType.MeasurementResult:
                    case NodeType.MeasurementView:
                    case NodeType.MeasurementSeries:
                    case NodeType.StandardMeasurement:
                    case NodeType.SingleChannelMeasurement:
                    case NodeType.MultiChannelMeasurement:
                    case NodeType.StandardMeasurementSeries:
                    case NodeType.SingleChannelMeasurementSeries:
                    case NodeType.MultiChannelMeasurementSeries:
                        if (add)
                        {
                            nodeDescription.FrameworkCommandDescriptions.AddImportMeasurementCommandDescription(
                                new CommandDescriptionImportMeasurement(archiveExplorer, database, _rm, measurementImport));
                            add = false;
                        }
                        break;
                    default:
                        if (progType == ProgramType.EasyClimate)
                        {
                            if (addArchiveImport)
                            {
                                nodeDescription.FrameworkCommandDescriptions.AddImportArchiveNodeCommandDescription(
                                    new CommandDescriptionImportArchiveNode(archiveExplorer, database, _rm, archiveNodeImport));
                                addArchiveImport = false;
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Builds all needed Commands for a measurement tree.        
        /// </summary>
        /// <param name="explorer"></param>
        /// <param name="database"></param>
        /// <param name="obberaArchiveTreeDescription"></param>
        /// <param name="progType"></param>
        /// <param name="protocolManager"></param>
        /// <param name="config"></param>
        private void CreateMeasurementTreeCommands(PcExplorer explorer, IDatabase database, 
            IObberaArchiveTreeDescription obberaArchiveTreeDescription,
            ProgramType progType, IProtocolManager protocolManager, Config config)
        {
            _commandDescriptionShowMeasurements = new CommandDescriptionShowMeasurements(explorer, database, progType);
            _commandDescriptionExportMeasurements = new CommandDescriptionExportMeasurements(explorer, database.DataFolder, progType);
            obberaArchiveTreeDescription.FrameworkArchiveTreeDescription.Add(_commandDescriptionShowMeasurements);
            if (progType == ProgramType.EasyClimate)
            {
                CreateEasyClimateTreeCommands(explorer, database, obberaArchiveTreeDescription, progType, protocolManager, config);
            }
            obberaArchiveTreeDescription.FrameworkArchiveTreeDescription.Add(_commandDescriptionExportMeasurements);
        }

        /// <summary>
        /// Builds all needed Commands for a easyklima measurement tree.        
        /// </summary>
        /// <param name="explorer"></param>
        /// <param name="database"></param>
        /// <param name="obberaArchiveTreeDescription"></param>
        /// <param name="progType"></param>
        /// <param name="protocolManager"></param>
        /// <param name="config"></param>
        private void CreateEasyClimateTreeCommands(PcExplorer explorer, IDatabase database,
            IObberaArchiveTreeDescription obberaArchiveTreeDescription,
            ProgramType progType, IProtocolManager protocolManager, Config config)
        {
            _commandDescriptionExportMeasurementsExcel =
                   new CommandDescriptionExportMeasurementsExcel(explorer, database.DataFolder, progType, protocolManager, config);
            obberaArchiveTreeDescription.FrameworkArchiveTreeDescription.Add(_commandDescriptionExportMeasurementsExcel); 
        }
        #endregion                
    }
}
