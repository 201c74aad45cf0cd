/*
 * Imports measurement files into an archive tree. For each file name, a node type is derived from
 * the name and checked against the parent's allowed children. A child node with a generated name
 * is then created, and the file is copied to a temporary path. That path becomes the node's
 * persistency path and, if the node has one, its measurement-file parameter. ArchiveExplorer
 * supplies the node descriptions and must be set before Import runs; ResourceManager is used only
 * for the filter labels.
 */
using System.IO;
using System.Linq;
using System.Resources;

using Common.Logging;

using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.DA;
using ElnoRex.Vellevia;
using Obbera.Modules.Interfaces;

using Localize = Obbera.Base.Localize;
using NodeType = Obbera.Base.StructureDescription.NodeType;
using StringAttributeType = Obbera.Base.StructureDescription.StringAttributeType;
using Converter = Obbera.Base.StructureDescription.Converter;

namespace Obbera.Modules.EasyClimate
{
    public class EasyClimateMeasurementImport : IMeasurementImport
    {
        /// <summary>
        /// A single static logger is shared by all instances.
        /// </summary>
        private static ILog Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Leaves both dependencies unset, so ArchiveExplorer has to be assigned through its
        /// property before Import is called, because Import dereferences it.
        /// </summary>
        public EasyClimateMeasurementImport()
        {
            ArchiveExplorer = null;
            ResourceManager = null;
        }

        public EasyClimateMeasurementImport(IArchiveExplorer explorer, ResourceManager rm)
        {
            ArchiveExplorer = explorer;
            ResourceManager = rm;
        }


        public string ImportFilter
        {
            get
            {
                // Builds a two-entry file dialog filter: the first entry matches arg and xml
                // files, the second vi2 files, e.g. "<label> |*.arg;*.xml|<label2> |*.vi2".
                return Localize.GetText(ResourceManager, "Label.Measurements") + " |*." + MeasurementExtension + ";*." + XmlExtension +
                       "|" + Localize.GetText(ResourceManager, "Label.MeasurementsVi2") + " |*." + Vi2Extension;
            }
        }

        public string MeasurementExtension
        {
            get
            {
                return "arg";
            }
        }

        public string XmlExtension
        {
            get
            {
                return "xml";
            }
        }

        public string Vi2Extension
        {
            get
            {
                return "vi2";
            }
        }

        public IArchiveExplorer ArchiveExplorer { get; set; }

        public ResourceManager ResourceManager { get; set; }


        /// <summary>
        /// Files are handled in array order, each on its own. A file whose node type is not allowed
        /// under the parent is skipped without notice, while a missing source file throws and ends
        /// the loop after that file's node was already created.
        /// </summary>
        public void Import(IArchiveNode parentNode, string[] measurementFilenames)
        {
            foreach (string filename in measurementFilenames)
                CreateChild(parentNode, ArchiveExplorer.PcExplorer.ExplorerDescription, filename);
        }


        /// <summary>
        /// Returns the tree's description for childNodeType, or null when the parent does not list
        /// it among its allowed children. If the tree has no description for the type, the
        /// passed-in value is returned unchanged, which is null from CreateChild.
        /// </summary>
        private IObberaArchiveNodeDescription GetChildNodeDescription(IArchiveNode parentNode, IObberaArchiveNodeDescription childNodeDescription, NodeType childNodeType)
        {
            if (ArchiveExplorer.PcExplorer.ExplorerDescription.ObberaArchiveNodeDescriptions.ContainsKey(childNodeType))
            {
                childNodeDescription = ArchiveExplorer.PcExplorer.ExplorerDescription.ObberaArchiveNodeDescriptions[childNodeType];

                if (!parentNode.Description.AllowedChildren.Contains(childNodeDescription.FrameworkNodeDescription))
                    childNodeDescription = null;
            }
            return childNodeDescription;
        }


