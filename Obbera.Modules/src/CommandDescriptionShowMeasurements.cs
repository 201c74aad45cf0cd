/*
 * Decides when the measurement viewer may be opened for the nodes marked in a PC explorer tree,
 * and opens it. CanExecute first rejects any selection that holds a node whose description is not
 * a measurement. It then handles two cases: selections that include a container node
 * (Measurements, StandardMeasurementSeries or MeasurementFolder types), and a lone node of one of
 * eight measurement types. Execute passes the marked nodes, the program type and a Config to the
 * navigation service while a wait cursor is shown. The Config is built once from the database in
 * the constructor and shared by every Execute call.
 */
using System.Windows.Input;
using Obbera.BusinessObjects.Archive;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Base;
using Obbera.Base.StructureDescription;
using Obbera.DataAccess.Interfaces;
using Obbera.DB;
using Obbera.Modules.Interfaces;
using NodeType = Obbera.Base.StructureDescription.NodeType;



namespace Obbera.Modules
{
    /// <summary>
    /// Describes the command for showing measurements in the pcModul.
    /// </summary>
    public class CommandDescriptionShowMeasurements : ICustomTreeCommandDescription
    {
        #region private attributes

        readonly PcExplorer _pcExlorer;
        readonly ProgramType _programType;        
        Config _config;
        #endregion
        #region constructor
        public CommandDescriptionShowMeasurements(PcExplorer explorer, IDatabase database, ProgramType programType)
        {            
            _pcExlorer = explorer;
            _programType = programType;
            _config = new Config(database);
        }
        #endregion

        #region ICustomTreeCommandDescription members       
        public bool CanExecute(IArchiveTree tree)
        {                       
            bool allowExecute = false;
            // One non-measurement node among the marked ones disables the command before any node
            // type is examined.
            if (tree.MarkedNodes.Exists(node => !node.Description.IsMeasurement))
            {
                return false; 
            }

            // Container case: at least one of the marked nodes has a container type.
            if (TreeContainsMeasurementNodes(tree))
            {
                // With more than one marked node, containers may only be combined with other
                // containers. If any of the eight measurement types below also appears, the
                // command stays disabled. Example: a MeasurementFolder plus a StandardMeasurement
                // gives a count of 2 and a match on StandardMeasurement, so the result is false.
                // Two folders match none of the eight types and give true.
                if (tree.MarkedNodes.Count > 1)
                {                    
                    if (!(ObberaArchiveFrameworkExtensions.ContainsNodeValue(_pcExlorer.ExplorerDescription, tree.MarkedNodes, NodeType.MeasurementView, StringAttributeType.Name) ||
                        ObberaArchiveFrameworkExtensions.ContainsNodeValue(_pcExlorer.ExplorerDescription, tree.MarkedNodes, NodeType.MeasurementResult, StringAttributeType.Name) ||
                        ObberaArchiveFrameworkExtensions.ContainsNodeValue(_pcExlorer.ExplorerDescription, tree.MarkedNodes, NodeType.SingleChannelMeasurement, StringAttributeType.Name) ||
                        ObberaArchiveFrameworkExtensions.ContainsNodeValue(_pcExlorer.ExplorerDescription, tree.MarkedNodes, NodeType.MultiChannelMeasurement, StringAttributeType.Name) ||
                        ObberaArchiveFrameworkExtensions.ContainsNodeValue(_pcExlorer.ExplorerDescription, tree.MarkedNodes, NodeType.SingleChannelMeasurementSeries, StringAttributeType.Name) ||
                        ObberaArchiveFrameworkExtensions.ContainsNodeValue(_pcExlorer.ExplorerDescription, tree.MarkedNodes, NodeType.MultiChannelMeasurementSeries, StringAttributeType.Name) ||
                        ObberaArchiveFrameworkExtensions.ContainsNodeValue(_pcExlorer.ExplorerDescription, tree.MarkedNodes, NodeType.MeasurementSeries, StringAttributeType.Name) ||
                        ObberaArchiveFrameworkExtensions.ContainsNodeValue(_pcExlorer.ExplorerDescription, tree.MarkedNodes, NodeType.StandardMeasurement, StringAttributeType.Name)))
                    {
                        allowExecute = true;
                    }
                }
                else
                {
                    // A count of one or less takes this branch, so a lone container can always be
                    // shown.
                    allowExecute = true;
                }
            }
            else if (ObberaArchiveFrameworkExtensions.ContainsNodeValue(_pcExlorer.ExplorerDescription, tree.MarkedNodes, NodeType.MeasurementResult, StringAttributeType.Name) && tree.MarkedNodes.Count == 1)
            {
                allowExecute = true;
            }
            else if (ObberaArchiveFrameworkExtensions.ContainsNodeValue(_pcExlorer.ExplorerDescription, tree.MarkedNodes, NodeType.MeasurementView, StringAttributeType.Name) && tree.MarkedNodes.Count == 1)
            {
                allowExecute = true;
            }
            else if (ObberaArchiveFrameworkExtensions.ContainsNodeValue(_pcExlorer.ExplorerDescription, tree.MarkedNodes, NodeType.SingleChannelMeasurement, StringAttributeType.Name) && tree.MarkedNodes.Count == 1)
            {
                allowExecute = true;
            }
            else if (ObberaArchiveFrameworkExtensions.ContainsNodeValue(_pcExlorer.ExplorerDescription, tree.MarkedNodes, NodeType.StandardMeasurement, StringAttributeType.Name) && tree.MarkedNodes.Count == 1)
            {
                allowExecute = true;
            }
            else if (ObberaArchiveFrameworkExtensions.ContainsNodeValue(_pcExlorer.ExplorerDescription, tree.MarkedNodes, NodeType.MultiChannelMeasurement, StringAttributeType.Name) && tree.MarkedNodes.Count == 1)
            {
                allowExecute = true;
            }
            else if (ObberaArchiveFrameworkExtensions.ContainsNodeValue(_pcExlorer.ExplorerDescription, tree.MarkedNodes, NodeType.SingleChannelMeasurementSeries, StringAttributeType.Name) && tree.MarkedNodes.Count == 1)
            {
                allowExecute = true;
            }
            else if (ObberaArchiveFrameworkExtensions.ContainsNodeValue(_pcExlorer.ExplorerDescription, tree.MarkedNodes, NodeType.MultiChannelMeasurementSeries, StringAttributeType.Name) && tree.MarkedNodes.Count == 1)
            {
                allowExecute = true;
            }
            else if (ObberaArchiveFrameworkExtensions.ContainsNodeValue(_pcExlorer.ExplorerDescription, tree.MarkedNodes, NodeType.MeasurementSeries, StringAttributeType.Name) && tree.MarkedNodes.Count == 1)
            {
                allowExecute = true;
            }
            // Stays false when no branch matched, for example for a single marked measurement node
            // whose type is none of the listed ones.
            return allowExecute;
        }
     
