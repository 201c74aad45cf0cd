/*
 * Checks, before a new refrigerant is stored, whether the nearest node carrying a refrigerant
 * parameter holds a different value, and if so asks the user with a Yes/No box. IsSameRefrigerant
 * drives the flow: it skips exempt names and calls GetNextRefrigerant. That method walks up the
 * parents using the descriptions collected by GetRefrigerantNodeDescriptionsList. On Yes the new
 * value is written to the node where the old one was found. The resource manager and explorer
 * passed to the constructor supply the dialog text and all description lookups.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using Common.Logging;
using Obbera.Base;
using Obbera.Base.StructureDescription;
using Obbera.BusinessObjects.Archive;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Modules.Interfaces;
using WPFMessageBox = Obbera.Modules.WPFMessageBox;
using WPFMessageBoxButtons = Obbera.Modules.WPFMessageBoxButtons;
using WPFMessageBoxImage = Obbera.Modules.WPFMessageBoxImage;
using WPFMessageBoxResult = Obbera.Modules.WPFMessageBoxResult;

namespace Obbera.Modules
{
    public class EasyKoolImportCheck
    {
        private ResourceManager _rm;
         private IArchiveExplorer _explorer;
        private ILog _log;

        public EasyKoolImportCheck(ResourceManager rm, IArchiveExplorer explorer)
         {
             _rm = rm;
             _explorer = explorer;
            _log = LogManager.GetCurrentClassLogger();
         }

        /// <summary>
        /// Looks up the description for attributeType on the description of nodeEnum and returns
        /// that parameter's value on node. It returns null when none of node's parameter groups
        /// contains it.
        /// </summary>
        private string GetFrameworkStringParameter(IArchiveNode node, NodeType  nodeEnum, StringAttributeType attributeType)
        {
            string refrigerant = null;
            IObberaArchiveNodeDescription nodeDescription = _explorer.PcExplorer.ExplorerDescription.ObberaArchiveNodeDescriptions[nodeEnum];
            string refrigerantName = Converter.TypeToString(attributeType);
            IStringParameterDescription refrigerantDescription = nodeDescription.StringParameters.ObberaFrameworkParameters[refrigerantName];
            foreach (IParameterGroup paramGroup in node.ParameterGroups)
            {
                if (paramGroup.ContainsParameter(refrigerantDescription))
                {
                    refrigerant = node.GetParameter(refrigerantDescription).Value;
                }
            }

            return refrigerant;
        }

        /// <summary>
        /// Collects, in NodeType enum order, the string parameter description named strType from
        /// every node type the explorer describes. Node types without a description or without that
        /// parameter are skipped, so the list can be empty.
        /// </summary>
        public static List<IStringParameterDescription> GetRefrigerantNodeDescriptionsList(string strType, IExplorer currentExplorer)
        {
            var result = new List<IStringParameterDescription>();

            foreach (NodeType currentEnum in Enum.GetValues(typeof(NodeType)))
            {
                var param = GetOneParamDescription(strType, currentExplorer, currentEnum);
                if (param != null)
                {
                    result.Add(param);
                }
            }

            return result;
        }

        private static IStringParameterDescription GetOneParamDescription(string strType, IExplorer currentExplorer, NodeType nodeType)
        {
            IStringParameterDescription result = null;

            // Both lookups are guarded with ContainsKey, and a stored null description is checked
            // too, so a missing node type or parameter yields null.
            if (currentExplorer.ExplorerDescription.ObberaArchiveNodeDescriptions.ContainsKey(nodeType))
            {
                var nodeDescription = currentExplorer.ExplorerDescription.ObberaArchiveNodeDescriptions[nodeType];
                if (nodeDescription != null &&
                    nodeDescription.StringParameters.ObberaFrameworkParameters.ContainsKey(strType))
                {
                    result = nodeDescription.StringParameters.ObberaFrameworkParameters[strType];
                }
            }

            return result;
        }
        /// <summary>
        /// Starts at selectedNode and moves to its parent until a node carries one of the
        /// refrigerant parameters. The loop stops at a node without a parent, and that node is
        /// never checked itself. Through ref, selectedNode ends on the node where the parameter was
        /// found. If none was found, it ends on that parentless node and the result is null.
        /// </summary>
        private IStringParameter GetNextRefrigerant(ref IArchiveNode selectedNode)
        {
            IStringParameter result = null;
            var strType = Converter.TypeToString(StringAttributeType.Refrigerant);
            var refrigerantDescriptions  = GetRefrigerantNodeDescriptionsList(strType, _explorer.PcExplorer);
            
            bool refrigerantFound = false;
            while (!refrigerantFound && selectedNode != null && selectedNode.Parent != null)
            {
                foreach (var currentRefrigerantDescription in refrigerantDescriptions)
                {
                    if (selectedNode.ContainsParameter(currentRefrigerantDescription))
                    {
                        var curParam = selectedNode.GetParameter(currentRefrigerantDescription);
                        result = curParam;
                        refrigerantFound = true;
                        break;
                    }
                }
                if (!refrigerantFound)
                {
                    selectedNode = selectedNode.Parent;
                }
            }
            return result;
        }

       
        WPFMessageBoxResult ShowRefrigerantMessage()
        {
            string title = Localize.GetText(_rm, "Archive.SameRefrigerant.Question");
            string message = Localize.GetText(_rm, "Archive.SameRefrigerant.Question");

            return WPFMessageBox.Show(message, title, WPFMessageBoxButtons.YesNo, WPFMessageBoxImage.Information);
        }

        /// <summary>
        /// Returns false only when a different refrigerant is found above and the user answers No.
        /// Exempt names, no refrigerant found, equal values and a Yes all give true. Example: the
        /// nearest site holds "X", newRefrigerant is "Y", so the dialog shows, and Yes writes "Y"
        /// to that site.
        /// </summary>
        public bool IsSameRefrigerant(IArchiveNode node, string newRefrigerant)
        {
            bool result = true;

            // Exemption ignores case through ToUpperInvariant, so "co2" also returns true before
            // any lookup. A null value becomes empty and falls through.
            switch ((newRefrigerant ?? string.Empty).ToUpperInvariant())
            {
                case "H2O":
                case "CO2":
                case "R717":
                case "R718":
                case "R744":
                    return true; //diese Archivstrukturen sind ausgenommen
            }


            IStringParameter param = GetNextRefrigerant(ref node);

            // The value comparison is ordinal and case-sensitive, so "x1" against "X1" counts as
            // different and shows the dialog.
            if (node != null && param != null && newRefrigerant != null && param.Value != newRefrigerant)
            {
                //Problem
                if (ShowRefrigerantMessage() == WPFMessageBoxResult.Yes)//user will trotzdem setzen
                {
                    _log.Info((m)=>m("Measure Site '" + node.Name + "' Refrigerant from '" + param.Value + "' to '" + newRefrigerant + "'"));
                    // node is now the node returned through ref, so the new value is written
                    // there, not on the node the caller passed in.
                    _explorer.PcExplorer.ExplorerDescription.SetStringValueToNode(node, StringAttributeType.Refrigerant, newRefrigerant);
                }
                else
                {
                    result = false;
                }
            }
            return result;
        }
    }
}
