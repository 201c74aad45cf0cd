/*
 * Collects the measurement file names behind a set of marked archive nodes in one explorer and
 * uses them to load data into a protocol manager. The constructor reads the file names from the
 * nodes. ChangeFilenamesToAbolutePaths can then resolve them against a data folder and drop
 * missing files. The number of names decides between single and composite protocol handling.
 * AquaintWithProtocolManager must be called before AddDataToProtocol, because loading does nothing
 * while no manager is set. The first node in the list is also the starting point for the ancestor
 * lookups behind the attribute getters and print data methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Input;
using System.IO;
using System.Reflection;
using System.Collections.ObjectModel;
using Obbera.Base;
using Obbera.Base.StructureDescription;
using Obbera.BusinessObjects.Archive;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using ElnoRex.Interfaces;
using Obbera.Library.Measurement;
using Obbera.Modules.Interfaces;
using Obbera.DB;

namespace Obbera.Modules.Explorer
{
    /// <summary> This class holds parameters to call the protocol viewer e.g.
    /// the selected explorer and all nodes marked in that explorer.
    /// </summary>
    public class MeasurementViewerParameter
    {
        private readonly IExplorer _explorer;
        private IProtocolManager _protocolManager;
        /// <summary>
        /// The constructor stores the caller's list here, so Nodes returns that same instance and
        /// outside changes to it are seen by this class.
        /// </summary>
        private readonly List<IArchiveNode> _protocolNodes = new List<IArchiveNode>();
        /// <summary>
        /// File names in node order; null names are never added, but empty strings can stay until
        /// ChangeFilenamesToAbolutePaths skips them.
        /// </summary>
        private readonly List<String> protocolFileNames = new List<String>();
        
        // Localized resource controller
        private readonly ResourceManager _resourceManager;
        /// <summary>
        /// Selects the load path: Protocol reads names through the framework-node helper, and
        /// ArchiveManager chooses the labeled merge sort and the additional info lookup.
        /// </summary>
        private ProgramType _programType;
        /// <summary>
        /// Supplies the preferred temperature, climate pressure and flow handed to the additional
        /// measurement info.
        /// </summary>
        private Config _config;

        /// <summary> Initializes a new Instance of this class
        /// </summary>
        /// <param name="explorer">The explorer the protocol was selected in.</param>
        /// <param name="nodes">The nodes containing the data to be displayed in the protocol viewer.</param>
        /// <param name="programType">Initialized to call the necessary parameters</param>
        /// <param name="config">Configuration of the current Explorer</param>
        public MeasurementViewerParameter(IExplorer explorer, List<IArchiveNode> nodes, ProgramType programType, Config config)
        {
            _explorer = explorer;
            _protocolNodes = nodes;
            _resourceManager = ResourceHandler.GetResourceManager();
            _programType = programType;
            _config = config;
            // In Protocol mode the names come from the framework nodes of type Signal_Measurement,
            // and the constructor stops here.
            if (programType == ProgramType.Protocol)
            {
                protocolFileNames.AddRange(explorer.ExplorerDescription.GetStringValuesFromFrameworkNodes(nodes, NodeType.Signal_Measurement, StringAttributeType.MeasurementFile).Where(name => name != null));
                return;
            }
            // Otherwise one value is read per node. If the array is null or its first entry is
            // null, nothing is added at all. Example: {null, "b"} adds nothing, while {"a", null}
            // adds only "a".
            var checkString = DetermineProtocolFileNamesFromNodes();
            if (!IsEmptyStringArray(checkString))
            {
				protocolFileNames.AddRange(checkString.Where(name => name != null));

            }
        }

        /// <summary>
        /// Returns one entry per node in the same order; entries may be null and are filtered by
        /// the caller.
        /// </summary>
        private String[] DetermineProtocolFileNamesFromNodes()
        {
            var values = new List<String>(_protocolNodes.Count);
            foreach (var node in _protocolNodes)
            {
                values.Add(_explorer.ExplorerDescription.GetStringValue(node.Data, StringAttributeType.MeasurementFile));
            }
            return values.ToArray();
        }

        /// <summary> Returns if the given string array is an empty string.
        /// </summary>
        /// <param name="checkString">The string to be checked.</param>
        private static bool IsEmptyStringArray(String[] checkString)
        {
            // True for a null array or a null first element; an array of length zero counts as not
            // empty.
            return checkString == null || (checkString.Length > 0 && checkString[0] == null);
        }

		public ReadOnlyCollection<String> ProtocolFileNames
		{
			// Read-only wrapper over the live list, so later changes made by
			// ChangeFilenamesToAbolutePaths show through views already handed out.
			get { return protocolFileNames.AsReadOnly(); }
		}

		/// <summary>
		/// Rebuilds the list in place. Empty names are dropped, and relative names are combined
		/// with dataFolder. Names whose file does not exist are reported in a message box and
		/// dropped. Example: "m1.dat" with dataFolder "data" becomes "data\m1.dat" if that file
		/// exists.
		/// </summary>
		public void ChangeFilenamesToAbolutePaths(string dataFolder)
		{
			// Copies first, because the loop refills protocolFileNames while enumerating the old
			// names.
			var oldProtocolFileNames = new List<String>(protocolFileNames);
			protocolFileNames.Clear();
			foreach (String file in oldProtocolFileNames)
			{
				var checkFile = file;
				if (String.IsNullOrEmpty(checkFile))
				{
					continue;
				}
				if (!Path.IsPathRooted(file))
				{
					checkFile = Path.Combine(dataFolder, file);
				}
				if (!File.Exists(checkFile))
				{
					WPFMessageBox.Show(file, "Measurement file '" + checkFile + "' does not exist!");
					continue;
				}
				protocolFileNames.Add(checkFile);
			}
		}

        /// <summary>
        /// True when there are no names, or when any name is empty or points to a file that does
        /// not exist; one bad entry makes the whole set count as empty.
        /// </summary>
        public Boolean IsEmpty
        {
            get
            {
                if (protocolFileNames.Count == 0)
                {
                    return true;
                }
                foreach (String fileName in protocolFileNames)
                {
                    if (fileName.Length == 0)
                    {
                        return true;
                    }
                    if (!File.Exists(fileName))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        //  Returns true if the explorer contains more than one protocol
        public Boolean ContainsSeveralProtocols
        {
            get { return protocolFileNames.Count > 1; }
        }

        //  Returns true if the explorer contains exactly one protocol
        public Boolean ContainsSingleProtocol
        {
            get { return protocolFileNames.Count == 1; }
        }

		/// <summary> Gets/Sets the <see cref="IAdditionalMeasurementInfo"/>
		/// </summary>
		public IAdditionalMeasurementInfo AdditionalMeasurementInfo { get; set; }

		public List<IArchiveNode> Nodes
		{
			get { return _protocolNodes; }
		}

    	public IExplorer Explorer
    	{
    		get { return _explorer; }
    	}

        /// <summary> Loads the stored data into the protocol manager.
        /// </summary>
        public void AddDataToProtocol()
        {
            // Without a manager from AquaintWithProtocolManager there is nowhere to load, so the
            // call returns silently.
            if (_protocolManager == null)
            {
                return;
            }
            // The wait cursor stays for the whole load, including SetAdditionalInfos.
            using (new OverrideCursor(Cursors.Wait))
            {
                if (ContainsSeveralProtocols)
                {
                    // Several files are merged into one context, which is disposed only after the
                    // program-type specific sort has run.
                    using (var mergeContext = _protocolManager.GetMergeContext())
                    {
                        foreach (var file in protocolFileNames)
                        {
                            mergeContext.MergeProtocol(file);
                        }
                        if (_programType == ProgramType.ArchiveManager)
                        {
                            // Localized labels are passed to the sort that adds the section
                            // channel.
                            var protocolNoLabel = Localize.GetText(_resourceManager, "Label.ProtocolNo");
                            var measuringPointLabel = Localize.GetText(_resourceManager, "Label.MeasuringPoint");
                            mergeContext.SortMergedProtocolsAndAddSectionChannel(protocolNoLabel, measuringPointLabel);
                        }
                        else
                        {
                            mergeContext.SortMergedProtocolsByDateTime();
                        }
                    }
                }
                else if (ContainsSingleProtocol)
                {
                    // A single file is read with the common node type of the marked nodes, which
                    // is Unknown when they mix types.
                    var nodeType = GetNodeTypeOfSelectedMeasurementNodes();
                    _protocolManager.ReadData(nodeType, protocolFileNames[0]);
                }
                // Runs whether there are zero, one or several files.
                SetAdditionalInfos();
            }
        }

        //  Initializes the protocol started in this modal dialog
        public void AquaintWithProtocolManager(IProtocolManager manager)
        {
            // Stores the manager for AddDataToProtocol and switches it to composite or single mode
            // to match the file count; with no files the mode is left unchanged.
            _protocolManager = manager;
            if (ContainsSeveralProtocols)
            {
                manager.SwitchToCompositeProtocol();
            }
            else if (ContainsSingleProtocol)
            {
                manager.SwitchToSingleProtocol();
            }
        }

        /// <summary> finds the first ancestor of the current node with the specific node type (which equals with the corresponding framework node description). 
        /// </summary>
        private IArchiveNode FindAncestor(IArchiveNode node, NodeType parentType, IObberaArchiveNodeDescription nodeTypeDescription)
        {
            // Walks up through Parent recursively until it reaches a node whose Description equals
            // the framework description of the wanted type. Returns null once it passes the root;
            // parentType is only passed along.
            IArchiveNode archiveNode = null;
            if (node != null && !node.Description.Equals(nodeTypeDescription.FrameworkNodeDescription))
            {
                archiveNode = FindAncestor(node.Parent, parentType, nodeTypeDescription);
            }
            else
            {
                archiveNode = node;
            }
            return archiveNode;
        }

        //  finds the first ancestor node from the selected measurement node 
        public IArchiveNode GetAncestorFromFirstNode(NodeType ancestorNodeType)
        {
            IArchiveNode ancestorNode = null;
            // Indexes the first marked node directly, so an empty node list throws
            // ArgumentOutOfRangeException.
            IArchiveNode firstNode = _protocolNodes[0];
            IObberaArchiveNodeDescription nodeTypeDescription;
            // If the explorer has no description for the type, TryGetValue leaves it null and the
            // method returns null.
            _explorer.ExplorerDescription.ObberaArchiveNodeDescriptions.TryGetValue(ancestorNodeType, out nodeTypeDescription);
            if (firstNode == null || nodeTypeDescription == null)
            {
                return ancestorNode;
            }
            ancestorNode = FindAncestor(firstNode, ancestorNodeType, nodeTypeDescription);
            return ancestorNode;
        }

        //  returns the name of the selected measurement
        public String GetMeasurementName()
        {
            // Any exception, such as an empty list or a null first node, yields an empty string
            // instead.
            try
            {
                return _protocolNodes[0].Name;
            }
            catch
            {
            }
            return string.Empty;
        }

        //  returns the string attribute of the ancestor of the selected measurement
        public String GetAncestorAttribute(NodeType parentType, StringAttributeType attributeType)
        {
            // All four overloads share this pattern of resolving the ancestor of the first node
            // and asking the explorer description for the typed value; they differ only in
            // attribute and result type.
            var parentNode = GetAncestorFromFirstNode(parentType);
            return _explorer.ExplorerDescription.GetStringValue(parentNode, parentType, attributeType);
        }

		//  returns the boolean attribute of the ancestor of the selected measurement
		public Boolean? GetAncestorAttribute(NodeType parentType, BoolAttributeType attributeType)
		{
			var parentNode = GetAncestorFromFirstNode(parentType);
			return _explorer.ExplorerDescription.GetValue(parentNode, parentType, attributeType);
		}

		//  returns the integer attribute of the ancestor of the selected measurement
		public int? GetAncestorAttribute(NodeType parentType, IntegerAttributeType attributeType)
		{
			var parentNode = GetAncestorFromFirstNode(parentType);
			return _explorer.ExplorerDescription.GetValue(parentNode, parentType, attributeType);
		}

		//  returns the float attribute of the ancestor of the selected measurement
		public float? GetAncestorAttribute(NodeType parentType, FloatAttributeType attributeType)
		{
			var parentNode = GetAncestorFromFirstNode(parentType);
			return _explorer.ExplorerDescription.GetValue(parentNode, parentType, attributeType);
		}

        //  returns the common node type of the selected measurement nodes
        public NodeType GetNodeTypeOfSelectedMeasurementNodes()
        {
            // Keeps only nodes of the listed measurement and device types and maps each one to its
            // type; other marked nodes are ignored.
            var foundNodes = _protocolNodes.Where(node => _explorer.ExplorerDescription.GetNodeType(node) == NodeType.Signal_Measurement || 
                            _explorer.ExplorerDescription.GetNodeType(node) == NodeType.Device_Instantaneously || 
                            _explorer.ExplorerDescription.GetNodeType(node) == NodeType.Device_MinMax || 
                            _explorer.ExplorerDescription.GetNodeType(node) == NodeType.Device_Average ||
                            _explorer.ExplorerDescription.GetNodeType(node) == NodeType.Device_Statistic ||
                            _explorer.ExplorerDescription.GetNodeType(node) == NodeType.Device_Threshold ||
                            _explorer.ExplorerDescription.GetNodeType(node) == NodeType.Device_AverageEnergy ||
                            _explorer.ExplorerDescription.GetNodeType(node) == NodeType.Device_AveragePower ||
                            _explorer.ExplorerDescription.GetNodeType(node) == NodeType.Device_EnergyCounter ||
                            _explorer.ExplorerDescription.GetNodeType(node) == NodeType.PmvMeasurement ||
                            _explorer.ExplorerDescription.GetNodeType(node) == NodeType.T480Mv ||
                            _explorer.ExplorerDescription.GetNodeType(node) == NodeType.Robo_Atex_Smart_Q_Motor)
                .Select(node => _explorer.ExplorerDescription.GetNodeType(node));
            var types = foundNodes.Distinct();
            // Exactly one distinct type is required; none or mixed types yield Unknown. Example:
            // two Device_MinMax nodes give Device_MinMax, while one Device_MinMax and one
            // Device_Average give Unknown.
            if (types.Count() != 1)
            {
                return NodeType.Unknown;
            }
            return types.First();
        }

        /// <summary>The unit is determined with a specific node type, depends on the selected frame work node (e.g. measurement/device).
        /// </summary>
        private static readonly Dictionary<FloatAttributeType, Unit> unitLst = new Dictionary<FloatAttributeType, Unit>();


        /// <summary> Configure an AdditionalMeasurementInfo if one is implemented
        /// </summary>
        private void SetAdditionalInfos()
        {
            // Only ArchiveManager builds additional info; in other modes the property keeps
            // whatever value it had.
            if (_programType == ProgramType.ArchiveManager)
            {
                // determine IAdditionalMeasurementInfo Type from given device type
                const String deviceType = "Vellevia";
                try
                {
                    //Find classes
                    string directory = AppDomain.CurrentDomain.BaseDirectory;
                    // Loads every DLL in the application base directory whose name starts with
                    // "ElnoRex.". It collects the concrete types that implement
                    // IAdditionalMeasurementInfo and carry AdditionalMeasurementInfoAttribute.
                    var classes = from f in new DirectoryInfo(directory).GetFiles("*.dll") where f.Name.StartsWith("ElnoRex.") select new {file = f, assembly = Assembly.LoadFrom(f.FullName)}
                                    into a from t in a.assembly.GetTypes() select new {a, t}
                                        into a select new {a, attribute = (AdditionalMeasurementInfoAttribute) a.t.GetCustomAttributes(typeof (AdditionalMeasurementInfoAttribute), false).FirstOrDefault()}
                                        into a where typeof(IAdditionalMeasurementInfo).IsAssignableFrom(a.a.t) && !a.a.t.IsAbstract && a.attribute != null select new { t = a.a.t, attribute = a.attribute};
                    var foundType = from t in classes where t.attribute.DeviceType == deviceType select t;
                    // Single throws InvalidOperationException when no type or more than one type
                    // matches the device type. The exception is rethrown below with the device
                    // type in the message.
                    var infoClass = foundType.Single();
                    AdditionalMeasurementInfo = (IAdditionalMeasurementInfo)Activator.CreateInstance(infoClass.t);
                    // Initialized after data loading with the manager, the nodes and the
                    // configured preferences, so it sees the protocol already filled.
                    AdditionalMeasurementInfo.Initialize(_protocolManager, _protocolNodes, _explorer.ExplorerDescription, _config.PreferedTemperature, _config.PreferedClimatePressure, _config.PreferedFlow);
                }
                catch (InvalidOperationException ex)
                {
                    throw new InvalidOperationException("there is no AdditionalMeasurementInfoAttribute " + deviceType, ex);
                }
            }
        }

        /// <summary> Returns the string parameter values of the ancestor node
        /// </summary>
		public List<string> GetDataforPrintString(NodeType parentType, BoolAttributeType attributeType)
        {
            // Collects the values of all string parameters of the ancestor, group by group,
            // without their names; the result is empty when no ancestor is found.
            var dataforPrintString = new List<String>();
			IArchiveNode parentNode = GetAncestorFromFirstNode(parentType);
            if (parentNode != null)
            {
                foreach (var parameterGroupData in parentNode.Data.ParameterGroups)
                {
                    foreach (var stringParam in parameterGroupData.StringParameters)
                    {
                        dataforPrintString.Add(stringParam.Value);
                    }
                }
            }
            return dataforPrintString;
        }

        /// <summary>
        /// Pairs string parameter names from the ancestor's description with values from its data
        /// by position, so both must list the parameters in the same order.
        /// </summary>
        public IDictionary<string, string> GetDataforPrintStringTest(NodeType parentType, BoolAttributeType attributeType)
        {
            var dataforPrintString = new List<String>();
            var dataforPrintStringvalue = new List<string>();
            IArchiveNode parentNode = GetAncestorFromFirstNode(parentType);
            if (parentNode != null)
            {
                foreach (IParameterGroupDescription parameterGroup in parentNode.Description.ParameterGroups)
                {
                    foreach (IStringParameterDescription stringparam in parameterGroup.StringParameters)
                    {
                        dataforPrintString.Add(stringparam.Name);
                    }
                }

                foreach (var parameterGroupData in parentNode.Data.ParameterGroups)
                {
                    foreach (var stringparamvalue in parameterGroupData.StringParameters)
                    {
                        dataforPrintStringvalue.Add(stringparamvalue.Value);
                    }
                }
            }

            var testG = new Dictionary<string, string>();
            // If the counts differ, the pairing is abandoned and an empty dictionary is returned.
            if (dataforPrintString.Count == dataforPrintStringvalue.Count)
            {
                for (int i = 0; i < dataforPrintString.Count; i++)
                {
                    var compareString = dataforPrintString[i].ToUpperInvariant();
                    // A case-insensitive suffix check drops GUID, persistency path and measurement
                    // file entries from the printed data.
                    if (compareString.EndsWith(".GUID") || compareString.EndsWith(".NODEPERSISTENCYPATH") || compareString.EndsWith(".MEASUREMENTFILE"))
                    {
                        continue;
                    }
                    // Keys are localized names; Dictionary.Add throws ArgumentException if two
                    // names localize to the same text.
                    testG.Add(Localize.GetText(_resourceManager, dataforPrintString[i]), dataforPrintStringvalue[i]);
                }
				
            }
            return testG;
        }

		/// <summary> Returns the float parameter values of the first selected node
		/// </summary>
		public List<float> GetDataforPrintFloat(NodeType parentType, BoolAttributeType attributeType)
		{
			// The ancestor only decides whether anything is returned; the float values come from
			// the first marked node, each cast to float.
			var dataforPrintFloat = new List<float>();
			IArchiveNode parentNode = GetAncestorFromFirstNode(parentType);
			if (parentNode != null)
			{
				foreach (var parameterGroupData in _protocolNodes[0].Data.ParameterGroups)
				{
					foreach (var FloatParam in parameterGroupData.FloatParameters)
					{
						dataforPrintFloat.Add((float)FloatParam.Value);
					}
				}
			}
			
			return dataforPrintFloat;
		}
    }
}
