/*
 * Converts node data between the device-side NodeData form, whose attributes sit in per-type
 * dictionaries keyed by attribute enums, and the archive-side ArchiveNodeData form, whose
 * parameters are grouped as a description dictates. In both directions the description's parameter
 * groups drive the walk, and each parameter name is turned into its attribute enum through
 * Converter, so names must match those enums. CreateArchiveNodeData reads device data into a fresh
 * archive node. WriteNodeDataToDictionary goes the other way and also registers the result in a
 * dictionary keyed by node type.
 */
using System;
using System.Collections.Generic;
using Obbera.Base.StructureDescription;
using Obbera.Framework.Archive.DA;
using Obbera.Framework.Archive.DA.Interfaces;

namespace Obbera.BusinessObjects.Archive
{
    public class NodeDataConverter {
        /// <summary>
        /// Builds the archive node from the device node's name and the given description and marks
        /// it Unchanged, since it mirrors data as read; parameter values are then filled in group
        /// by group.
        /// </summary>
        public static ArchiveNodeData CreateArchiveNodeData(Obbera.Framework.Archive.DA.Interfaces.Description.IArchiveNodeDescriptionData description, NodeData deviceNodeData) {
            var ret = new ArchiveNodeData(deviceNodeData.Name, description);
            ret.Modification = ModificationData.Unchanged;
            
            foreach (Obbera.Framework.Archive.DA.Interfaces.Description.IParameterGroupDescriptionData d in description.ParameterGroups)
            {
                CopyParametersFromNodeDateToArchiveNodeData(ret, d, deviceNodeData);
            }
            return ret;
        }

        /// <summary>
        /// Only parameters the device node actually has are overwritten; a parameter with no
        /// matching attribute keeps whatever value GetParameter returns for it. Each parameter kind
        /// follows the same steps: fetch the archive parameter, map its name to the attribute enum,
        /// copy the value if present.
        /// </summary>
        private static void CopyParametersFromNodeDateToArchiveNodeData(ArchiveNodeData framerworkNode, Obbera.Framework.Archive.DA.Interfaces.Description.IParameterGroupDescriptionData description, NodeData deviceNodeData) {
            IBoolData tb;
            BoolAttributeType bat;
            foreach (var i in description.BoolParameters) {
                tb = framerworkNode.GetParameter(i);
                bat = Converter.StringToBoolAttributeType(i.Name);
                if (deviceNodeData.BoolAttributes.ContainsKey(bat))
                    tb.Value = deviceNodeData.BoolAttributes[bat];
            }

            IDateTimeData dtd;
            DateTimeAttributeType dtat;
            foreach (var i in description.DateTimeParameters) {
                dtd = framerworkNode.GetParameter(i);
                dtat = Converter.StringToDateTimeAttributeType(i.Name);
                if (deviceNodeData.DateTimeAttributes.ContainsKey(dtat))
                    dtd.Value = deviceNodeData.DateTimeAttributes[dtat];
            }

            foreach (var i in description.EnumParameters) {

            }

            IFloatData fd;
            FloatAttributeType fat;
            foreach (var i in description.FloatParameters) {
                fd = framerworkNode.GetParameter(i);
                fat = Converter.StringToFloatAttributeType(i.Name);
                if (deviceNodeData.FloatAttributes.ContainsKey(fat))
                    fd.Value = deviceNodeData.FloatAttributes[fat];
            }
            IIntData itd;
            IntegerAttributeType iat;
            foreach (var i in description.IntParameters) {
                itd = framerworkNode.GetParameter(i);
                iat = Converter.StringToIntegerAttributeType(i.Name);
                if (deviceNodeData.IntegerAttributes.ContainsKey(iat))
                    itd.Value = deviceNodeData.IntegerAttributes[iat];
            }
            ILongData ltd;
            LongAttributeType lat;
            foreach (var i in description.LongParameters) {
                ltd = framerworkNode.GetParameter(i);
                lat = Converter.StringToLongAttributeType(i.Name);
                if (deviceNodeData.LongAttributes.ContainsKey(lat))
                    ltd.Value = deviceNodeData.LongAttributes[lat];
            }

            IStringData std;
            StringAttributeType stat;
            foreach (var i in description.StringParameters) {
                std = framerworkNode.GetParameter(i);
                stat = Converter.StringToStringAttributeType(i.Name);
                if (deviceNodeData.StringAttributes.ContainsKey(stat))
                    std.Value = deviceNodeData.StringAttributes[stat];
                else 
                    if (stat == StringAttributeType.Guid) {
                        // A Guid attribute missing on the device gets a freshly generated value,
                        // so converting the same device node twice yields two different Guid
                        // strings.
                        std.Value = Convert.ToString(Guid.NewGuid());
                    }
            }
        }

