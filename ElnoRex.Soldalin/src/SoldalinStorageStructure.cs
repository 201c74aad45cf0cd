using System;
using Obbera.Base.StructureDescription;
using Obbera.DB;

namespace ElnoRex.Soldalin
{
	/// <summary>
	/// Structure for the 835 device.
	/// </summary>
	[DeviceStructure(DeviceType = "Soldalin")]
	public class SoldalinStorageStructure : IStructureDescription
	{
		/// <summary>
		/// Maximum number of chars allow in an archive node name.
		/// </summary>
		private const int NodeMaxLength = 20;
		/// <summary>
		/// Maximum depth of the node tree.
		/// </summary>
		private const int TreeMaxDepth = 1;

		/// <summary>
		/// Configuration.
		/// </summary>
		private readonly Config config;

		/// <summary>
		/// Creates a node description for the devicestructure.
		/// </summary>
		public SoldalinStorageStructure(Config config)
		{
			this.config = config;
			this.RootDescription = this.CreateExplorerTreeDescription();
		}

		/// <summary>
		/// Description of the root node
		/// </summary>
		public StructureRoot RootDescription { get; set; }

		/// <inheritdoc/>
		public bool AutomaticSave
		{
			get
			{
				return false;
			}
		}

		/// <inheritdoc/>
		public bool AllowsToCopyProtocolsToDevice
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Creates the complete node description.
		/// </summary>
		/// <returns>Description of the root node.</returns>
		private StructureRoot CreateExplorerTreeDescription()
		{
			var rootNodeDescription = CreateStructureRootDescription();
			rootNodeDescription.MaxTreeDepth = TreeMaxDepth;

			var measurementNodeDescription =
				CreateMeasurementNodeDescription(rootNodeDescription);
			this.CreateMeasurementParameterDescriptionGroup(measurementNodeDescription);

			var foldernodeDescription = CreateFolderNodeDescription(rootNodeDescription);
			CreateStandardGroup(foldernodeDescription, AttributeGroupType.Name);

			var rootNodeDescription2 = CreateRootNodeDescription(rootNodeDescription);
			rootNodeDescription2.MaxAllowedChildren = 200;
			CreateStandardGroup(rootNodeDescription2, AttributeGroupType.Name);
			rootNodeDescription2.AddAllowedChild(foldernodeDescription);

			return rootNodeDescription;
		}

		/// <summary>
		/// Creates a description for the measurement node.
		/// </summary>
		/// <param name="structureRoot">Description of the root node</param>
		/// <returns>Node description</returns>
		private static Node CreateMeasurementNodeDescription(StructureRoot structureRoot)
		{
			return new Node(structureRoot, NodeType.Measurement);
		}

		/// <summary>
		/// Creates a node for a folder.
		/// </summary>
		/// <param name="structureRoot">Description of the root node</param>
		/// <returns>Node description</returns>
		private static Node CreateFolderNodeDescription(StructureRoot structureRoot)
		{
			return new Node(structureRoot, NodeType.Folder);
		}

		/// <summary>
		/// Creates a node for the root node.
		/// </summary>
		/// <param name="structureRoot">Description of the root node</param>
		/// <returns>Node description</returns>
		private static Node CreateRootNodeDescription(StructureRoot structureRoot)
		{
			return new Node(structureRoot, structureRoot.RootNodeType, false);
		}

		/// <summary>
		/// Creates a description for the structure root.
		/// </summary>
		/// <returns>Root node description</returns>
		private static StructureRoot CreateStructureRootDescription()
		{
			return new StructureRoot(TreeMaxDepth, NodeType.Pc);
		}

		/// <summary>
		/// Creates a parametergroup description for the node.
		/// </summary>
		/// <param name="nodeDescription">Description of the node.</param>
		/// <param name="attributeGroupType">Group type.</param>
		/// <returns>Numer of the created group description.</returns>
		private static int CreateStandardGroup(
			Node nodeDescription,
			AttributeGroupType attributeGroupType)
		{
			int groupid = nodeDescription.CreateParameterGroupDescription(attributeGroupType);
			var stringAttribute =
				nodeDescription.AddStringAttribute(
				groupid,
				200,
				StringAttributeType.Guid,
				40,
				"00000",
				true);

			stringAttribute.IsVisible = false;

			return groupid;
		}

		/// <summary>
		/// Creates a parametergroup description for the measurement node.
		/// </summary>
		/// <param name="measuringPointNodeDescription">Description of the node.</param>
		private static void CreateMeasuringPointParameterDescriptionGroup(
			Node measuringPointNodeDescription)
		{
			CreateStandardGroup(measuringPointNodeDescription, AttributeGroupType.Channel);
		}

