using System.IO;
using System.Linq;
using System.Resources;
using Common.Logging;
using Obbera.Base;
using Obbera.Base.StructureDescription;
using Obbera.BusinessObjects.Archive;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Modules.Interfaces;

namespace Obbera.Modules
{
    /// <summary>
    /// Default measurement import: each file becomes a Measurement child of the node, named after
    /// the file; the file is copied to a temporary file, whose path the node's measurement file
    /// attribute holds (as the paste handler does), so the node keeps its data if the source goes.
    /// </summary>
    public class MeasurementImportDefault : IMeasurementImport
    {
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        public ResourceManager ResourceManager { get; set; }

        public IArchiveExplorer ArchiveExplorer { get; set; }

        public string MeasurementExtension
        {
            get { return "xml"; }
        }

        public string ImportFilter
        {
            get { return Localize.GetText(ResourceManager, "Label.Measurements") + " |*." + MeasurementExtension; }
        }

        public void Import(IArchiveNode node, string[] fileNames)
        {
            IObberaArchiveTreeDescription description = ArchiveExplorer.PcExplorer.ExplorerDescription;
            IArchiveNodeDescription measurementDescription = description.ObberaArchiveNodeDescriptions[NodeType.Measurement].FrameworkNodeDescription;
            if (!node.Description.AllowedChildren.Contains(measurementDescription))
            {
                return;
            }
            foreach (string fileName in fileNames)
            {
                string reservedTempFile = Path.GetTempFileName();
                string target = Path.ChangeExtension(reservedTempFile, Path.GetExtension(fileName));
                File.Delete(reservedTempFile);
                File.Copy(fileName, target, true);
                Log.InfoFormat("MeasurementImportDefault.Import: copied file {0} to {1}.", fileName, target);
                IArchiveNode measurement = node.CreateChild(measurementDescription);
                measurement.Name = Path.GetFileNameWithoutExtension(fileName);
                description.SetStringValueToNode(measurement, StringAttributeType.MeasurementFile, target);
            }
        }
    }
}