        /// <summary>
        /// Reports whether the marked nodes include a container-type node, matched through the Name
        /// string attribute against the PC explorer's description.
        /// </summary>
        private bool TreeContainsMeasurementNodes(IArchiveTree tree)
        {
            return ObberaArchiveFrameworkExtensions.ContainsNodeValue(_pcExlorer.ExplorerDescription, tree.MarkedNodes, NodeType.Measurements, StringAttributeType.Name) ||
                   ObberaArchiveFrameworkExtensions.ContainsNodeValue(_pcExlorer.ExplorerDescription, tree.MarkedNodes, NodeType.StandardMeasurementSeries, StringAttributeType.Name) ||
                   ObberaArchiveFrameworkExtensions.ContainsNodeValue(_pcExlorer.ExplorerDescription, tree.MarkedNodes, NodeType.MeasurementFolder, StringAttributeType.Name);
        }

        public void Execute(IArchiveTree tree)
        {            
            // The OverrideCursor is disposed when the using block ends, so the wait cursor shows
            // only while the viewer parameter is built and the navigation call runs.
            using (new OverrideCursor(Cursors.Wait))
            {
                // The marked-node list is read from the tree at execution time, not kept from the
                // last CanExecute check.
                var viewerDesc = new Explorer.MeasurementViewerParameter(_pcExlorer, tree.MarkedNodes, _programType, _config);
                _pcExlorer.NavigationService.NavigateTo(ModulIndex.MeasurementViewer, viewerDesc);
            }
        }
        #endregion
        #region ICustomCommand members
        public string Image
        {
            get { return @"SymbolBarMessungAnzeigen"; }
        }

        public ResourceType ImageResourceType
        {
            get { return ResourceType.ApplicationMdiSymbolBar; }
        }

        public string Text
        {
            // Text and ToolTip return the same key.
            get { return @"Button.Explorer.ShowMeasurements"; }
        }

        public string ToolTip
        {
            get { return @"Button.Explorer.ShowMeasurements"; }
        }
        #endregion
    }
}
