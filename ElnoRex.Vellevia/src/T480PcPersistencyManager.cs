/*
 * Keeps an archive tree in step with files on disk. Store walks every node below the root and
 * writes, rewrites, copies or deletes that node's file according to its Modification state. It
 * records the resulting path in both DatabasePath and DataPath, and only then calls base.Store.
 * Protocol nodes map to .ARG files handled by FileProtocolFromNodeConverter, while other data
 * files are copied into BasePath under numbered MC names with the .XML extension. Paths are
 * compared in upper case, and a child's file is expected inside the folder named after its
 * parent's file.
 */
namespace ElnoRex.Vellevia
{
    using System;
    using System.IO;
    using System.Linq;
    using Common.Logging;
    using Obbera.BusinessObjects.Archive;
    using Obbera.BusinessObjects.Archive.Interfaces;
    using Obbera.Framework.Archive.DA;
    using Obbera.Framework.Archive.DA.Interfaces;
    using Obbera.Framework.Archive.DA.Interfaces.Description;
    using Obbera.Framework.Archive.DA.OleDb;
    using Obbera.Modules.Interfaces;
    using ArchiveNodeData = Obbera.Framework.Archive.DA.OleDb.ArchiveNodeData;

    public class T480PcPersistencyManager : PersistencyManager, IPersistencyManagerFileBased
    {
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        #region Properties

        public IObberaArchiveTreeDescription ArchiveTreeDescription { get; set; }