        /// <summary>
        /// Each call assigns a new Id, so writing the same archive node twice gives two NodeData
        /// with different ids; returning the node lets the caller read that Id, e.g. to pass it as
        /// parentId when writing a child node.
        /// </summary>
        public static NodeData WriteNodeDataToDictionary(Dictionary<NodeType, NodeData> dictionary, ArchiveNodeData node, Guid parentId) {
            var retNode = new NodeData(node.Description.Name, node.Name);
            retNode.Id = Guid.NewGuid();
            retNode.ParentId = parentId;
            // Unchanged, or any other state, calls none of the three setters and leaves the
            // NodeData state as constructed.
            if (node.Modification == ModificationData.Changed){
                retNode.SetChanged();
            }else if (node.Modification == ModificationData.Deleted){
                retNode.SetDeleted();
            }else if (node.Modification == ModificationData.New){
                retNode.SetNew();
            }
            WriteAttributesToNodeData(retNode, node, node.Description);    
            // Dictionary.Add throws ArgumentException if a node of the same NodeType is already
            // present, so one dictionary holds at most one node per type; attributes are written
            // first, so a throw here leaves retNode filled but unregistered.
            dictionary.Add(Converter.StringToNodeType(node.Description.Name), retNode);
            return retNode;
        }
        /// <summary>
        /// Walks every parameter group of the description and hands the matching group data to the
        /// group overload, so all groups end up in the same flat attribute dictionaries of one
        /// NodeData.
        /// </summary>
        private static void WriteAttributesToNodeData(NodeData locnodeData, ArchiveNodeData nodeData, Obbera.Framework.Archive.DA.Interfaces.Description.IArchiveNodeDescriptionData nodeDescription) {

            foreach (Obbera.Framework.Archive.DA.Interfaces.Description.IParameterGroupDescriptionData pg in nodeDescription.ParameterGroups) {
                WriteAttributesToNodeData(locnodeData, nodeData.GetParameterGroup(pg), pg); 
            }
        }

        /// <summary>
        /// Uses Add, so two parameters whose names map to the same attribute enum, whether in one
        /// group or across groups of the same node, throw ArgumentException.
        /// </summary>
        private static void WriteAttributesToNodeData(NodeData locnodeData, ParameterGroupData groupData, Obbera.Framework.Archive.DA.Interfaces.Description.IParameterGroupDescriptionData groupDescription) {
            foreach (Obbera.Framework.Archive.DA.Interfaces.Description.IBoolParameterDescriptionData pdd in groupDescription.BoolParameters) {
                locnodeData.BoolAttributes.Add(Converter.StringToBoolAttributeType(pdd.Name), groupData.GetParameter(pdd).Value);
            }

            foreach (Obbera.Framework.Archive.DA.Interfaces.Description.IDateTimeParameterDescriptionData pdd in groupDescription.DateTimeParameters) {
                locnodeData.DateTimeAttributes.Add(Converter.StringToDateTimeAttributeType(pdd.Name), groupData.GetParameter(pdd).Value);
            }
            foreach (Obbera.Framework.Archive.DA.Interfaces.Description.IEnumParameterDescriptionData pdd in groupDescription.EnumParameters) {
         
            }

            foreach (Obbera.Framework.Archive.DA.Interfaces.Description.IFloatParameterDescriptionData pdd in groupDescription.FloatParameters) {
                locnodeData.FloatAttributes.Add(Converter.StringToFloatAttributeType(pdd.Name), groupData.GetParameter(pdd).Value);
            }
            foreach (Obbera.Framework.Archive.DA.Interfaces.Description.IIntParameterDescriptionData pdd in groupDescription.IntParameters) {
                locnodeData.IntegerAttributes.Add(Converter.StringToIntegerAttributeType(pdd.Name), groupData.GetParameter(pdd).Value);
            }
            foreach (Obbera.Framework.Archive.DA.Interfaces.Description.ILongParameterDescriptionData pdd in groupDescription.LongParameters) {
                
                      locnodeData.LongAttributes.Add(Converter.StringToLongAttributeType(pdd.Name), groupData.GetParameter(pdd).Value);
            }

            foreach (Obbera.Framework.Archive.DA.Interfaces.Description.IStringParameterDescriptionData pdd in groupDescription.StringParameters) {
                locnodeData.StringAttributes.Add(Converter.StringToStringAttributeType(pdd.Name), groupData.GetParameter(pdd).Value);
            }

        }
    }
}
