using System;
using Obbera.Base.StructureDescription;

namespace ElnoRex.Alneza
{
    /// <summary>
    /// Registers this description for the device type "Alneza"; the string has to match the type
    /// name the archive looks up, or the tree is never used.
    /// </summary>
    [DeviceStructure(DeviceType = "Alneza")]
    public class AlnezaStorageStructure : IStructureDescription
    {
        const int NodeMaxLength = 20;
        private StructureRoot _root;

        public AlnezaStorageStructure()
        {
            this.CreateTreeDescription();
        }

        public StructureRoot RootDescription
        {
            get { return this._root; }
            set { this._root = value; }
        }
   
        public bool AllowsToCopyProtocolsToDevice
        {
            get
            {
                return false;
            }

           
        }

        public bool AutomaticSave
        {
            get { return false; }
        }

        #region Private methods

        /// <summary>
        /// Builds a fixed hierarchy: root array, then block, program, phase and setpoint, with a
        /// device object insertable under each level. Nodes are created before the loop below so
        /// that every one of them receives the same edit restrictions.
        /// </summary>
        private void CreateTreeDescription()
      {
         // The root takes 7 and an array node type; the waszones node below reuses RootNodeType,
         // so changing it here changes that node too.
         this.RootDescription = new StructureRoot(
             7,
             NodeType.Array);

         Node device = new Node(
             this.RootDescription,
             NodeType.SingleObject);
         device.IsRenameAllowed = false;

         Node setpoint = new Node(
             this.RootDescription,
             NodeType.ArrayElement);

         Node phase = new Node(
             this.RootDescription,
             NodeType.SubElement);

         Node program = new Node(
             this.RootDescription,
             NodeType.Group);

         Node block = new Node(
             this.RootDescription,
             NodeType.SubArray);

         // Unlike the other nodes this one is built with the root's node type and a third argument
         // of false, and it is the only parent allowed to hold blocks.
         Node waszones = new Node(
            this.RootDescription,
            this.RootDescription.RootNodeType,
            false);

         // All named levels share the 20 character limit from NodeMaxLength; the device node keeps
         // whatever default the Node class gives it.
         setpoint.MaxLength = NodeMaxLength;
         phase.MaxLength = NodeMaxLength;
         program.MaxLength = NodeMaxLength;
         block.MaxLength = NodeMaxLength;
         waszones.MaxLength = NodeMaxLength;

         waszones.IsRenameAllowed = false;

         // Runs after all six nodes exist, because Nodes only lists what has been created so far;
         // a node added after this loop would still allow cut, copy, paste and single removal.
         foreach (var node in this.RootDescription.Nodes)
         {
            node.IsCutAllowed = false;
            node.IsCopyAllowed = false;
            node.IsPasteAllowed = false;
            node.IsSingleNodeRemoveAllowed = false;
         }

         // Insertable children differ from allowed children: a device can be placed under any
         // level but is not part of the block/program/phase/setpoint chain.
         setpoint.AddInsertableChild(device);
         phase.AddInsertableChild(device);
         program.AddInsertableChild(device);
         block.AddInsertableChild(device);

         // Nesting goes waszones > block > program > phase > setpoint; reordering these calls does
         // not matter, but changing a target changes which drops the tree accepts.
         phase.AddAllowedChild(setpoint);
         program.AddAllowedChild(phase);
         block.AddAllowedChild(program);
         waszones.AddAllowedChild(block);

         // Each level gets its own attribute group type, and the attributes added later must use
         // the group that belongs to their own node.
         var blockParamGroup = block.CreateParameterGroupDescription(AttributeGroupType.Common);
         var programParamGroup = program.CreateParameterGroupDescription(AttributeGroupType.PyroGrafDocDevProc);
         var phaseParamGroup = phase.CreateParameterGroupDescription(AttributeGroupType.PyroGrafDocDevPhase);
         var setpointParamGroup = setpoint.CreateParameterGroupDescription(AttributeGroupType.PyroGrafDocDevSetPoint);
         var deviceParamGroup = device.CreateParameterGroupDescription(AttributeGroupType.PyroGrafDoc);
           
         // Rows are spaced by 10 (10 to 100) so the device attributes are shown in this order; row
         // 99 for the hidden id falls between model temperature and version.
         var name = device.AddStringAttribute(
           deviceParamGroup, // Group
           10, // Row
           StringAttributeType.Name, // Type
           40, // Max display length
            string.Empty,
            false);


         var description = device.AddStringAttribute(
           deviceParamGroup, // Group
           20, // Row
           StringAttributeType.Description, // Type
           40, // Max display length
            // Optionally, one can give a default value that will be inserted if no other value is given
            // (e.g. if a structure element is simply dragged and dropped and not copied its paramters are not available)
            string.Empty,
            false);

         var created = device.AddDateTimeAttribute(
           deviceParamGroup, // Group
           30, // Row
           DateTimeAttributeType.Created, // Type
           DateTime.Now); // Default value


         var changed = device.AddDateTimeAttribute(
            deviceParamGroup, // Group
            40, // Row
            DateTimeAttributeType.Changed, // Type
            DateTime.Now); // Default value

         //auto name
         var autonumberingObject = device.AddStringAttribute(
            deviceParamGroup, // Group
            50, // Row
            StringAttributeType.DefaultObjectName, // Type
            40, // Max display length
            string.Empty,
           false);

         var id = device.AddStringAttribute(
           deviceParamGroup, // Group
           60, // Row
           StringAttributeType.GeneratedId, // Type
           40, // Max display length
            // Optionally, one can give a default value that will be inserted if no other value is given
            // (e.g. if a structure element is simply dragged and dropped and not copied its paramters are not available)
            string.Empty,
            false);

         var serial = device.AddStringAttribute(
           deviceParamGroup, // Group
           70, // Row
           StringAttributeType.TypeName, // Type
           40, // Max display length
            // Optionally, one can give a default value that will be inserted if no other value is given
            // (e.g. if a structure element is simply dragged and dropped and not copied its paramters are not available)
            string.Empty,
            false);

         var model = device.AddStringAttribute(
           deviceParamGroup, // Group
           80, // Row
           StringAttributeType.DefaultDefName, // Type
           40, // Max display length
            // Optionally, one can give a default value that will be inserted if no other value is given
            // (e.g. if a structure element is simply dragged and dropped and not copied its paramters are not available)
            string.Empty,
            false);

         // Defaults to 0 within -10000 to 10000 with 2 decimals; it is hidden and read-only
         // further down.
         var temp = device.AddFloatAttribute(
           deviceParamGroup, // Group
           90, // Row
           FloatAttributeType.DefaultTemp, // Type
           0, // Default value
           -10000, // Minimum
           10000, // Maximum
           2 // Decimal digits
            ); 

         var version = device.AddStringAttribute(
           deviceParamGroup, // Group
           100, // Row
           StringAttributeType.CreatorSoftwareVersion, // Type
           40, // Max display length
            // Optionally, one can give a default value that will be inserted if no other value is given
            // (e.g. if a structure element is simply dragged and dropped and not copied its paramters are not available)
            string.Empty,
            false);
         // Every device attribute is made read-only, so the archive shows device data only as it
         // was stored.
         model.IsReadOnly = true;
         description.IsReadOnly = true;
         autonumberingObject.IsReadOnly = true;
         id.IsReadOnly = true;
         temp.IsReadOnly = true;
         temp.IsVisible = false;
         version.IsReadOnly = true;
         name.IsReadOnly = true; 
         created.IsReadOnly = true;
         changed.IsReadOnly = true;
         serial.IsReadOnly = true;

         // Each level carries a hidden, read-only CreatorDevID with room for 100 characters; the
         // rows 95 to 99 keep these ids apart from each other and after the visible attributes.
         var setpointId = setpoint.AddStringAttribute(
            setpointParamGroup, // Group
            97, // Row
            StringAttributeType.CreatorDevID, // Type
            100, // Max display length
            // Optionally, one can give a default value that will be inserted if no other value is given
            // (e.g. if a structure element is simply dragged and dropped and not copied its paramters are not available)
            string.Empty,
            false);
         setpointId.IsVisible = false;
         setpointId.IsReadOnly = true;

         var phaseId = phase.AddStringAttribute(
            phaseParamGroup, // Group
            98, // Row
            StringAttributeType.CreatorDevID, // Type
            100, // Max display length
            // Optionally, one can give a default value that will be inserted if no other value is given
            // (e.g. if a structure element is simply dragged and dropped and not copied its paramters are not available)
            string.Empty,
            false);
         phaseId.IsVisible = false;
         phaseId.IsReadOnly = true;

         var programId = program.AddStringAttribute(
           programParamGroup, // Group
           96, // Row
           StringAttributeType.CreatorDevID, // Type
           100, // Max display length
            // Optionally, one can give a default value that will be inserted if no other value is given
            // (e.g. if a structure element is simply dragged and dropped and not copied its paramters are not available)
            string.Empty,
            false);
         programId.IsVisible = false;
         programId.IsReadOnly = true;

         var blockId = block.AddStringAttribute(
            blockParamGroup, // Group
            95, // Row
            StringAttributeType.CreatorDevID, // Type
            100, // Max display length
            // Optionally, one can give a default value that will be inserted if no other value is given
            // (e.g. if a structure element is simply dragged and dropped and not copied its paramters are not available)
            string.Empty,
            false);
         blockId.IsVisible = false;
         blockId.IsReadOnly = true;

         var deviceID = device.AddStringAttribute(
            deviceParamGroup, // Group
            99, // Row
            StringAttributeType.CreatorDevID, // Type
            100, // Max display length
            // Optionally, one can give a default value that will be inserted if no other value is given
            // (e.g. if a structure element is simply dragged and dropped and not copied its paramters are not available)
            string.Empty,
            false);
        deviceID.IsVisible = false;
        deviceID.IsReadOnly = true;
      }

      #endregion
   }
}