        public string BasePath { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves ArchiveTreeDescription null and BasePath empty. Both must be set before Store,
        /// which dereferences the description.
        /// </summary>
        public T480PcPersistencyManager()
            : base()
        {
            ArchiveTreeDescription = null;
            BasePath = string.Empty;
        }

        /// <param name="strConnectionString"></param>
        /// <param name="treeDescriptionData"></param>
        /// <param name="obberaArchiveTreeDescription"></param>
        /// <param name="basePath"></param>
        public T480PcPersistencyManager(string strConnectionString, IArchiveTreeDescriptionData treeDescriptionData, IObberaArchiveTreeDescription obberaArchiveTreeDescription, string basePath)
            : base(strConnectionString, treeDescriptionData)
        {
            NValidate.Framework.Demand.That(obberaArchiveTreeDescription, "obberaArchiveTreeDescription").IsNotNull();

            ArchiveTreeDescription = obberaArchiveTreeDescription;

            // BasePath is upper-cased so it matches the upper-cased paths from GetNodePath in the
            // StartsWith checks. A null basePath throws here.
            BasePath = basePath.ToUpperInvariant();

            // Just to be sure
            if (!Directory.Exists(BasePath))
            {
                Directory.CreateDirectory(BasePath);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The order matters. The root's paths are set to BasePath plus ".ARG" first, so its
        /// children resolve their folder to BasePath. The files are written next, and base.Store
        /// runs last so it saves the paths and states that the file steps changed. The root itself
        /// gets no file handling, and any exception is logged and rethrown with its stack intact.
        /// </summary>
        public override void Store()
        {
            try
            {
                ArchiveTreeDescription.SetStringValueToNodeData(m_rootNodeData, Obbera.Base.StructureDescription.StringAttributeType.DatabasePath, BasePath + ".ARG");
                ArchiveTreeDescription.SetStringValueToNodeData(m_rootNodeData, Obbera.Base.StructureDescription.StringAttributeType.DataPath, BasePath + ".ARG");
                m_rootNodeData.Modification = ModificationData.Unchanged;

                StoreNodeFilesRecursive(m_rootNodeData);

                base.Store();
            }
            catch (Exception exc)
            {
                // log it and let the caller know that storing failed
                Log.ErrorFormat("Error in T480PcPersistencyManager.Store: {0}, {1}\n{2}", exc.GetType().ToString(), exc.Message, exc.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Pre-order walk: each child is handled according to its state, and then its own children
        /// are visited, even when it was Deleted. A handler may switch a node to Changed, which
        /// base.Store sees later. CopyDataFilesOfSubNodes marks a changed node's descendants
        /// Changed before this walk reaches them, which routes them through StoreChanged.
        /// </summary>
        protected void StoreNodeFilesRecursive(ArchiveNodeData node)
        {
            foreach (ArchiveNodeData currentNode in node.Children)
            {
                switch (currentNode.Modification)
                {
                    case ModificationData.Changed:
                        {
                            StoreChanged(currentNode, node);
                            break;
                        }
                    case ModificationData.Deleted:
                        {
                            StoreDeleted(currentNode, node);
                            break;
                        }
                    case ModificationData.New:
                        {
                            StoreNew(currentNode, node);
                            break;
                        }
                    case ModificationData.Unchanged:
                        {
                            StoreUnChanged(currentNode, node);
                            break;
                        }
                }

                StoreNodeFilesRecursive(currentNode);
            }
        }

        /// <summary>
        /// Example: a parent path of C:\DATA\P1.ARG gives the folder C:\DATA\P1. A node file inside
        /// that folder is modified in place. A blank path, a path elsewhere, or a failed
        /// modification instead creates a new file for the parent and copies the sub-nodes' files
        /// so the walk that follows writes them again.
        /// </summary>
        protected void StoreChanged(ArchiveNodeData node, ArchiveNodeData parentNode)
        {
            bool store = false;
            var parentNodePath = GetNodePath(parentNode);
            var parentNodeRoot = string.IsNullOrEmpty(parentNodePath) ? BasePath : Path.Combine(Path.GetDirectoryName(parentNodePath), Path.GetFileNameWithoutExtension(parentNodePath));
            var nodePath = GetNodePath(node);
            // Schauen ob nodePath im gleichen Verzeichnis wie parentNodePath ist
            if (!string.IsNullOrWhiteSpace(nodePath) && nodePath.StartsWith(parentNodeRoot))
            {
                store = FileProtocolFromNodeConverter.ModifyWMmFile(ArchiveTreeDescription, node, parentNode, nodePath);
            }

            if (!store)
            {
                nodePath = FileProtocolFromNodeConverter.CreateWMmFileFromArchiveNodeData(ArchiveTreeDescription, node, parentNode, parentNodePath);
                CopyDataFilesOfSubNodes(node);
            }
            ArchiveTreeDescription.SetStringValueToNodeData(node, Obbera.Base.StructureDescription.StringAttributeType.DatabasePath, nodePath);
            ArchiveTreeDescription.SetStringValueToNodeData(node, Obbera.Base.StructureDescription.StringAttributeType.DataPath, nodePath);
        }

        /// <summary>
        /// Each descendant's file is copied to a temporary name and the node's paths are repointed
        /// to the copy, so the original file is only read. For .ARG and .XML copies, the empty .tmp
        /// file that GetTempFileName creates is deleted and renamed, so the copy keeps its
        /// extension; other types keep the .tmp name. If the copy fails, the paths are reset to the
        /// original.
        /// </summary>
        private void CopyDataFilesOfSubNodes(ArchiveNodeData node)
        {
            foreach (ArchiveNodeData dataNode in node.Children)
            {
                var filePath = ArchiveTreeDescription.GetStringValue(dataNode, Obbera.Base.StructureDescription.StringAttributeType.DatabasePath);
                var newPath = string.Empty;

                try
                {
                    if (!string.IsNullOrWhiteSpace(filePath))
                    {
                        newPath = Path.GetTempFileName();
                        var ext = Path.GetExtension(filePath).ToUpperInvariant();
                        if (ext == ".ARG")
                        {
                            File.Delete(newPath);
                            newPath = Path.ChangeExtension(newPath, "ARG");
                        }
                        else if (ext == ".XML")
                        {
                            File.Delete(newPath);
                            newPath = Path.ChangeExtension(newPath, "XML");
                        }

                        File.Copy(filePath, newPath, true);

                        Log.InfoFormat("T480PcPersistencyManager.CopyDataFilesOfSubNodes: File {0} copied to {1}.", filePath, newPath);

                        ArchiveTreeDescription.SetStringValueToNodeData(dataNode, Obbera.Base.StructureDescription.StringAttributeType.DatabasePath, newPath);
                        ArchiveTreeDescription.SetStringValueToNodeData(dataNode, Obbera.Base.StructureDescription.StringAttributeType.DataPath, newPath);
                    }
                }
                catch (Exception ex)
                {
                    ArchiveTreeDescription.SetStringValueToNodeData(dataNode, Obbera.Base.StructureDescription.StringAttributeType.DatabasePath, filePath);
                    ArchiveTreeDescription.SetStringValueToNodeData(dataNode, Obbera.Base.StructureDescription.StringAttributeType.DataPath, filePath);

                    Log.ErrorFormat("T480PcPersistencyManager.CopyDataFilesOfSubNodes: File {0} not copied to {1}: {2}", filePath, newPath, ex);
                }

                // Nodes that are not New are marked Changed so the walk writes them again. New
                // nodes stay New, so StoreNew still creates them.
                if (dataNode.Modification != ModificationData.New)
                {
                    dataNode.Modification = ModificationData.Changed;
                }

                CopyDataFilesOfSubNodes(dataNode);
            }
        }

        /// <summary>
        /// A node with no path or a .ARG path is re-created when the path is blank, lies outside
        /// its parent's folder, or its file is gone; it is then marked Changed unless it is New.
        /// Any other path goes through StoreXML.
        /// </summary>
        protected void StoreUnChanged(ArchiveNodeData node, ArchiveNodeData parentNode)
        {
            var nodePath = GetNodePath(node);
            Log.InfoFormat("storing data for node {0} to file {1}", node.Name, nodePath);

            if (string.IsNullOrEmpty(nodePath) || nodePath.ToUpperInvariant().EndsWith(".ARG"))
            {
                // Replace strips every ".ARG", so C:\DATA\P1.ARG becomes the folder C:\DATA\P1. An
                // empty result falls back to BasePath.
                var parentNodePath = GetNodePath(parentNode).Replace(".ARG", "");
                if (string.IsNullOrEmpty(parentNodePath.Trim()))
                {
                    parentNodePath = BasePath.ToUpperInvariant();
                }

                if (string.IsNullOrWhiteSpace(nodePath) || !nodePath.StartsWith(parentNodePath) || !File.Exists(nodePath))
                {
                    nodePath = FileProtocolFromNodeConverter.CreateWMmFileFromArchiveNodeData(ArchiveTreeDescription, node, parentNode, parentNodePath);
                    ArchiveTreeDescription.SetStringValueToNodeData(node, Obbera.Base.StructureDescription.StringAttributeType.DatabasePath, nodePath);
                    ArchiveTreeDescription.SetStringValueToNodeData(node, Obbera.Base.StructureDescription.StringAttributeType.DataPath, nodePath);

                    if (node.Modification != ModificationData.New)
                    {
                        node.Modification = ModificationData.Changed;
                    }
                }
            }
            else
            {
                StoreXML(node, nodePath);
            }
        }

        /// <summary>
        /// Only files whose path starts with the parent's folder are removed. In the non-.ARG
        /// branch every failure is ignored. The folder of the same name is removed too, but
        /// Directory.Delete without recursion fails on a non-empty folder, so such a folder stays.
        /// </summary>
        protected void StoreDeleted(ArchiveNodeData node, ArchiveNodeData parentNode)
        {
            var nodePath = GetNodePath(node);
            var parentNodePath = GetNodePath(parentNode).Replace(".ARG", "");

            // protocol or sub node of a protocol
            // don't delete protocol files from outside the project folder structure!
            if (!string.IsNullOrWhiteSpace(nodePath) && nodePath.StartsWith(parentNodePath))
            {
                nodePath = nodePath.ToLower();
                if (nodePath.EndsWith(".ARG", StringComparison.OrdinalIgnoreCase))
                {
                    FileProtocolFromNodeConverter.DeleteWMmFile(nodePath);
                }
                else
                {
                    try
                    {
                        Log.Info("Trying to deleting file " + nodePath);
                        File.Delete(nodePath);

                        var directory = Path.Combine(Path.GetDirectoryName(nodePath), Path.GetFileNameWithoutExtension(nodePath));
                        if (Directory.Exists(directory))
                        {
                            Directory.Delete(directory, false);
                        }
                    }
                    catch (Exception) {} // only if not able to delete keep it       
                }
            }
        }

        /// <summary>
        /// The converter's path is stored directly when it ends in .ARG, or when it is blank for a
        /// protocol node. Any other result is treated as a data file and goes through StoreXML.
        /// </summary>
        protected void StoreNew(ArchiveNodeData node, ArchiveNodeData parentNode)
        {
            var parentNodePath = GetNodePath(parentNode);
            var nodePath = FileProtocolFromNodeConverter.CreateWMmFileFromArchiveNodeData(ArchiveTreeDescription, node, parentNode, parentNodePath);
            if (nodePath.EndsWith(".ARG") || (string.IsNullOrWhiteSpace(nodePath) && ArchiveTreeDescription.GetNodeType(node) == Obbera.Base.StructureDescription.NodeType.NODETYPE_PROTOCOL))
            {
                ArchiveTreeDescription.SetStringValueToNodeData(node, Obbera.Base.StructureDescription.StringAttributeType.DatabasePath, nodePath);
                ArchiveTreeDescription.SetStringValueToNodeData(node, Obbera.Base.StructureDescription.StringAttributeType.DataPath, nodePath);
            }
            else
            {
                StoreXML(node, nodePath);
            }

        }

        /// <summary>
        /// Files whose path already starts with the directory part of BasePath are left alone;
        /// other files are copied into BasePath under a fresh MC name. Example: with BasePath
        /// C:\DATA\PROJ, D:\IN\A.XML becomes C:\DATA\PROJ\MC0000000001.XML if that name is free. A
        /// failed copy keeps the old path and leaves the node's state unchanged.
        /// </summary>
        private void StoreXML(ArchiveNodeData node, string nodePath)
        {
            if (!string.IsNullOrEmpty(nodePath) && !nodePath.ToUpperInvariant().StartsWith(Path.GetDirectoryName(BasePath.ToUpperInvariant())))
            {
                if (File.Exists(nodePath))
                {
                    var newFilePath = GetNewXmlFilename();
                    try
                    {
                        File.Copy(nodePath, newFilePath);
                    }
                    catch (Exception exc)
                    {
                        Log.ErrorFormat("Error in T480PcPersistencyManager.StoreXml: copying of file {0} to {1} failed. Reason: {2}", nodePath, newFilePath, exc.Message);
                        newFilePath = nodePath;
                    }
                    if (newFilePath != nodePath)
                    {
                        ArchiveTreeDescription.SetStringValueToNodeData(node, Obbera.Base.StructureDescription.StringAttributeType.DatabasePath, newFilePath);
                        ArchiveTreeDescription.SetStringValueToNodeData(node, Obbera.Base.StructureDescription.StringAttributeType.DataPath, newFilePath);

                        if (node.Modification != ModificationData.New)
                        {
                            node.Modification = ModificationData.Changed;
                        }
                    }
                }
                else
                {
                    Log.ErrorFormat("Error in T480PcPersistencyManager.StoreXml: original file {0} doesn't exist!", nodePath);
                }
            }
        }

        /// <summary>
        /// Lists BasePath once and counts up from 1, so gaps are reused: with only MC0000000002.XML
        /// present, the result is MC0000000001.XML. D10 zero-pads the number to ten digits, and the
        /// name match ignores case.
        /// </summary>
        private string GetNewXmlFilename()
        {
            var existingFiles = Directory.GetFiles(BasePath, "MC*.xml", SearchOption.TopDirectoryOnly);
            long fileNumber = 1;
            var fileName = string.Empty;
            do
            {
                fileName = Path.Combine(BasePath, string.Format("MC{0:D10}.XML", fileNumber++));
            } while (existingFiles.Where(f => f.Equals(fileName, StringComparison.InvariantCultureIgnoreCase)).Count() > 0);

            return fileName;
        }

        /// <summary>
        /// DatabasePath is used first, and DataPath is the fallback when DatabasePath is blank;
        /// lookup errors are swallowed. The result is never null and is always upper-cased, which
        /// the StartsWith checks against BasePath and parent folders depend on.
        /// </summary>
        private string GetNodePath(ArchiveNodeData node)
        {
            var path = string.Empty;

            try
            {
                path = ArchiveTreeDescription.GetStringValue(node, Obbera.Base.StructureDescription.StringAttributeType.DatabasePath);
            }
            catch (Exception)
            {
                // just a fast way to silence all possible errors
            }

            try
            {
                if (string.IsNullOrWhiteSpace(path))
                {
                    path = ArchiveTreeDescription.GetStringValue(node, Obbera.Base.StructureDescription.StringAttributeType.DataPath);
                }
            }
            catch (Exception)
            {
                // just a fast way to silence all possible errors
            }

            if (!string.IsNullOrEmpty(path))
            {
                path = path.ToUpperInvariant();
            }
            else
            {
                path = string.Empty;
            }

            return path;
        }

        /// <summary>
        /// These explicit interface members only forward to the base class's Initialize,
        /// ConnectionString, TreeDescriptionData and IsInitialized.
        /// </summary>
        void IPersistencyManagerFileBased.Initialize()
        {
            Initialize();
        }

        string IPersistencyManagerFileBased.ConnectionString
        {
            get { return ConnectionString; }
            set { ConnectionString = value; }
        }

        IArchiveTreeDescriptionData IPersistencyManagerFileBased.TreeDescriptionData
        {
            get { return TreeDescriptionData; }
            set { TreeDescriptionData = value; }
        }

        bool IPersistencyManagerFileBased.IsInitialized
        {
            get { return IsInitialized; }
        } 

        #endregion
    }
}
