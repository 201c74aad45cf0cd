/*
 * Describes the archive tree for this device: a root with Customer children, MeasureSite under
 * Customer and Measurement under MeasureSite, plus the attributes each level carries.
 * IxmevikStorage.Load matches node types by name against these descriptions, and its
 * GetMeasuresites and GetMeasurements fill the attributes declared here.
 */
using Obbera.Base.StructureDescription;

namespace ElnoRex.Ixmevik
{
	[DeviceStructureAttribute(DeviceType = "Ixmevik")]
	public class IxmevikStorageStructure : IStructureDescription
	{
		/// <summary>
		/// Built once in the constructor through CreateTreeDescription.
		/// </summary>
		private StructureRoot _root;

		public IxmevikStorageStructure()
		{
			CreateTreeDescription();
		}

		#region IStructureDescription Members
		public StructureRoot RootDescription { get { return _root; } set { _root = value; } }
		#endregion

		private void CreateTreeDescription()
		{
			RootDescription = new StructureRoot(5, NodeType.Measurements);

			Node measurementSite = new Node(RootDescription, NodeType.MeasureSite);
			Node measurement = new Node(RootDescription, NodeType.Measurement);
			Node customer = new Node(RootDescription, NodeType.Customer);
			Node root = new Node(RootDescription, RootDescription.RootNodeType, false);

			// Measurement is registered as an insertable child of a site, while site and customer
			// are added as allowed children.
			measurementSite.AddInsertableChild(measurement);
			customer.AddAllowedChild(measurementSite);
			root.AddAllowedChild(customer);

			#region MS Attribute Groups
			int groupIdMSProperties = measurementSite.CreateParameterGroupDescription(AttributeGroupType.Measurement);
			measurementSite.AddStringAttribute(groupIdMSProperties, 10, StringAttributeType.Refrigerant, 40, "", false);
			measurementSite.AddFloatAttribute(groupIdMSProperties, 15, FloatAttributeType.Altitude, 0.0f, -500.0f, 5000.0f, 0);

			// Hidden attribute with default "00000", kept out of view.
			StringAttribute hiddenGuid = measurementSite.AddStringAttribute(groupIdMSProperties, 100, StringAttributeType.HiddenGuid, 40, "00000", true);
			hiddenGuid.IsVisible = false;

			int groupIdCusAddress = measurementSite.CreateParameterGroupDescription(AttributeGroupType.Address);
			measurementSite.AddStringAttribute(groupIdCusAddress, 20, StringAttributeType.StreetAddress, 40, "", false);
			measurementSite.AddStringAttribute(groupIdCusAddress, 30, StringAttributeType.PostalCode, 40, "", false);
			measurementSite.AddStringAttribute(groupIdCusAddress, 40, StringAttributeType.City, 40, "", false);

			#endregion

			#region Measurement Attribute Groups
			
			int groupIdMeasurements = measurement.CreateParameterGroupDescription(AttributeGroupType.Details);
			StringAttribute instrumentType	= 
				measurement.AddStringAttribute(groupIdMeasurements, 10, StringAttributeType.InstrumentType, 40, "", false);
			DateTimeAttribute startTime		= 
				measurement.AddDateTimeAttribute(groupIdMeasurements, 30, DateTimeAttributeType.MeasurementStart, System.DateTime.Now);
			DateTimeAttribute endTime		= 
				measurement.AddDateTimeAttribute(groupIdMeasurements, 40, DateTimeAttributeType.MeasurementEnd, System.DateTime.Now);
			StringAttribute duration = 
				measurement.AddStringAttribute(groupIdMeasurements, 50, StringAttributeType.MeasurementDuration, 40, "", false);
			StringAttribute refrigerant		= 
				measurement.AddStringAttribute(groupIdMeasurements, 60, StringAttributeType.Refrigerant, 40, "", false);
			FloatAttribute refrigerantAmount =
				measurement.AddFloatAttribute(groupIdMeasurements, 70, FloatAttributeType.RefrigerantAmount, 0, -10000, 10000, 2);
			StringAttribute refrigerantAmountStr =
				measurement.AddStringAttribute(groupIdMeasurements, 60, StringAttributeType.RefrigerantAmountStr, 40, "", false);

			// Hidden path attribute; GetMeasurements fills it with the "|" byte path that
			// CopyNodeToPc reads back to fetch the protocol.
			StringAttribute strAttrPath =
				measurement.AddStringAttribute(groupIdMeasurements, 50, StringAttributeType.MeasurementPath, 100, string.Empty, false);

			hiddenGuid = measurement.AddStringAttribute(groupIdMeasurements, 100, StringAttributeType.HiddenGuid, 40, "00000", true);
			hiddenGuid.IsVisible = false;
			// Every shown measurement detail is read-only.
			refrigerant.IsReadOnly = true;
			refrigerantAmount.IsReadOnly = true;
			// The numeric amount stays hidden; the formatted RefrigerantAmountStr is what is
			// shown.
			refrigerantAmount.IsVisible = false;
			refrigerantAmountStr.IsReadOnly = true;
			strAttrPath.IsVisible = false;
			instrumentType.IsReadOnly = true;
			startTime.IsReadOnly = true;
			endTime.IsReadOnly = true;
			duration.IsReadOnly = true;
			#endregion 
		}

		/// <summary>
		/// Both capability flags are fixed to false.
		/// </summary>
		public bool AllowsToCopyProtocolsToDevice
		{
			get { return false; }
		}

		public bool AutomaticSave
		{
			get { return false; }
		}
	}
}