		/// <summary>
		/// Creates a parametergroup description for the measurement node.
		/// </summary>
		/// <param name="measurementNodeDescription">Description of the node.</param>
		private void CreateMeasurementParameterDescriptionGroup(
			Node measurementNodeDescription)
		{
			int groupid = CreateStandardGroup(measurementNodeDescription, AttributeGroupType.Measurement);
			var dateTimeAttribute =
				measurementNodeDescription.AddDateTimeAttribute(
				groupid,
				40,
			DateTimeAttributeType.DateTimeUtc,
			DateTime.MinValue);

			dateTimeAttribute.IsReadOnly = true;
			dateTimeAttribute.IsVisible = true;

			var stringAttribute =
				measurementNodeDescription.AddStringAttribute(
				groupid,
				200,
				StringAttributeType.MeasurementFile,
				255,
				string.Empty,
				false);
			stringAttribute.IsVisible = false;

			CreateAndAddFloatAttribute(
				groupid, 30, measurementNodeDescription,
				FloatAttributeType.MinTempHot, true, false);

			CreateAndAddFloatAttribute(
			  groupid, 40, measurementNodeDescription,
			  FloatAttributeType.MaxTempHot, true, false);

			CreateAndAddFloatAttribute(
			  groupid, 50, measurementNodeDescription,
			  FloatAttributeType.MinTempCold, true, false);

			CreateAndAddFloatAttribute(
			  groupid, 60, measurementNodeDescription,
			  FloatAttributeType.MaxTempCold, true, false);

			var tempUnitAttribute = CreateAndAddFloatAttribute(
				groupid, 70, measurementNodeDescription,
				FloatAttributeType.AvgTemp, true, false);

			this.SetUserUnitTemperature(tempUnitAttribute);

			CreateAndAddFloatAttribute(
			  groupid, 80, measurementNodeDescription,
			  FloatAttributeType.NumberOfPixelsColdFlag, true, false);

			CreateAndAddFloatAttribute(
			  groupid, 90, measurementNodeDescription,
			  FloatAttributeType.NumberOfPixelsHotFlag, true, false);

			CreateAndAddFloatAttribute(
			  groupid, 100, measurementNodeDescription,
			  FloatAttributeType.DividerFlagColdFlag, true, false);

			CreateAndAddFloatAttribute(
			 groupid, 110, measurementNodeDescription,
			 FloatAttributeType.DividerFlagHotFlag, true, false);

			CreateAndAddFloatAttribute(
			  groupid, 120, measurementNodeDescription,
			  FloatAttributeType.PercentageFlagColdFlag, true, false);

			CreateAndAddFloatAttribute(
			  groupid, 130, measurementNodeDescription,
			  FloatAttributeType.PercentageFlagHotFlag, true, false);

			CreateAndAddFloatAttribute(
			 groupid, 140, measurementNodeDescription,
			 FloatAttributeType.MaxDeltaFlagColdFlag, true, false);

			CreateAndAddFloatAttribute(
			  groupid, 150, measurementNodeDescription,
			  FloatAttributeType.MaxDeltaFlagHotFlag, true, false);

			CreateAndAddFloatAttribute(
			  groupid, 160, measurementNodeDescription,
			  FloatAttributeType.ColdFlag, true, false);
		}

		/// <summary>
		/// Creates and adds a float attribute to the node description.
		/// </summary>
		/// <param name="groupId">Id of the target group</param>
		/// <param name="row">Position of the attribute in the group</param>
		/// <param name="node">Node description</param>
		/// <param name="floatAttributeType">Attribute type</param>
		/// <param name="isReadOnly">Sets whether the value is read only</param>
		/// <param name="isVisible">Sets whether the value is visible</param>
		/// <returns>The created attribute object.</returns>
		private static FloatAttribute CreateAndAddFloatAttribute(
		  int groupId,
		  int row,
		  Node node,
		  FloatAttributeType floatAttributeType,
		  bool isReadOnly,
		  bool isVisible)
		{
			var attribute = node.AddFloatAttribute(
			  groupId,
			  row,
			  floatAttributeType,
			0,
			float.MinValue,
			float.MaxValue,
			2);

			attribute.IsReadOnly = isReadOnly;
			attribute.IsVisible = isVisible;

			return attribute;
		}

		/// <summary>
		/// Sets the unit for temperature to the preferedTemperature unit
		/// </summary>
		/// <param name="floatAttribute">The floatAttribute to set</param>
		private void SetUserUnitTemperature(FloatAttribute floatAttribute)
		{
			if (this.config != null
				&& this.config.PreferedTemperature == Obbera.Library.Measurement.Unit.GradF)
			{
				floatAttribute.Unit = Obbera.Library.Measurement.Unit.GradF;
				floatAttribute.TrailingText
					= "Enum.Archive.Unit.GradF";
			}
			else
			{
				floatAttribute.TrailingText
					= "Enum.Archive.Unit.GradC";
			}
		}
	}

	/// <summary>
	/// Structure for the 835 simulation device.
	/// </summary>
	[DeviceStructure(DeviceType = "soldalin_Simulation")]
	public sealed class SoldalinSimulationStorageStructure : SoldalinStorageStructure
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SoldalinSimulationStorageStructure"/>
		/// class.
		/// </summary>
		/// <param name="config">Configuration</param>
		public SoldalinSimulationStorageStructure(Config config)
			: base(config)
		{
		}
	}
}
