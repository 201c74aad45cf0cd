using System.Collections.Generic;
using System.Linq;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.DA;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Base.StructureDescription;
using System.Collections;
using System;

namespace Obbera.BusinessObjects.Archive
{
    /// <summary>
    /// This class contains most of the Obbera special extensions to the Framework
    /// To reduce dependency, this class is like a wrapper to the Framework classes
    /// If something good for the project does not exist in the Framework, please add it here
    /// and not direct into the Framework
    /// </summary>
    public static class ObberaArchiveFrameworkExtensions
    {
        /// <summary>
        /// Returns the found child node description for this parent node description and child node type
        /// </summary>
        /// <param name="treeDescription"></param>
        /// <param name="parentNodeDescription"></param>
        /// <param name="nodeType"></param>
        /// <returns></returns>
        public static IObberaArchiveNodeDescription GetChildDescription(this IObberaArchiveTreeDescription treeDescription,
                                           IObberaArchiveNodeDescription parentNodeDescription, NodeType nodeType)
        {
            IObberaArchiveNodeDescription childNodeDescription = null;

            foreach (IArchiveNodeDescription frameworkNodeDescription in parentNodeDescription.FrameworkNodeDescription.AllowedChildren)
            {
                var obberaDescription = treeDescription.GetDescriptionForFrameworkDescription(frameworkNodeDescription);
                if (obberaDescription.Key == nodeType)
                {
                    childNodeDescription = obberaDescription.Value;
                    break;
                }
            }

            return childNodeDescription;
        }

        /// <summary>
        /// Gets the ObberaArchive node description and its node type for a framework node description
        /// </summary>
        /// <param name="treeDescription"></param>
        /// <param name="frameworkNodeDescription"></param>
        /// <returns></returns>
        public static KeyValuePair<NodeType, IObberaArchiveNodeDescription> GetDescriptionForFrameworkDescription(this IObberaArchiveTreeDescription treeDescription, IArchiveNodeDescription frameworkNodeDescription)
        {
            var kpv = treeDescription.ObberaArchiveNodeDescriptions.FirstOrDefault(kvp => kvp.Value.FrameworkNodeDescription == frameworkNodeDescription);
            
            return kpv;
        }

        public static NodeType GetNodeType(this IObberaArchiveTreeDescription treeDescription, IArchiveNodeData archiveNode)
        {
            NodeType type = NodeType.Unknown;

            foreach (var desc in treeDescription.ObberaArchiveNodeDescriptions)
            {
                if (archiveNode.Description == desc.Value.FrameworkNodeDescription)
                {
                    type = desc.Key;
                }
            }
            return type;
        }

        /// <summary>
        /// Gets the requested string value by type from the frameworkNodeData
        /// </summary>
        /// <param name="frameworkNodeData"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string GetValue(this IObberaArchiveTreeDescription treeDescription, ArchiveNodeData frameworkNodeData, NodeType nodeType, StringAttributeType valueType)
        {
            IStringParameterDescription paramDescription = GetParameterDescriptionFromNodeType(treeDescription, nodeType, valueType);

            if (paramDescription != null)
            {
                if (frameworkNodeData != null)
                {
                    return frameworkNodeData.GetParameter(paramDescription.Data)?.Value;
                }
            }

            return null;
        }
        public static bool? GetValue(this IObberaArchiveTreeDescription treeDescription, ArchiveNodeData frameworkNodeData, NodeType nodeType, BoolAttributeType valueType)
        {
            IBoolParameterDescription paramDescription = GetParameterDescriptionFromNodeType(treeDescription, nodeType, valueType);

            if (paramDescription != null)
            {
                if (frameworkNodeData != null)
                {
                    return frameworkNodeData.GetParameter(paramDescription.Data)?.Value;
                }
            }

            return null;
        }

        public static int? GetValue(this IObberaArchiveTreeDescription treeDescription, ArchiveNodeData frameworkNodeData, NodeType nodeType, IntegerAttributeType valueType)
        {
            IIntParameterDescription paramDescription = GetParameterDescriptionFromNodeType(treeDescription, nodeType, valueType);

            if (paramDescription != null)
            {
                if (frameworkNodeData != null)
                {
                    return frameworkNodeData.GetParameter(paramDescription.Data)?.Value;
                }
            }

            return null;
        }