        private void CreateChild(IArchiveNode parentNode, IObberaArchiveTreeDescription treeDescription, string measurementFilename)
        {
            IObberaArchiveNodeDescription childNodeDescription = null;
            NodeType childNodeType = FileProtocolToNodeConverter.GetNodeTypeFromFileName(measurementFilename);

            childNodeDescription = GetChildNodeDescription(parentNode, childNodeDescription, childNodeType);
            if (childNodeDescription == null)
                return;

            IArchiveNode newFrameworkChildNode = parentNode.CreateChild(childNodeDescription.FrameworkNodeDescription);


            // The GUID suffix gives every imported node a distinct name, whatever the file was
            // called.
            newFrameworkChildNode.Name = "Import " + System.Guid.NewGuid().ToString();

            // Set path to vi2-File or arg-File

            IStringParameterDescription nodePersistencyPathParam = null;
            IStringParameterDescription measurementFileParam = null;

            // Both parameters are looked up by the string form of their attribute type, and either
            // may be missing from the description, leaving its variable null.
            string measurementFileType = Converter.TypeToString(StringAttributeType.Arg);
            string nodePersistencyPathType = Converter.TypeToString(StringAttributeType.PersistencyPath);

            if (childNodeDescription.StringParameters.ObberaFrameworkParameters.ContainsKey(nodePersistencyPathType))
                nodePersistencyPathParam = childNodeDescription.StringParameters.ObberaFrameworkParameters[nodePersistencyPathType];

            if (childNodeDescription.StringParameters.ObberaFrameworkParameters.ContainsKey(measurementFileType))
                measurementFileParam = childNodeDescription.StringParameters.ObberaFrameworkParameters[measurementFileType];


            // Without a persistency-path parameter on the new node, no copy is made and the node
            // is left pointing at no file.
            if (nodePersistencyPathParam != null && newFrameworkChildNode.ContainsParameter(nodePersistencyPathParam))
                CopyToTemp(treeDescription, measurementFilename, newFrameworkChildNode, nodePersistencyPathParam, measurementFileParam);
        }


        static private void CopyToTemp(IObberaArchiveTreeDescription treeDescription, string source, IArchiveNode newFrameworkChildNode,
            IStringParameterDescription nodePersistencyPathParam, IStringParameterDescription measurementFileParam)
        {
            // GetTempFileName creates an empty file, which is deleted, and only its name is kept.
            // The extension is then swapped for the source's lowercased one, e.g. tmpA1.tmp with
            // source M.ARG becomes tmpA1.arg.
            string target = System.IO.Path.GetTempFileName();
            File.Delete(target);
            target = System.IO.Path.ChangeExtension(target, System.IO.Path.GetExtension(source).ToLower());
            string targetDir;
            try
            {
                // FileNotFoundException derives from IOException, so the throw below is also
                // caught by the handler, logged a second time and rethrown.
                if (!File.Exists(source))
                {
                    Log.ErrorFormat("EasyClimateMeasurementImport.CopyToTemp: Error in copying file {0}: Source file doesn't exist!", source, target);
                    throw new FileNotFoundException(string.Format("EasyClimateMeasurementImport.CopyToTemp: Error in copying file {0}: Source file doesn't exist!", source, target));
                }

                targetDir = Path.GetDirectoryName(target);
                if (!Directory.Exists(targetDir))
                    Directory.CreateDirectory(targetDir);

                // Overwrite is allowed in case a file with the reused temp name appeared after the
                // delete.
                File.Copy(source, target, true);
                Log.InfoFormat("EasysoftDefaultPasteHandler.CopyNodeToPc: copied file {0} to {1}.", source, target);
            }
            catch (IOException ex)
            {
                Log.ErrorFormat("EasysoftDefaultPasteHandler.CopyNodeToPc: Error in copying file {0} to {1}:/n    {2}", source, target, ex.Message);
                throw;
            }
            // Both node parameters are set to the temporary copy, not the source path.
            newFrameworkChildNode.GetParameter(nodePersistencyPathParam).Value = target;

            if (measurementFileParam != null && newFrameworkChildNode.ContainsParameter(measurementFileParam))
                newFrameworkChildNode.GetParameter(measurementFileParam).Value = target;

            // Wenn wir eine arg-Datei haben, muss die Tochterknoten-Struktur nachgenerreirt werden
            if (".arg" == Path.GetExtension(source).ToLower())
            {
                // The cast yields null when the node's data is not ArchiveNodeData. The arg file
                // check is case-insensitive, so M.ARG also takes this branch.
                var dataChild = newFrameworkChildNode.Data as ArchiveNodeData;
                FileProtocolToNodeConverter.GetArchiveNodeFromFileName(dataChild, target, treeDescription);
            }
        }
    }
}
