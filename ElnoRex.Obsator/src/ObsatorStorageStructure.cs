/*
 * Describes which node types the device-memory tree may hold, how they nest and which attributes
 * each one carries. The constructor builds the whole description once through
 * CreateTreeDescription and stores it in RootDescription. After that, only the public setter can
 * replace it. AutomaticSave always returns true.
 */
using System;
using Obbera.Base.StructureDescription;

namespace ElnoRex.Obsator
{
	[DeviceStructure(DeviceType="Obsator")] 
    public class ObsatorStorageStructure : IStructureDescription
    {
		#region Member

        private StructureRoot _root;
        #endregion

        #region Konstruktoren

        public ObsatorStorageStructure()
        {
			CreateTreeDescription();
        }

        #endregion

        #region Properties

        public StructureRoot RootDescription
        {
            get { return _root; }
            set { _root = value; }
        }
		public bool AutomaticSave
		{
			get { return true; }
		}

		public bool AllowsToCopyProtocolsToDevice
		{
			get { return false; }
		}
        #endregion

        #region Helper


		private void CreateTreeDescription()
		{

            #region Strukturierung
	        // generiert die "unveränderlichen" Elemente im RemoteSystem-Baum

			RootDescription = new StructureRoot(5, NodeType.Root);

            // The nesting built below is Root → Customer → MeasurementPoint → Protocolline through
            // AddAllowedChild. Measurement is added only as an insertable child, of Customer,
            // MeasurementPoint and Protocolline.
            Node measlocationNode = new Node(RootDescription, NodeType.MeasurementPoint);
            Node measurementNode = new Node(RootDescription, NodeType.Measurement);
            Node protocollineNode = new Node(RootDescription, NodeType.Protocolline);
            Node customerNode = new Node(RootDescription, NodeType.Customer);
			Node rootNode = new Node(RootDescription, RootDescription.RootNodeType, false);

            // fügt ins Unterelement das passende Item als Kindknoten hinzu 
            protocollineNode.AddInsertableChild(measurementNode);
            measlocationNode.AddAllowedChild(protocollineNode);
            measlocationNode.AddInsertableChild(measurementNode);
           customerNode.AddAllowedChild(measlocationNode);
            customerNode.AddInsertableChild(measurementNode);
            rootNode.AddAllowedChild(customerNode);

            #endregion

            #region Attribute

            //Customer Nodes
            customerNode.CreateParameterGroupDescription(AttributeGroupType.Customer);
            // Customer attributes pass group 0 directly, while the other node types pass the index
            // returned by their CreateParameterGroupDescription call.
            customerNode.AddStringAttribute(0, 10, StringAttributeType.CustomerNumber, 40, "", false);
            // Every node type gets an EditModel attribute defaulting to "00000", hidden by setting
            // IsVisible false on the returned attribute. Only the customer's variant passes false
            // as the last argument; the others pass true.
            customerNode.AddStringAttribute(0, 100, StringAttributeType.EditModel, 40, "00000", false).IsVisible = false;

            // Measurement Point Nodes
            int paremaN1 = measlocationNode.CreateParameterGroupDescription(AttributeGroupType.MeasurePoint);
            measlocationNode.AddStringAttribute(paremaN1, 10, StringAttributeType.Name, 40, ""); 
            measlocationNode.AddStringAttribute(paremaN1, 100, StringAttributeType.EditModel, 40, "00000", true).IsVisible = false;

            // Protocol Line Nodes
            int paremaN2 = protocollineNode.CreateParameterGroupDescription(AttributeGroupType.Protocol_Line);
            protocollineNode.AddStringAttribute(paremaN2, 10, StringAttributeType.Description, 255, "");
            protocollineNode.AddStringAttribute(paremaN2, 100, StringAttributeType.EditModel, 40, "00000", true).IsVisible = false;
            // Measurement Nodes
            int paremaN3 = measurementNode.CreateParameterGroupDescription(AttributeGroupType.Measurement);
            measurementNode.AddStringAttribute(paremaN3, 10, StringAttributeType.DeviceNode, 40, "");
            // The default start and end time is DateTime.Now taken once, when this structure is
            // built, not when a node is created.
            measurementNode.AddDateTimeAttribute(paremaN3, 30, DateTimeAttributeType.StartTime, DateTime.Now);
            measurementNode.AddDateTimeAttribute(paremaN3, 40, DateTimeAttributeType.EndTime, DateTime.Now);
            measurementNode.AddStringAttribute(paremaN3, 50, StringAttributeType.SingleFilename, 40, "");
            // Shares the second argument 50 with SingleFilename and is given 100 where
            // SingleFilename has 40.
            measurementNode.AddStringAttribute(paremaN3, 50, StringAttributeType.LocalFilenames, 100, "");
            measurementNode.AddStringAttribute(paremaN3, 100, StringAttributeType.EditModel, 40, "00000", true).IsVisible = false;

            #endregion
        }



		#endregion
    }
}
