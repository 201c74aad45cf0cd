/*
 * Keeps the custom command descriptions attached to one archive node description. Each Add method
 * both remembers the description in its own field and appends it to the node's
 * FrameworkNodeDescription, so registering here is what makes the command part of the node
 * description. The two paste descriptions can be read back through properties and stay null until
 * their Add method runs.
 */
using Obbera.Base;
using Obbera.Base.StructureDescription;
using Obbera.Framework.Archive.DA;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Library.Measurement;
using Obbera.BusinessObjects.Archive.Interfaces;

namespace Obbera.BusinessObjects.Archive
{
    public class ObberaArchiveNodeCommandDescriptions : IObberaArchiveNodeCommandDescriptions
    {
        /// <summary>
        /// Node whose FrameworkNodeDescription receives every added command description.
        /// </summary>
        ObberaArchiveNodeDescription _node;
        ICustomNodeCommandDescription _pastePcNodesCommandDescription;
        ICustomNodeCommandDescription _pasteDeviceNodesCommandDescription;
        ICustomNodeCommandDescription _importMeasurementCommandDescription;
        ICustomNodeCommandDescription _importArchiveNodeCommandDescription;

        /// <summary>
        /// All four command descriptions start null and are set only through the Add methods below.
        /// </summary>
        public ObberaArchiveNodeCommandDescriptions(ObberaArchiveNodeDescription node)
        {
            _node = node;
            _pastePcNodesCommandDescription = null;
            _pasteDeviceNodesCommandDescription = null;
            _importMeasurementCommandDescription = null;
            _importArchiveNodeCommandDescription = null;
        }

        #region IObberaArchiveNodeCommandDescriptions Members
        public ICustomNodeCommandDescription PasteDeviceNodesCommandDescription
        {
            get
            {
                return _pasteDeviceNodesCommandDescription;
            }
        }

        public ICustomNodeCommandDescription PastePcNodesCommandDescription
        {
            get
            {
                return _pastePcNodesCommandDescription;
            }
        }

        /// <summary>
        /// A second call replaces the stored field but appends again, so the framework description
        /// then holds both the old and the new description.
        /// </summary>
        public void AddPasteDeviceNodesCommandDescription(ICustomNodeCommandDescription des)
        {
            _pasteDeviceNodesCommandDescription = des;
            _node.FrameworkNodeDescription.Add(des);
        }

        public void AddPastePcNodesCommandDescription(ICustomNodeCommandDescription des)
        {
            _pastePcNodesCommandDescription = des;
            _node.FrameworkNodeDescription.Add(des);
        }

        public void AddImportMeasurementCommandDescription(ICustomNodeCommandDescription des)
        {
            _importMeasurementCommandDescription = des;
            _node.FrameworkNodeDescription.Add(des);
        }

        public void AddImportArchiveNodeCommandDescription(ICustomNodeCommandDescription des)
        {
            _importArchiveNodeCommandDescription = des;
            _node.FrameworkNodeDescription.Add(des);
        }
        #endregion
    }
}