        public static float? GetValue(this IObberaArchiveTreeDescription treeDescription, ArchiveNodeData frameworkNodeData, NodeType nodeType, FloatAttributeType valueType)
        {
            IFloatParameterDescription paramDescription = GetParameterDescriptionFromNodeType(treeDescription, nodeType, valueType);

            if (paramDescription != null)
            {
                if (frameworkNodeData != null)
                {
                    return frameworkNodeData.GetParameter(paramDescription.Data)?.Value;
                }
            }

            return null;
        }

        public static DateTime? GetValue(this IObberaArchiveTreeDescription treeDescription, ArchiveNodeData frameworkNodeData, NodeType nodeType, DateTimeAttributeType valueType)
        {
            IDateTimeParameterDescription paramDescription = GetParameterDescriptionFromNodeType(treeDescription, nodeType, valueType);

            if (paramDescription != null)
            {
                if (frameworkNodeData != null)
                {
                    return frameworkNodeData.GetParameter(paramDescription.Data)?.Value;
                }
            }

            return null;
        }
        public static long? GetValue(this IObberaArchiveTreeDescription treeDescription, ArchiveNodeData frameworkNodeData, NodeType nodeType, LongAttributeType valueType)
        {
            ILongParameterDescription paramDescription = GetParameterDescriptionFromNodeType(treeDescription, nodeType, valueType);

            if (paramDescription != null)
            {
                if (frameworkNodeData != null)
                {
                    return frameworkNodeData.GetParameter(paramDescription.Data)?.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the string value of a framework node for a specified type
        /// </summary>
        /// <param name="treeDescription"></param>
        /// <param name="frameworkNode"></param>
        /// <param name="nodeType"></param>
        /// <param name="valueType"></param>
        /// <returns></returns>
        public static string GetStringValue(this IObberaArchiveTreeDescription treeDescription, IArchiveNode frameworkNode, NodeType nodeType, StringAttributeType valueType)
        {
            // first we get the right parameter description, we need for filtering the right parameter
            IStringParameterDescription paramDescription = GetParameterDescriptionFromNodeType(treeDescription, nodeType, valueType);

            // only if we found a param description we search for this parameter in the nodes (node data) which has got the same description
            if (paramDescription != null)
            {
                // search for parameter that contains the same parameter description
                // if the parameter is found we get it and return it
                if (frameworkNode.ParameterGroups.Any(pg => pg.ContainsParameter(paramDescription)))
                {
                    return frameworkNode.GetParameter(paramDescription).Value;
                }
            }

            return null;
        }

        public static bool? GetValue(this IObberaArchiveTreeDescription treeDescription, IArchiveNode frameworkNode, NodeType nodeType, BoolAttributeType valueType)
        {
            // first we get the right parameter description, we need for filtering the right parameter
            IBoolParameterDescription paramDescription = GetParameterDescriptionFromNodeType(treeDescription, nodeType, valueType);

            // only if we found a param description we search for this parameter in the nodes (node data) which has got the same description
            if (paramDescription != null)
            {
                // search for parameter that contains the same parameter description
                // if the parameter is found we get it and return it
                if (frameworkNode.ParameterGroups.Any(pg => pg.ContainsParameter(paramDescription)))
                {
                    return frameworkNode.GetParameter(paramDescription).Value;
                }
            }

            return null;
        }

        public static int? GetValue(this IObberaArchiveTreeDescription treeDescription, IArchiveNode frameworkNode, NodeType nodeType, IntegerAttributeType valueType)
        {
            // first we get the right parameter description, we need for filtering the right parameter
            IIntParameterDescription paramDescription = GetParameterDescriptionFromNodeType(treeDescription, nodeType, valueType);

            // only if we found a param description we search for this parameter in the nodes (node data) which has got the same description
            if (paramDescription != null)
            {
                // search for parameter that contains the same parameter description
                // if the parameter is found we get it and return it
                if (frameworkNode.ParameterGroups.Any(pg => pg.ContainsParameter(paramDescription)))
                {
                    return frameworkNode.GetParameter(paramDescription).Value;
                }
            }

            return null;
        }
        
        public static float? GetValue(this IObberaArchiveTreeDescription treeDescription, IArchiveNode frameworkNode, NodeType nodeType, FloatAttributeType valueType)
        {
            // first we get the right parameter description, we need for filtering the right parameter
            IFloatParameterDescription paramDescription = GetParameterDescriptionFromNodeType(treeDescription, nodeType, valueType);

            // only if we found a param description we search for this parameter in the nodes (node data) which has got the same description
            if (paramDescription != null)
            {
                // search for parameter that contains the same parameter description
                // if the parameter is found we get it and return it
                if (frameworkNode.ParameterGroups.Any(pg => pg.ContainsParameter(paramDescription)))
                {
                    return frameworkNode.GetParameter(paramDescription).Value;
                }
            }

            return null;
        }

        public static DateTime? GetValue(this IObberaArchiveTreeDescription treeDescription, IArchiveNode frameworkNode, NodeType nodeType, DateTimeAttributeType valueType)
        {
            // first we get the right parameter description, we need for filtering the right parameter
            IDateTimeParameterDescription paramDescription = GetParameterDescriptionFromNodeType(treeDescription, nodeType, valueType);
            
            // only if we found a param description we search for this parameter in the nodes (node data) which has got the same description
            if (paramDescription != null)
            {
                // search for parameter that contains the same parameter description
                // if the parameter is found we get it and return it
                if (frameworkNode.ParameterGroups.Any(pg => pg.ContainsParameter(paramDescription)))
                {
                    return frameworkNode.GetParameter(paramDescription).Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets file names of the protocol files in the framework (e.g. for printing)
        /// </summary>
        /// <param name="treeDescription"></param>
        /// <param name="frameworkNodes"></param>
        /// <param name="nodeType"></param>
        /// <param name="valueType"></param>
        /// <returns></returns>
        public static string[] GetProtocolFileNamesFromFrameworkNodes(this IObberaArchiveTreeDescription treeDescription, List<IArchiveNode> frameworkNodes, NodeType nodeType, StringAttributeType valueType)
        {
            return GetStringValuesFromFrameworkNodes(treeDescription, frameworkNodes, nodeType, valueType);
        }

        /// <summary>
        /// Gets the string values from a list of framework nodes (e.g. needed for printing with all files ...)
        /// </summary>
        /// <param name="frameworkNodes"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string[] GetStringValuesFromFrameworkNodes(this IObberaArchiveTreeDescription treeDescription, List<IArchiveNode> frameworkNodes, NodeType nodeType, StringAttributeType valueType)
        {
            IStringParameterDescription paramDescription = GetParameterDescriptionFromNodeType(treeDescription, nodeType, valueType);

            if (paramDescription != null)
            {
                if (frameworkNodes.Count > 0)
                {
                    string[] values = new string[frameworkNodes.Count];
                    int i = 0;
                    foreach (IArchiveNode frameworkNode in frameworkNodes)
                    {
                        // check if the pgs contains the specific parameter
                        if (frameworkNode.ParameterGroups.Any(pg => pg.ContainsParameter(paramDescription)))
                        {
                            // if we found it, then store the value
                            values[i++] = frameworkNode.GetParameter(paramDescription).Value;
                        }
                    }
                    return values;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the string value from a framework node data
        /// </summary>
        /// <param name="treeDescription"></param>
        /// <param name="archiveNodeData"></param>
        /// <param name="stringType"></param>
        /// <returns></returns>
        public static string GetStringValue(this IObberaArchiveTreeDescription treeDescription, ArchiveNodeData archiveNodeData, StringAttributeType stringType)
        {
            string value = null;
            // find right obbera archive node description
            foreach (var nodeDesc in treeDescription.ObberaArchiveNodeDescriptions)
            {
                if (nodeDesc.Value.FrameworkNodeDescription.Data == archiveNodeData.Description)
                {
                    // if the node is the right one, get the parameter
                    var paramDescription = GetParamDescriptionFromNodeDescription(nodeDesc.Value, stringType);
                    if (paramDescription != null)
                    {
                        IStringData stringData = archiveNodeData.GetParameter(paramDescription.Data);
                        if (stringData != null)
                        {
                            value = stringData.Value;
                            break; // we found the value, we dont need to search in other descriptions
                        }
                    }
                }
            }

            return value;
        }

        public static string GetStringValue(this IObberaArchiveTreeDescription treeDescription, IArchiveNodeData archiveNodeData, StringAttributeType stringType)
        {
            string value = null;
            // find right obbera archive node description
            foreach (var nodeDesc in treeDescription.ObberaArchiveNodeDescriptions)
            {
                if (nodeDesc.Value.FrameworkNodeDescription.Data == archiveNodeData.Description)
                {
                    // if the node is the right one, get the parameter
                    var paramDescription = GetParamDescriptionFromNodeDescription(nodeDesc.Value, stringType);
                    if (paramDescription != null)
                    {
                        IStringData stringData = null;
                        foreach (IParameterGroupData pgd in archiveNodeData.ParameterGroups)
                        {
                            stringData = pgd.StringParameters.Where(sp => sp.DescriptionId == paramDescription.Id).FirstOrDefault();
                            if (stringData != null)
                                break;
                        }
                            
                        if (stringData != null)
                        {
                            value = stringData.Value;
                            break; // we found the value, we dont need to search in other descriptions
                        }
                    }
                }
            }

            return value;
        }

        public static string[] GetNames(this IObberaArchiveTreeDescription treeDescription, List<IArchiveNode> frameworkNodes)
        {
            if (treeDescription != null)
            {
                if (frameworkNodes.Count > 0)
                {
                    string[] values = new string[frameworkNodes.Count];
                    int i = 0;
                    foreach (IArchiveNode frameworkNode in frameworkNodes)
                    {
                        // if we found it, then store the value
                        values[i++] = frameworkNode.Name;
                    }
                    return values;
                }
            }
            return null;
        }

        /// <summary>
        /// Checks if a list of framework nodes contains at least one node with the specified value and type
        /// </summary>
        /// <param name="treeDescription"></param>
        /// <param name="frameworkNodes"></param>
        /// <param name="nodeType"></param>
        /// <param name="valueType"></param>
        /// <returns></returns>
        public static bool ContainsNodeValue(this IObberaArchiveTreeDescription treeDescription, List<IArchiveNode> frameworkNodes, NodeType nodeType, StringAttributeType valueType)
        {
            IStringParameterDescription paramDescription = GetParameterDescriptionFromNodeType(treeDescription, nodeType, valueType);

            if (paramDescription != null)
            {
                if (frameworkNodes.Count > 0)
                {
                    foreach (IArchiveNode frameworkNode in frameworkNodes)
                    {
                        // check if the pgs contains the specific parameter
                        if (frameworkNode.ParameterGroups.Any(pg => pg.ContainsParameter(paramDescription)))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        #region private Methods for finding the right descriptions

        private static bool IsNodeTypeInTreeDescription(this IObberaArchiveTreeDescription treeDescription, NodeType nodeType)
        {
            if (treeDescription == null)
            {
                return false;
            }

            return treeDescription.ObberaArchiveNodeDescriptions.ContainsKey(nodeType);
        }

        /// <summary>
        /// Gets the right parameter description from a node description by string parameter type
        /// </summary>
        /// <param name="nodeDescription"></param>
        /// <param name="valueType"></param>
        /// <returns></returns>
        private static IStringParameterDescription GetParamDescriptionFromNodeDescription(this IObberaArchiveNodeDescription nodeDescription, StringAttributeType valueType)
        {
            string sType = Converter.TypeToString(valueType);

            if (nodeDescription != null)
            {
                if (sType.Length > 0)
                {
                    if (nodeDescription.StringParameters.ObberaFrameworkParameters.ContainsKey(sType))
                    {
                        return nodeDescription.StringParameters.ObberaFrameworkParameters[sType];
                    }
                }
            }

            return null;
        }

        private static IBoolParameterDescription GetParamDescriptionFromNodeDescription(this IObberaArchiveNodeDescription nodeDescription, BoolAttributeType valueType)
        {
            string type = Converter.TypeToString(valueType);

            if (nodeDescription != null)
            {
                if (type.Length > 0)
                {
                    if (nodeDescription.BoolParameters.ObberaFrameworkParameters.ContainsKey(type))
                    {
                        return nodeDescription.BoolParameters.ObberaFrameworkParameters[type];
                    }
                }
            }

            return null;
        }

        private static IIntParameterDescription GetParamDescriptionFromNodeDescription(this IObberaArchiveNodeDescription nodeDescription, IntegerAttributeType valueType)
        {
            string type = Converter.TypeToString(valueType);

            if (nodeDescription != null)
            {
                if (type.Length > 0)
                {
                    if (nodeDescription.IntegerParameters.ObberaFrameworkParameters.ContainsKey(type))
                    {
                        return nodeDescription.IntegerParameters.ObberaFrameworkParameters[type];
                    }
                }
            }

            return null;
        }

        private static IFloatParameterDescription GetParamDescriptionFromNodeDescription(this IObberaArchiveNodeDescription nodeDescription, FloatAttributeType valueType)
        {
            string type = Converter.TypeToString(valueType);

            if (nodeDescription != null)
            {
                if (type.Length > 0)
                {
                    if (nodeDescription.FloatParameters.ObberaFrameworkParameters.ContainsKey(type))
                    {
                        return nodeDescription.FloatParameters.ObberaFrameworkParameters[type];
                    }
                }
            }

            return null;
        }
        private static ILongParameterDescription GetParamDescriptionFromNodeDescription(this IObberaArchiveNodeDescription nodeDescription, LongAttributeType valueType)
        {
            string type = Converter.TypeToString(valueType);

            if (nodeDescription != null)
            {
                if (type.Length > 0)
                {
                    if (nodeDescription.LongParameters.ObberaFrameworkParameters.ContainsKey(type))
                    {
                        return nodeDescription.LongParameters.ObberaFrameworkParameters[type];
                    }
                }
            }

            return null;
        }

        private static IDateTimeParameterDescription GetParamDescriptionFromNodeDescription(this IObberaArchiveNodeDescription nodeDescription, DateTimeAttributeType valueType)
        {
            string type = Converter.TypeToString(valueType);

            if (nodeDescription != null)
            {
                if (type.Length > 0)
                {
                    if (nodeDescription.DateTimeParameters.ObberaFrameworkParameters.ContainsKey(type))
                    {
                        return nodeDescription.DateTimeParameters.ObberaFrameworkParameters[type];
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the parameter description that is used by a node type and the a string value type
        /// </summary>
        /// <param name="treeDescription"></param>
        /// <param name="nodeType"></param>
        /// <param name="valueType"></param>
        /// <returns></returns>
        private static IStringParameterDescription GetParameterDescriptionFromNodeType(IObberaArchiveTreeDescription treeDescription, NodeType nodeType, StringAttributeType valueType)
        {
            IStringParameterDescription paramDescription = null;

            if (treeDescription.IsNodeTypeInTreeDescription(nodeType))
            {
                IObberaArchiveNodeDescription nodeDescription = treeDescription.ObberaArchiveNodeDescriptions[nodeType];
                paramDescription = nodeDescription.GetParamDescriptionFromNodeDescription(valueType);
            }

            return paramDescription;
        }

        private static IBoolParameterDescription GetParameterDescriptionFromNodeType(IObberaArchiveTreeDescription treeDescription, NodeType nodeType, BoolAttributeType valueType)
        {
            IBoolParameterDescription paramDescription = null;

            if (treeDescription.IsNodeTypeInTreeDescription(nodeType))
            {
                IObberaArchiveNodeDescription nodeDescription = treeDescription.ObberaArchiveNodeDescriptions[nodeType];
                paramDescription = nodeDescription.GetParamDescriptionFromNodeDescription(valueType);
            }

            return paramDescription;
        }

        private static IFloatParameterDescription GetParameterDescriptionFromNodeType(IObberaArchiveTreeDescription treeDescription, NodeType nodeType, FloatAttributeType valueType)
        {
            IFloatParameterDescription paramDescription = null;

            if (treeDescription.IsNodeTypeInTreeDescription(nodeType))
            {
                IObberaArchiveNodeDescription nodeDescription = treeDescription.ObberaArchiveNodeDescriptions[nodeType];
                paramDescription = nodeDescription.GetParamDescriptionFromNodeDescription(valueType);
            }

            return paramDescription;
        }

        private static ILongParameterDescription GetParameterDescriptionFromNodeType(IObberaArchiveTreeDescription treeDescription, NodeType nodeType, LongAttributeType valueType)
        {
            ILongParameterDescription paramDescription = null;

            if (treeDescription.IsNodeTypeInTreeDescription(nodeType))
            {
                IObberaArchiveNodeDescription nodeDescription = treeDescription.ObberaArchiveNodeDescriptions[nodeType];
                paramDescription = nodeDescription.GetParamDescriptionFromNodeDescription(valueType);
            }

            return paramDescription;
        }

        private static IIntParameterDescription GetParameterDescriptionFromNodeType(IObberaArchiveTreeDescription treeDescription, NodeType nodeType, IntegerAttributeType valueType)
        {
            IIntParameterDescription paramDescription = null;

            if (treeDescription.IsNodeTypeInTreeDescription(nodeType))
            {
                IObberaArchiveNodeDescription nodeDescription = treeDescription.ObberaArchiveNodeDescriptions[nodeType];
                paramDescription = nodeDescription.GetParamDescriptionFromNodeDescription(valueType);
            }

            return paramDescription;
        }

        private static IDateTimeParameterDescription GetParameterDescriptionFromNodeType(IObberaArchiveTreeDescription treeDescription, NodeType nodeType, DateTimeAttributeType valueType)
        {
            IDateTimeParameterDescription paramDescription = null;

            if (treeDescription.IsNodeTypeInTreeDescription(nodeType))
            {
                IObberaArchiveNodeDescription nodeDescription = treeDescription.ObberaArchiveNodeDescriptions[nodeType];
                paramDescription = nodeDescription.GetParamDescriptionFromNodeDescription(valueType);
            }

            return paramDescription;
        }
        #endregion

        #region set the data according to the node type

        /// <summary>
        /// Sets a string value to the framework node
        /// </summary>
        /// <param name="treeDescription"></param>
        /// <param name="frameworkNode"></param>
        /// <param name="nodeType"></param>
        /// <param name="valueType"></param>
        /// <param name="newval"></param>
        public static void SetStringValueToNodeType(this IObberaArchiveTreeDescription treeDescription, IArchiveNode frameworkNode, NodeType nodeType, StringAttributeType valueType, string newval)
        {
            string type = Converter.TypeToString(valueType);

            IStringParameter pm = frameworkNode.GetParameter(treeDescription.ObberaArchiveNodeDescriptions[nodeType].StringParameters.ObberaFrameworkParameters[type]);
            pm.Value = newval;
        }
        public static void SetLongValueToNodeType(this IObberaArchiveTreeDescription treeDescription, IArchiveNode frameworkNode, NodeType nodeType, LongAttributeType valueType, long newval)
        {
            string type = Converter.TypeToString(valueType);

            ILongParameter pm = frameworkNode.GetParameter(treeDescription.ObberaArchiveNodeDescriptions[nodeType].LongParameters.ObberaFrameworkParameters[type]);
            pm.Value = newval;
        }
        public static void SetDateTimeValueToNodeType(this IObberaArchiveTreeDescription treeDescription, IArchiveNode frameworkNode, NodeType nodeType, DateTimeAttributeType valueType, DateTime newval)
        {
            string type = Converter.TypeToString(valueType);

            IDateTimeParameter pm = frameworkNode.GetParameter(treeDescription.ObberaArchiveNodeDescriptions[nodeType].DateTimeParameters.ObberaFrameworkParameters[type]);
            pm.Value = newval;
        }

        /// <summary>
        /// Sets a string value to a given framework node according to the string attributes defined in the
        /// archivenodedescription of the node
        /// </summary>
        /// <param name="treeDescription"></param>
        /// <param name="archiveNode"></param>
        /// <param name="attribute"></param>
        /// <param name="newval"></param>
        public static void SetStringValueToNode(this IObberaArchiveTreeDescription treeDescription, IArchiveNode archiveNode, StringAttributeType attribute, string newval)
        {
            foreach (var desc in treeDescription.ObberaArchiveNodeDescriptions)
            {
                if (archiveNode.Description == desc.Value.FrameworkNodeDescription)
                {
                    string s = Converter.TypeToString(attribute);

                    IStringParameter iparameter = archiveNode.GetParameter(desc.Value.StringParameters.ObberaFrameworkParameters[s]);

                    iparameter.Value = newval;
                }
            }
        }


        /// <summary>
        /// Sets a string value according to its type to an archivenodedata object by finding in the treedescription
        /// the right node parameter description
        /// NOTE: in the xml file the strings can only be found by their hashcode -> so we need to find the right node description by looking at 
        /// the descriptions which are loaded in the treedescription, find the right description and then look again at the node data
        /// !!!WORKAROUND SOLUTION!!!
        /// </summary>
        /// <param name="treeDescription"></param>
        /// <param name="archiveNodeData"></param>
        /// <param name="type"></param>
        /// <param name="newval"></param>
        public static void SetStringValueToNodeData(this IObberaArchiveTreeDescription treeDescription, ArchiveNodeData archiveNodeData, StringAttributeType type, string newval)
        {
            // find right obbera archive node description
            foreach (var nodeDesc in treeDescription.ObberaArchiveNodeDescriptions)
            {
                if (archiveNodeData.Description == nodeDesc.Value.FrameworkNodeDescription.Data)
                {
                    // if the node is the right one, get the parameter
                    var paramDescription = GetParamDescriptionFromNodeDescription(nodeDesc.Value, type);
                    if (paramDescription != null)
                    {
                        IStringData stringData = archiveNodeData.GetParameter(paramDescription.Data);
                        if (stringData != null)
                        {
                            stringData.Value = newval;
                        }
                    }
                }
            }
        }

        public static IStringData GetParameter(IObberaArchiveNodeDescription nodeDescription, ArchiveNodeData archiveNodeData, string stringType)
        {
            StringAttributeType at = Converter.StringToStringAttributeType(stringType);
            IStringParameterDescription paramDescription = GetParamDescriptionFromNodeDescription(nodeDescription, at);

            if (paramDescription == null)
            {
                return null;
            }
            return archiveNodeData.GetParameter(paramDescription.Data);
        }

        public static void SetDateTimeValueToNodeData(this IObberaArchiveTreeDescription treeDescription, ArchiveNodeData archiveNodeData, DateTimeAttributeType type, DateTime newval)
        {
            foreach (var nodeDesc in treeDescription.ObberaArchiveNodeDescriptions)
            {
                if (archiveNodeData.Description == nodeDesc.Value.FrameworkNodeDescription.Data)
                {
                    var paramDescription = GetParamDescriptionFromNodeDescription(nodeDesc.Value, type);
                    if (paramDescription != null)
                    {
                        IDateTimeData dateTimeData = archiveNodeData.GetParameter(paramDescription.Data);
                        if (dateTimeData != null)
                        {
                            dateTimeData.Value = newval;
                        }
                    }
                }
            }
        }
        public static void SetFloatValueToNodeData(this IObberaArchiveTreeDescription treeDescription, ArchiveNodeData archiveNodeData, FloatAttributeType type, float newval)
        {
            foreach (var nodeDesc in treeDescription.ObberaArchiveNodeDescriptions)
            {
                if (archiveNodeData.Description == nodeDesc.Value.FrameworkNodeDescription.Data)
                {
                    var paramDescription = GetParamDescriptionFromNodeDescription(nodeDesc.Value, type);
                    if (paramDescription != null)
                    {
                        IFloatData floatData = archiveNodeData.GetParameter(paramDescription.Data);
                        if (floatData != null)
                        {
                            floatData.Value = newval;
                        }
                    }
                }
            }
        }

        public static void SetBoolValueToNodeData(this IObberaArchiveTreeDescription treeDescription, ArchiveNodeData archiveNodeData, BoolAttributeType type, byte newval)
        {
            foreach (var nodeDesc in treeDescription.ObberaArchiveNodeDescriptions)
            {
                if (archiveNodeData.Description == nodeDesc.Value.FrameworkNodeDescription.Data)
                {
                    var paramDescription = GetParamDescriptionFromNodeDescription(nodeDesc.Value, type);
                    if (paramDescription != null)
                    {
                        IBoolData boolData = archiveNodeData.GetParameter(paramDescription.Data);
                        if (boolData != null)
                        {
                            boolData.Value = newval != 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets uint value -> but to a int parameter!!
        /// The value is not set if the newval is >= Int32.MaxValue
        /// </summary>
        /// <param name="treeDescription"></param>
        /// <param name="archiveNodeData"></param>
        /// <param name="type"></param>
        /// <param name="newval"></param>
        public static void SetIntegerValueToNodeData(this IObberaArchiveTreeDescription treeDescription, ArchiveNodeData archiveNodeData, IntegerAttributeType type, uint newval)
        {
            foreach (var nodeDesc in treeDescription.ObberaArchiveNodeDescriptions)
            {
                if (archiveNodeData.Description == nodeDesc.Value.FrameworkNodeDescription.Data)
                {
                    var paramDescription = GetParamDescriptionFromNodeDescription(nodeDesc.Value, type);
                    if (paramDescription != null)
                    {
                        IIntData intData = archiveNodeData.GetParameter(paramDescription.Data);
                        if (intData != null)
                        {
                            if (newval < Int32.MaxValue)
                            {
                                intData.Value = Convert.ToInt32(newval);
                            }
                        }
                    }
                }
            }
        }

        public static void SetIntegerValueToNodeData(this IObberaArchiveTreeDescription treeDescription, ArchiveNodeData archiveNodeData, IntegerAttributeType type, ushort newval, bool checkRange = false)
        {
            foreach (var nodeDesc in treeDescription.ObberaArchiveNodeDescriptions)
            {
                if (archiveNodeData.Description == nodeDesc.Value.FrameworkNodeDescription.Data)
                {
                    var paramDescription = GetParamDescriptionFromNodeDescription(nodeDesc.Value, type);
                    if (paramDescription != null)
                    {
                        IIntData intData = archiveNodeData.GetParameter(paramDescription.Data);
                        if (intData != null)
                        {
                            if (newval < Int16.MaxValue)
                            {
                                if (!checkRange || (newval >= paramDescription.Min && newval <= paramDescription.Max))
                                {
                                    intData.Value = Convert.ToInt16(newval);
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns all the parameterdescriptions that belongs to the given ObberaArchiveNodeDescription
        /// </summary>
        /// <param name="nodeDescription"></param>
        /// <returns></returns>
        public static IEnumerable<IParameterDescription> GetAllParameterDescriptions(this IObberaArchiveNodeDescription nodeDescription)
        {
            List<IParameterDescription> allParameterDescriptions = new List<IParameterDescription>();

            allParameterDescriptions.AddRange(nodeDescription.DateTimeParameters.ObberaFrameworkParameters.Values);
            allParameterDescriptions.AddRange(nodeDescription.BoolParameters.ObberaFrameworkParameters.Values);
            allParameterDescriptions.AddRange(nodeDescription.StringParameters.ObberaFrameworkParameters.Values);
            allParameterDescriptions.AddRange(nodeDescription.FloatParameters.ObberaFrameworkParameters.Values);
            allParameterDescriptions.AddRange(nodeDescription.LongParameters.ObberaFrameworkParameters.Values);
            allParameterDescriptions.AddRange(nodeDescription.IntegerParameters.ObberaFrameworkParameters.Values);

            return allParameterDescriptions;
        }

        public static void SetLongValueToNodeData(this IObberaArchiveTreeDescription treeDescription, ArchiveNodeData archiveNodeData, LongAttributeType type, long newval, bool checkRange = false)
        {
            foreach (var nodeDesc in treeDescription.ObberaArchiveNodeDescriptions)
            {
                if (archiveNodeData.Description == nodeDesc.Value.FrameworkNodeDescription.Data)
                {
                    var paramDescription = GetParamDescriptionFromNodeDescription(nodeDesc.Value, type);
                    if (paramDescription != null)
                    {
                        ILongData longData = archiveNodeData.GetParameter(paramDescription.Data);
                        if (longData != null)
                        {
                            if (!checkRange || (newval >= paramDescription.Min && newval <= paramDescription.Max))
                            {
                                longData.Value = newval;
                            }
                        }
                    }
                }
            }
        }
    }
}
