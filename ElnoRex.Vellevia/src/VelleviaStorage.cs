namespace ElnoRex.Vellevia
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Obbera.BusinessObjects.Archive.Interfaces;
    using Obbera.BusinessObjects.Instrument.Interfaces;
    using Obbera.Framework.Archive.DA;
    using Obbera.Framework.Archive.DA.Interfaces;
    using Obbera.Framework.Archive.DA.Interfaces.Description;
    using Obbera.Base.StructureDescription;
    using Obbera.BusinessObjects.Measurement.Interfaces;
    using Obbera.Framework.Archive.BL.Interfaces;
    using wrapmmgr;
    using Common.Logging;
    using NValidate.Framework;
    using Obbera.BusinessObjects.Archive;
    using Obbera.Base.StructureDescription.EasyClimate;
    using Obbera.DataAccess.Interfaces;
    using NodeType = Obbera.Base.StructureDescription.NodeType;

    /// <summary>
    /// responsible for save and read binary data in the file system
    /// </summary>
    [DeviceStorage(DeviceType = "Vellevia")]
    public class VelleviaStorage : IDeviceStorage
    {
        #region Fields

        private static readonly ILog Log = LogManager.GetCurrentClassLogger();
        private IObberaArchiveTreeDescription _obberaArchiveTreeDescription;
        private string _strDefaultMeasurementPrefix;
         
        #endregion

        #region c'tor

        public VelleviaStorage(IProtocolManager protocolManager)
        {
            this._obberaArchiveTreeDescription = null;
        }
 
        #endregion

        #region IDeviceStorage Members

        public bool StoredDataExists
        {
            get
            {
                return true;
               
            }
        }

        /// <summary>
        /// will be used when saving the device protocols to storage.
        /// </summary>
        public string DefaultMeasurementPrefix
        {
            set
            {
                this._strDefaultMeasurementPrefix = value;
            }
        }

 
        public List<NodeData> GetRootChildren()
        {
            return null;

        }

        public List<NodeData> GetChildren(NodeType parentType, NodeData parentData)
        {
            return null;
        }

        public void AddNodePath(Dictionary<NodeType, NodeData> nodePath)
        {
            return;
        }

        public IArchiveNodeData Load(string strDeviceName, IObberaArchiveTreeDescription treeDescription, IArchiveNodeDescriptionData rootNodeDescription, IDeviceReadConfig config, IDeviceDescription deviceDescription)
        {
            var rootNode = new ArchiveNodeData(strDeviceName, rootNodeDescription);
            this._obberaArchiveTreeDescription = treeDescription;

            try
            {
                var device = new Vellevia();
                device.DevicePath = deviceDescription.Path;
                device.Connect();

                //This calculation will identify the root of any existing ACR data on the T480.
                //this calculation could be moved into T480Device.

                string strRootNodeFile = Path.Combine(
                        Path.GetFullPath(device.DataPath), ".ARG");
 
                // bei T480 gibt der Name der Datei das Root wieder.                              
                ObberaArchiveFrameworkExtensions.SetStringValueToNodeData(treeDescription, rootNode, StringAttributeType.ObberaNodeDataName, strRootNodeFile);

                uint uiPos = 0;

                // alle Ergebnisse sind ganz normale Ordner:
                WMmgr.GetNumDirEntries(strRootNodeFile, ref uiPos);

                List<WMmFileInfoEntry> listDir = new List<WMmFileInfoEntry>();

                WMmgr.GetDirListing(strRootNodeFile, ref listDir);
                foreach (WMmFileInfoEntry e in listDir)
                {
                    // liegt in Ergebnisse
                    string fname = e.Filepath;

                    // es wird die Root WMM file übergeben, und in dem
                    // Ordner welcher durch die Root WMM-file repräsentiert
                    // wird, werden alle Worksheets eingelesen.
                    LoadRecursive(fname, rootNode, treeDescription);
 
                }

                rootNode.Modification = ModificationData.Unchanged;
                
 
               
            }
            catch (Exception e)
            {
                Log.ErrorFormat("Error in VelleviaStorage.Load: {0}, {1}\n{2}", e.GetType().ToString(), e.Message, e.StackTrace);

                rootNode.Children.Clear();
                rootNode.Modification = ModificationData.Unchanged;
             }

            return rootNode;
            
        }

        /// <summary>
        /// This is the main procedure that converts the stacked nodes in a vellevia device (wmm files) into 
        /// a archiveNodeData tree structure, which can be read in the device archive view.
        /// </summary>
        private void LoadRecursive(string path, ArchiveNodeData rootData, IObberaArchiveTreeDescription treeDescription)
        {
            uint pos = 0;

            WMmgr.GetNumDirEntries(path, ref pos);

            List<WMmFileInfoEntry> filesInDir = new List<WMmFileInfoEntry>();

            string fname = path;
            try
            {
                WMmgr.GetDirListing(fname, ref filesInDir);

                foreach (WMmFileInfoEntry e in filesInDir)
                {
                    WMmFile wmm = null;

                    try
                    {
                        // wir reserviere für die Datei ein Objekt für die WMM-Datei ....
                        // und lesen die Messwerte ein der Datei.
                        // dann besorge wir für den Datei in der Verzeichnis Struktur seinen NodeType.
                        // welcher anhand der Meßdaten (zb. wenn zum Meßwerten Minimum Wert, Maximum Wert angegeben ist, dann
                        // ist der Nodetype ein Messwert vom Typ 0) bestimmt wird.

                        // also wenn Datei in Verzeichnis vorhanden ist, dann
                        if (!File.Exists(e.Filepath))
                        {
                            throw new InvalidOperationException("Error in VelleviaStorage.LoadRecursive, file doesn't exist: " + e.Filepath);
                        }
                        if (WMmgr.Open(out wmm, e.Filepath) == 0 && wmm != null)
                        {
                          
                            ArchiveNodeData newChild = null;

                            // hier wird anhand in den Datenwerten in den WMM-Atomic werten herausgefunden welchen
                            // der Standard Parametern aus StructureDescrption.EasyClimate es entsprechen.
                            // Dann wird eine ArchiveNodeData nachgebildet welche dieser Stammdatensacte entspricht.
                            newChild = FileProtocolToNodeConverter.GetArchiveNode(treeDescription, wmm, e);

                            if (newChild != null)
                            {
                                rootData.Children.Add(newChild);
                                LoadRecursive(e.Filepath, newChild, treeDescription);

                                newChild.Modification = ModificationData.Unchanged;
                            }

                            wmm.Close();
                            wmm.Dispose();
                            wmm = null;
                       }
                       
                    }
                    catch (COMException ex)
                    {
                        Log.ErrorFormat("Error reading file {0}: {1}, {2}", e.Filepath, ex.GetType().ToString(), ex.Message);
                    }
                    catch (Exception exx)
                    {
                        throw exx;
                    }
                    finally
                    {
                        if (wmm!=null)
                        {
                          wmm.Close();
                          wmm.Dispose();
                          wmm = null;
                        }
                    }
                 }
            }
            catch (Exception ex)
            {
                Log.Info("Problem in T480Storage, Load error: " + ex.Message);
                throw new InvalidOperationException("Error in VelleviaStorage.LoadRecursive: " + ex.Message);
            }
        }

        public void Store(IArchiveNodeData frameworkRootNodeData, IDeviceDescription deviceDescription)
        {

            Demand.That(_obberaArchiveTreeDescription, "_obberaArchiveTreeDescription").IsNotNull();
 
            try
            {
                var device = new Vellevia();
                device.DevicePath = deviceDescription.Path;

                //This calculation will identify the root of any existing ACR data on the T480.
                //this calculation could be moved into T480Device.

                string strRootNodeFile = Path.Combine(
                        Path.GetFullPath(device.DataPath), "ROOT.ARG");

                if (!File.Exists(strRootNodeFile))
                {
                    strRootNodeFile = Path.Combine(
                        Path.GetFullPath(device.DataPath), "SYNC.ARG");

                    string foldername = Path.Combine(Path.GetDirectoryName(strRootNodeFile), 
                                                    Path.GetFileNameWithoutExtension(strRootNodeFile));

                    if (!File.Exists(strRootNodeFile))
                    {
                        FileProtocolFromNodeConverter.CreateSyncOrRoot(strRootNodeFile);
                    }

                    if (!Directory.Exists(foldername))
                    {
                        Directory.CreateDirectory(foldername);
                    }
               }

                if (_obberaArchiveTreeDescription != null)
                {
                    WriteFrameworkNodeToDeviceStorage(frameworkRootNodeData, strRootNodeFile);
                }
            }
            catch (IOException ex)
            {
                // It should never occur that we try to write to a read only file...
                // Additionally, if it should occur somehow, we don't want to give
                // a user the impression that he can modify/save read only devices ...
                Log.ErrorFormat("Error in VelleviaStorage.Store: {0} {1}", ex.GetType().ToString(), ex.Message);
                MessageBox.Show(ex.Message, "Error in Saving archive data");
 

            }
            catch (Exception ex)
            {
                Log.ErrorFormat("Error in VelleviaStorage.Store: {0} {1}", ex.GetType().ToString(), ex.Message);
                MessageBox.Show(ex.Message, "Error in Saving archive data");
            }
        }

        /// <summary>
        /// This will write the modified, new and deleted children of the node tree
        /// below the given file path to the device.
        /// </summary>
        private void WriteFrameworkNodeToDeviceStorage(IArchiveNodeData node, string path)
        {

            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            path = Path.Combine(Path.GetDirectoryName(path), 
                                                Path.GetFileNameWithoutExtension(path));
            string strParentPath = path;
 
            // now check if this node has any children.

            // if it has children then :
            if (node.Children.Count > 0)
            {
                foreach (ArchiveNodeData child in node.Children)
                {
                    switch (child.Modification)
                    {
                        case ModificationData.Changed:

                            bool modified = false;
                            // bevor das node modifiziert wird muss die Datei wegegschrieben werden.
                            strParentPath = ObberaArchiveFrameworkExtensions.GetStringValue(_obberaArchiveTreeDescription, child, StringAttributeType.ObberaNodeDataName); 
                             
                            modified = FileProtocolFromNodeConverter.ModifyWMmFile(_obberaArchiveTreeDescription, child, (ArchiveNodeData) node,
                                                                    strParentPath);

                            if (!modified)
                            {
                                // something went wrong, so we will try and write a new file out.
                                string strOldFile = strParentPath; 
                 
                                // The wmm couldn't be written, therefore we delete the old wmm, in order to save
                                // some space on the ram stick.
                                strParentPath = WriteNewFrameworkNodeToDeviceStorage(node, path, strParentPath, child); 

                                if (!string.IsNullOrWhiteSpace(strOldFile))
                                {
                                    DeleteFile(strOldFile, "changed");
                                }

                            }
                            else
                            {
                                child.Modification = ModificationData.Unchanged;
                                WriteFrameworkNodeToDeviceStorage(child, strParentPath); 
                            }
 

                            break;

                        case ModificationData.Deleted:

                            strParentPath = ObberaArchiveFrameworkExtensions.GetStringValue(_obberaArchiveTreeDescription, child, StringAttributeType.ObberaNodeDataName); 
                            if (!string.IsNullOrEmpty(strParentPath))
                            {
                                DeleteFile( strParentPath, "deleted");
                            }

                            break;

                        case ModificationData.New:

                            strParentPath = FileProtocolFromNodeConverter.CreateWMmFileFromArchiveNodeData(_obberaArchiveTreeDescription, child, (ArchiveNodeData) node, path);
                            ObberaArchiveFrameworkExtensions.SetStringValueToNodeData(_obberaArchiveTreeDescription, child, StringAttributeType.ObberaNodeDataName, strParentPath);
                            ObberaArchiveFrameworkExtensions.SetStringValueToNodeData(_obberaArchiveTreeDescription, child, StringAttributeType.DisplayName, strParentPath);
                            child.Modification = ModificationData.Unchanged;

                            WriteFrameworkNodeToDeviceStorage(child, strParentPath); 

                            break;

                        case ModificationData.Unchanged:

                            strParentPath = ObberaArchiveFrameworkExtensions.GetStringValue(_obberaArchiveTreeDescription, child, StringAttributeType.ObberaNodeDataName); 
                            WriteFrameworkNodeToDeviceStorage(child, strParentPath); 
                            break;
                    }
                }
            }
 
        }
        /// <summary>
        /// This function will serialize a new node, and set the modification state
        /// in all subnodes to new.  Then a new wmm file will be claculated, and children will be written recursively
        /// </summary>
        string WriteNewFrameworkNodeToDeviceStorage(IArchiveNodeData parent, string path, string childpath, ArchiveNodeData newNode)
        {
            childpath = FileProtocolFromNodeConverter.CreateWMmFileFromArchiveNodeData(_obberaArchiveTreeDescription, newNode, (ArchiveNodeData)parent, path);
            ObberaArchiveFrameworkExtensions.SetStringValueToNodeData(_obberaArchiveTreeDescription, newNode, StringAttributeType.ObberaNodeDataName, childpath);
            ObberaArchiveFrameworkExtensions.SetStringValueToNodeData(_obberaArchiveTreeDescription, newNode, StringAttributeType.DisplayName, childpath);

            
            SetModificationStateToAllSubNodes(newNode, ModificationData.New);

            WriteFrameworkNodeToDeviceStorage(newNode, childpath);
            return childpath;
        }
        /// <summary>
        /// This function sets the modification state of all nodes in the tree to the "state"
        /// </summary>
        private static void SetModificationStateToAllSubNodes(ArchiveNodeData newNode, ModificationData state)
        {
            foreach (ArchiveNodeData child in newNode.Children)
            {
                child.Modification = state;
                SetModificationStateToAllSubNodes(child, state);
            }
        }

        /// <summary>
        /// does nothing for this device
        /// </summary>
        public void CopyNodeToPc(IArchiveNode frameworkNodePc, IObberaArchiveTreeDescription treeDescriptionPc, string databaseDataFolder, IDeviceDescription deviceDescription)
        {
        }
 
      
        /// <summary>
        /// This will delete a *.Wmm, *.Wmr or *.ARG file from a T480
        /// </summary>
        private bool DeleteFile(string fname, string strSource)
        {
            Log.Info("VelleviaStorage: Deleting file " + fname + " called from " + strSource);

            return WMmgr.Delete(fname) == 0;

        }

        #endregion


    }
}
