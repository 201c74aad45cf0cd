using System;
using Obbera.Base;
using Obbera.Base.StructureDescription;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;

namespace Obbera.Modules.Refrigerants
{
    using NodeType = Obbera.Base.StructureDescription.NodeType;

    /// <summary>
    /// The recipient of a stock change, read from the archive node picked for it: the node's Guid
    /// and the address of the node or its nearest ancestor that has one, as the archive layout
    /// describes them.
    /// </summary>
    public static class StockChangeRecipient
    {
        /// <summary>
        /// Street, postcode and city of the nodes the archive layouts give an address: the site
        /// and the customer of the default layout, the site of EasyClimate's.
        /// </summary>
        private static readonly StringAttributeType[][] AddressAttributes =
        {
            new[] { StringAttributeType.MeasureSitesStreet, StringAttributeType.MeasureSitesZIPCode, StringAttributeType.MeasureSitesCity },
            new[] { StringAttributeType.CustomerStreet, StringAttributeType.CustomerZIPCode, StringAttributeType.CustomerCity },
            new[] { StringAttributeType.Street, StringAttributeType.PostalCode, StringAttributeType.Town },
        };

        private static readonly NodeType[] AddressNodeTypes = { NodeType.MeasureSite, NodeType.Customer, NodeType.MeasureSite };

        /// <summary>
        /// Returns the value of the named string attribute, as described for nodeEnum, from
        /// whichever group of node holds it, or "" when none does or the layout describes no such
        /// node type or attribute; the last matching group wins.
        /// </summary>
        private static string GetFrameworkStringParameter(IObberaArchiveTreeDescription description, IArchiveNode node, NodeType nodeEnum, StringAttributeType attributeType)
        {
            string result = "";

            IObberaArchiveNodeDescription contextArchiveNodeDescription;
            IStringParameterDescription addressGroupStreet;
            string target = Converter.TypeToString(attributeType);
            if (!description.ObberaArchiveNodeDescriptions.TryGetValue(nodeEnum, out contextArchiveNodeDescription)
                || !contextArchiveNodeDescription.StringParameters.ObberaFrameworkParameters.TryGetValue(target, out addressGroupStreet))
            {
                return result;
            }

            foreach (IParameterGroup iParameterGroup in node.ParameterGroups)
            {
                if (iParameterGroup.ContainsParameter(addressGroupStreet))
                {
                    result = node.GetParameter(addressGroupStreet).Value;
                }
            }

            return result;
        }

        /// <summary>
        /// Tries every node type in enum order and returns the first non-empty Guid attribute, or
        /// "" when no type yields one.
        /// </summary>
        public static string GetSelectedGuid(IObberaArchiveTreeDescription description, IArchiveNode selectedNode)
        {
            var result = "";
            bool found = false;

            foreach (NodeType nodeType in Enum.GetValues(typeof(NodeType)))
            {
                var guid = GetFrameworkStringParameter(description, selectedNode, nodeType, StringAttributeType.Guid);
                if (guid.Length > 0)
                {
                    result = guid;
                    found = true;
                }
                if (found)
                {
                    break;                       
                }
            }

            return result;
        }

        /// <summary>
        /// Walks from the node up towards the root, excluding the root itself, appending "name;"
        /// and any address parts per level. It stops after the first level that has any address
        /// attribute.
        /// </summary>
        public static string GetRecipient(IObberaArchiveTreeDescription description, IArchiveNode selectedNode)
        {
            var result = "";
            var foundStreet = false;

            // foundStreet is tested before each level, so the level that sets it is still
            // finished, including its city part.
            while (!foundStreet && selectedNode != null && selectedNode.Parent != null)
            {
                result += selectedNode.Name;
                result += ";";

                string zip = string.Empty;
                string town = string.Empty;

                for (int i = 0; i < AddressAttributes.Length; i++)
                {
                    var addressPart = GetFrameworkStringParameter(description, selectedNode, AddressNodeTypes[i], AddressAttributes[i][0]);
                    if (addressPart != null && addressPart.Length > 0)
                    {
                        result += addressPart;
                        result += ",";
                        foundStreet = true;
                    }
                    addressPart = GetFrameworkStringParameter(description, selectedNode, AddressNodeTypes[i], AddressAttributes[i][1]);
                    if (addressPart != null && addressPart.Length > 0)
                    {
                        zip = addressPart;
                        foundStreet = true;
                    }
                    addressPart = GetFrameworkStringParameter(description, selectedNode, AddressNodeTypes[i], AddressAttributes[i][2]);
                    if (addressPart != null && addressPart.Length > 0)
                    {
                        town = addressPart;
                        foundStreet = true;
                    }
                }

                // Moves to the parent before the city is appended; the city still comes from the
                // values gathered on this level.
                selectedNode = selectedNode.Parent;

                var city = Address.CompleteCity(zip, town);

                if (city.Length > 0)
                {
                    result = result + city + ",";
                }
            }

            // Drops the final separator, e.g. "Hall 2;Main St,Town," becomes "Hall 2;Main
            // St,Town".
            return result.Length > 0 ? result.Remove(result.Length - 1) : result;
        }
    }
}
