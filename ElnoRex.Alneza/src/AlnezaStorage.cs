/*
 * Bridges an Alneza device's folder tree and measurement protocols to the archive framework. For
 * reading, ReadFromDevice pulls every memory item from the device and sorts each into one of five
 * Guid-keyed dictionaries by which position numbers hold 65535. GetRootChildren and GetChildren
 * then turn those dictionaries into NodeData lists, which ReadAllChildrenFromDeviceData walks
 * recursively into ArchiveNodeData. For writing, Store flattens the archive tree into root-to-leaf
 * paths queued in _nodesToSave, and WriteToDevice creates new folders top-down, then applies
 * renames and deletes bottom-up before emptying the queue. Positions travel between all these
 * steps as "folder|place|installation|component|protocol" strings in the ObberaID attribute.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.IO;
using NValidate;

using Common.Logging;

using Obbera.Base;
using Obbera.Base.StructureDescription;
using Obbera.Library.Measurement;

using Obbera.DataAccess.Interfaces;

using Obbera.BusinessObjects.Instrument.Interfaces;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.BusinessObjects.Archive;
using Obbera.BusinessObjects.Measurement.Interfaces;

using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.DA;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces.Description;
using NodeType = Obbera.Base.StructureDescription.NodeType;


namespace ElnoRex.Alneza
{
    //read and write alneza device storage.
    [DeviceStorageAttribute(DeviceType = "Alneza")]
    public class AlnezaStorage : IDeviceStorage
    {
        /// <summary>
        /// Holds the result of ReadFromDevice, keyed by the device item ID and split by tree level;
        /// these dictionaries are only added to, and nothing in this class clears them.
        /// </summary>
        private Dictionary<Guid, Node570Descr> _customers;
        private Dictionary<Guid, Node570Descr> _measuresites;
        private Dictionary<Guid, Node570Descr> _installations;
        private Dictionary<Guid, Node570Descr> _components;
        private Dictionary<Guid, Node570Descr> _measurements;
        /// <summary>
        /// Used by GetDefaultName for measurement modes that have no resource text of their own; it
        /// stays empty until DefaultMeasurementPrefix is set.
        /// </summary>
        private string _strDefaultMeasurementPrefix;
        /// <summary>
        /// Unit of the charging value text built in GetMeasurements; it is Kg until ReadFromDevice
        /// maps the preferred refrigerant setting.
        /// </summary>
        private Unit _unitRefrigerantAmount;

        /// <summary>
        /// Pending write queue with one entry per distinct node Id. AddNodePath fills it,
        /// WriteToDevice consumes it, and Clear empties it.
        /// </summary>
        private List<NodeInformation> _nodesToSave;
        /// <summary>
        /// Maps the Id of a folder created during the current WriteToDevice to its new device path.
        /// Children created later in the same call need the parent's position before the parent has
        /// any ObberaID attribute.
        /// </summary>
        private Dictionary<Guid, string> _newNodes;

        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Owns the Protocol buffer that ReadProtocol fills and SaveAsXml writes out, so both steps
        /// of ReadProtocolFromDevice work on this one shared object.
        /// </summary>
        private IProtocolManager _protocolManager;

        public AlnezaStorage(IProtocolManager protocolManager)
        {
            _protocolManager = protocolManager;
            
            _nodesToSave = new List<NodeInformation>();
            _newNodes = new Dictionary<Guid, string>();
            _strDefaultMeasurementPrefix = string.Empty;
            _customers = new Dictionary<Guid, Node570Descr>();
            _measuresites = new Dictionary<Guid, Node570Descr>();
            _installations = new Dictionary<Guid, Node570Descr>();
            _components = new Dictionary<Guid, Node570Descr>();
            _measurements = new Dictionary<Guid, Node570Descr>();
            _unitRefrigerantAmount = Unit.Kg;
        }

        public bool StoredDataExists
        {
            // Always reports true, whatever has been read.
            get { return true; }
        }

        public string DefaultMeasurementPrefix
        {
            // Write-only; the value is read back only by GetDefaultName.
            set { _strDefaultMeasurementPrefix = value; }
        }

        /// <summary>
        /// Turns each read customer into a node named after its Folder text, with the device path
        /// in ObberaID and the dictionary key as Id; no ParentId is set at this top level. Before
        /// ReadFromDevice the list is empty.
        /// </summary>
        public List<NodeData> GetRootChildren()
        {
            List<NodeData> childrenList = new List<NodeData>();
            foreach( KeyValuePair<Guid, Node570Descr> NodeDescription in _customers )
            {
                NodeData nd = new NodeData(Converter.TypeToString(NodeType.Customer), NodeDescription.Value.Folder);
                nd.StringAttributes.Add(StringAttributeType.ObberaID, NodeDescription.Value.DevicePath);
                nd.Id = NodeDescription.Key;
                childrenList.Add(nd);
            }
            return childrenList;
        }
        
        /// <summary>
        /// Lists the next structural level first, then the measurements whose ParentID matches the
        /// parent. A Component parent gets only measurements, and any other type, including
        /// Measurement, gets an empty list.
        /// </summary>
        public List<NodeData> GetChildren(NodeType parentType, NodeData parentData)
        {
            List<NodeData> childrenList = new List<NodeData>();

            if( parentType == NodeType.Customer )
            {
                GetMeasuresites(childrenList, parentData);
                GetMeasurements(childrenList, parentData);
            }
            else if( parentType == NodeType.MeasureSite )
            {
                GetInstallations(childrenList, parentData);
                GetMeasurements(childrenList, parentData);
            }
            else if( parentType == NodeType.Installation )
            {
                GetComponents(childrenList, parentData);
                GetMeasurements(childrenList, parentData);
            }
            else if( parentType == NodeType.Component )
            {
                GetMeasurements(childrenList, parentData);
            }

            return childrenList;
        }

        /// <summary>
        /// Only the write queue is emptied; _newNodes is reset at the start of WriteToDevice
        /// instead.
        /// </summary>
        private void Clear()
        {
            Log.Info("AlnezaStorage::Clear");
            _nodesToSave.Clear();
            
        }
        
        /// <summary>
        /// Makes one pass over the queue for a single node type. With isNew true it only creates
        /// folders for nodes that report IsNew; with isNew false it renames changed nodes and
        /// deletes deleted ones. Measurements are never created here, only deleted.
        /// </summary>
        private void WriteToDeviceNodeType(Alneza alneza, NodeType nodeType, bool isNew)
        {
           // First write all new items or item to be renamed or deleted

            for (int i = 0; i < _nodesToSave.Count; i++)
            {
                if (_nodesToSave[i].NodeType == nodeType)
                {
                    NodeData node = _nodesToSave[i].NodeData;

                    // All five numbers start at 65535, the value the read code treats as an unset
                    // level, so a node without a well-formed path keeps that marker everywhere.
                    FILEPOSINFO position;
                    position.dwFolderNr = 65535u;
                    position.dwMeasPlaceNr = 65535u;
                    position.dwInstallationNr = 65535u;
                    position.dwComponentNr = 65535u;
                    position.dwProtNr = 65535u;

                    foreach (KeyValuePair<StringAttributeType, string> attribute in node.StringAttributes)
                    {
                        if (attribute.Key == StringAttributeType.ObberaID)
                        {
                            // Example: "3|1|65535|65535|65535" gives folder 3 and place 1 with the
                            // lower levels unset. Only the first ObberaID with exactly five parts
                            // is used, and UInt32.Parse throws FormatException on a non-numeric
                            // part.
                            string[] path = attribute.Value.Split(new char[] { '|' });
                            if (path.Length == 5)
                            {
                                position.dwFolderNr = UInt32.Parse(path[0]);
                                position.dwMeasPlaceNr = UInt32.Parse(path[1]);
                                position.dwInstallationNr = UInt32.Parse(path[2]);
                                position.dwComponentNr = UInt32.Parse(path[3]);
                                position.dwProtNr = UInt32.Parse(path[4]);
                                break;
                            }
                        }
                    }
                    // Renames apply to folder levels only; a changed measurement is not renamed on
                    // the device.
                    if( node.IsChanged() && !isNew )
                    {
                        switch(_nodesToSave[i].NodeType)
                        {
                            case NodeType.Customer:
                            case NodeType.MeasureSite:
		                    case NodeType.Installation:
		                    case NodeType.Component:
                                alneza.RenameFolder(position, node.Name);
                                break;
                        }
                    }
                    // A node that is both changed and deleted is renamed first and then removed.
                    if( node.IsDeleted() && !isNew )
                    {
                        switch(_nodesToSave[i].NodeType)
                        {
                            case NodeType.Customer:
		                    case NodeType.MeasureSite:
		                    case NodeType.Installation:
		                    case NodeType.Component:
                                alneza.DeleteFolder(position);
                                break;
                            case NodeType.Measurement:
                                alneza.DeleteProtocolFile(position);
                                break;
                        }
                    }
                    /********** Create new nodes */
                    if( node.IsNew() )
                    {
                        // New nodes are acted on only in the creation passes, which WriteToDevice
                        // runs before any rename or delete pass.
                        if( isNew )
                        {
                            switch (_nodesToSave[i].NodeType)
                            {
                                case NodeType.Customer:
                                case NodeType.MeasureSite:
                                case NodeType.Installation:
                                case NodeType.Component:
                                    NodeData nodeData = null;
                                    // FileInfo takes the parent's full path, and the search loop
                                    // below then overwrites only the level being created. Levels
                                    // below it keep the parent's values, which are 65535 when the
                                    // parent is a folder.
                                    FILEPOSINFO FileInfo;
                                    FileInfo.dwFolderNr = 65535u;
                                    FileInfo.dwMeasPlaceNr = 65535u;
                                    FileInfo.dwInstallationNr = 65535u;
                                    FileInfo.dwComponentNr = 65535u;
                                    FileInfo.dwProtNr = 65535u;

                                    // Scans the whole queue for the node whose Id equals this
                                    // node's ParentId. A path recorded in _newNodes wins, because
                                    // a parent created earlier in this call has no ObberaID yet;
                                    // otherwise the last ObberaID attribute of the parent is used.
                                    // WriteToDevice runs the creation passes from Customer down to
                                    // Component, so a parent's path is recorded before its
                                    // children are created.
                                    for (int counter = 0; counter < _nodesToSave.Count; counter++)
                                    {
                                        NodeData nd = _nodesToSave[counter].NodeData;
                                        Log.Info("nodes " + nd.Id + " " + node.ParentId);
                                        if (nd.Id == node.ParentId)
                                        {
                                            nodeData = nd;
                                            string junk = string.Empty;
                                            if (_newNodes.ContainsKey(nodeData.Id))
                                            {
                                                junk = _newNodes[nodeData.Id];
                                            }
                                            else
                                            {
                                                foreach (KeyValuePair<StringAttributeType, string> attribute in nodeData.StringAttributes)
                                                {
                                                    if (attribute.Key == StringAttributeType.ObberaID)
                                                    {
                                                        junk = attribute.Value;
                                                    }
                                                }
                                            }
                                            string[] path = junk.Split(new char[] { '|' });
                                            
                                            if (path.Length == 5)
                                            {
                                                FileInfo.dwFolderNr = UInt32.Parse(path[0]);
                                                FileInfo.dwMeasPlaceNr = UInt32.Parse(path[1]);
                                                FileInfo.dwInstallationNr = UInt32.Parse(path[2]);
                                                FileInfo.dwComponentNr = UInt32.Parse(path[3]);
                                                FileInfo.dwProtNr = UInt32.Parse(path[4]);
                                            }
                                        }
                                    }
                                    // When no parent is found, this is only logged; the new folder
                                    // is then placed with 65535 at every level above its own.
                                    if (nodeData == null)
                                    {
                                        Log.Info("Parent node not found");
                                    }
                                    Log.Info("New folder " + _nodesToSave[i].NodeType);
                                    

                                    // Tries slot numbers from 0 upward at the node's own level
                                    // until MakeFolder accepts one. Example: a new installation
                                    // under "3|1|65535|65535|65535" with slots 0 and 1 taken tries
                                    // 3|1|0 and 3|1|1, then creates 3|1|2 and records
                                    // "3|1|2|65535|65535". The loop ends only when MakeFolder
                                    // returns true.
                                    uint ID = 0;
                                    do
                                    {
                                        switch (_nodesToSave[i].NodeType)
                                        {
                                            case NodeType.Customer:
                                                FileInfo.dwFolderNr = ID;
                                                break;
                                            case NodeType.MeasureSite:
                                                FileInfo.dwMeasPlaceNr = ID;
                                                break;
                                            case NodeType.Installation:
                                                FileInfo.dwInstallationNr = ID;
                                                break;
                                            case NodeType.Component:
                                                FileInfo.dwComponentNr = ID;
                                                break;
                                        }
                                        ID++;
                                    } while (alneza.MakeFolder(FileInfo) == false);

                                    /********** Add the folder to the list to be saved later */
                                    string path1 = FileInfo.dwFolderNr.ToString() + "|" +
                                                   FileInfo.dwMeasPlaceNr.ToString() + "|" +
                                                   FileInfo.dwInstallationNr.ToString() + "|" +
                                                   FileInfo.dwComponentNr.ToString() + "|" +
                                                   FileInfo.dwProtNr.ToString();
                                    // Recording the path lets children created later in this call
                                    // find their position; Dictionary.Add throws if the same Id is
                                    // created twice before _newNodes is cleared.
                                    _newNodes.Add(node.Id, path1);
                                    // The node's name is applied afterwards, with RenameFolder at
                                    // the position MakeFolder accepted.
                                    alneza.RenameFolder(FileInfo, node.Name);
                                    break;
                                case NodeType.Measurement:
                                default:
                                    break;
                            }
                        }
                    }	
                }
            }
        }

        /// <summary>
        /// Call order matters. Creation passes run top-down, so each parent's path is in _newNodes
        /// before its children are created. Rename and delete passes run bottom-up, starting with
        /// measurements, so a folder's contents go before the folder itself. An empty queue returns
        /// at once, and the cast throws InvalidCastException if the device is not an Alneza.
        /// </summary>
        public void WriteToDevice(IDeviceDescription deviceDescription)
        {
            Log.Info("AlnezaStorage::WriteToDevice");

            if(_nodesToSave.Count == 0)
            {
                Log.Info("AlnezaStorage::WriteToDevice: no items to save");
                return;
            }

            Alneza alneza = (Alneza)deviceDescription.Device;

            // Drops paths recorded by a previous call, so parent lookups see only folders created
            // in this one.
            _newNodes.Clear();
            WriteToDeviceNodeType(alneza, NodeType.Customer, true);
            WriteToDeviceNodeType(alneza, NodeType.MeasureSite, true);
            WriteToDeviceNodeType(alneza, NodeType.Installation, true);
            WriteToDeviceNodeType(alneza, NodeType.Component, true);

            WriteToDeviceNodeType(alneza, NodeType.Measurement, false);
            WriteToDeviceNodeType(alneza, NodeType.Component, false);
            WriteToDeviceNodeType(alneza, NodeType.Installation, false);
            WriteToDeviceNodeType(alneza, NodeType.MeasureSite, false);
            WriteToDeviceNodeType(alneza, NodeType.Customer, false);

            /********** Finished with saving, lets reset */
            Clear();

        }

        /// <summary>
        /// Rebuilds the five level dictionaries from the complete device content and sets the
        /// refrigerant unit used later by GetMeasurements.
        /// </summary>
        public void ReadFromDevice(IDeviceReadConfig config, IDeviceDescription deviceDescription)
        {
            Log.Info("Alneza::ReadFromDevice");

            /**************** Recreate the refrigerant amount unit from the preferred refrigerant setting */
            string PreferedRefrigerant = config.PreferedRefrigerant;

            // Example: "2" selects Oz. Any value other than "1", "2" or "3", including null, falls
            // to the default and selects Kg.
            switch (PreferedRefrigerant)
            {
                case "0":
                default:
                    _unitRefrigerantAmount = Unit.Kg;
                    break;
                case "1":
                    _unitRefrigerantAmount = Unit.Lb;
                    break;
                case "2":
                    _unitRefrigerantAmount = Unit.Oz;
                    break;
                case "3":
                    _unitRefrigerantAmount = Unit.Gramm;
                    break;
            }

            ResourceManager RessourceHandler = ResourceHandler.GetResourceManager();
            List<MemoryItem> LocalItems = new List<MemoryItem>();

            Alneza alneza = (Alneza)deviceDescription.Device;
            // The empty list created above is replaced by the device's list.
            LocalItems = alneza.GetAllMeasurments();
            foreach (MemoryItem Info in LocalItems)
            {
                Node570Descr NodeItem;
                NodeItem = new Node570Descr();

                NodeItem.ParentID = Info.ParentID;

                NodeItem.dwFolderNr = Info.dwFolder;
                // An empty name is replaced by the localized label followed by the number, so an
                // unnamed folder 4 shows the folder label text followed by "4". The same rule
                // applies to the three levels below.
                if (Info.szFolder.Length > 0)
                {
                    NodeItem.Folder = Info.szFolder;
                }
                else
                {
                    NodeItem.Folder = Localize.GetText(RessourceHandler, "Label.Folder.Text") + Info.dwFolder;
                }


                NodeItem.dwMeasPlaceNr = Info.dwMeasPlace;
                if (Info.szMeasPlace.Length > 0)
                {
                    NodeItem.MeasPlace = Info.szMeasPlace;
                }
                else
                {
                    NodeItem.MeasPlace = Localize.GetText(RessourceHandler, "Label.MeasPlace.Text") + Info.dwMeasPlace;
                }


                NodeItem.dwInstallationNr = Info.dwInstallation;
                if (Info.szInstallation.Length > 0)
                {
                    NodeItem.Installation = Info.szInstallation;
                }
                else
                {
                    NodeItem.Installation = Localize.GetText(RessourceHandler, "Label.Installation.Text") + Info.dwInstallation;
                }

                NodeItem.dwComponentNr = Info.dwComponent;
                if (Info.szComponent.Length > 0)
                {
                    NodeItem.Component = Info.szComponent;
                }
                else
                {
                    NodeItem.Component = Localize.GetText(RessourceHandler, "Label.Component.Text") + Info.dwComponent;
                }

                // Example: protocol 42 becomes "00000042". The DevicePath built next joins the
                // five raw numbers with '|', for example "3|1|2|65535|65535" for an installation,
                // and every read and write step in this class parses that format back.
                NodeItem.Measurement = Info.dwProtocol.ToString().PadLeft(8, '0');

                // Here we need to store the folder index resources under an xml tag to be able to read from device
                NodeItem.DevicePath = Info.dwFolder.ToString() + "|" +
                                       Info.dwMeasPlace.ToString() + "|" +
                                       Info.dwInstallation.ToString() + "|" +
                                       Info.dwComponent.ToString() + "|" +
                                       Info.dwProtocol.ToString();

                NodeItem.StartTime = Info.StartTime;
                NodeItem.EndTime = Info.EndTime;
                NodeItem.Refrigerant = Info.Refrigerant;
                NodeItem.Weight = Info.Weight;
                NodeItem.Mode = Info.Mode;
                NodeItem.SerialNumber = Info.SerialNumber;
                NodeItem.NumberOfMeasureValues = Info.NumberOfMeasureValues;
                NodeItem.PressureMode = Info.PressureMode;
                // The only invalid entry is the customer folder.  if it is invalid, ignore it
                if (Info.dwFolder != 65535u)
                {
                    // if the measuring place is invalid, then it is a customer
                    if (Info.dwMeasPlace == 65535u
                        && Info.dwProtocol == 65535u)
                    {
                        // The level is chosen by the first unset number from the top, and a set
                        // protocol number always means a measurement. Each Info.ID must be new to
                        // this instance, because Dictionary.Add throws on a repeated key and the
                        // dictionaries are never cleared here.
                        _customers.Add(Info.ID, NodeItem);
                    }
                    // if the installation is invalid, then it is a measure site
                    else if (Info.dwInstallation == 65535u
                              && Info.dwProtocol == 65535u)
                    {
                        _measuresites.Add(Info.ID, NodeItem);
                    }
                    // if the component is invalid, then it is an installation
                    else if (Info.dwComponent == 65535u
                              && Info.dwProtocol == 65535u)
                    {
                        _installations.Add(Info.ID, NodeItem);
                    }
                    else if (Info.dwProtocol == 65535u)
                    {
                        // The component level is set here, so the item is a component.
                        _components.Add(Info.ID, NodeItem);
                    }
                    else
                    {
                        // An item with a protocol number is a measurement whatever levels above it
                        // are set. This is why GetChildren asks for measurements under every
                        // folder level, matching them by ParentID.
                        _measurements.Add(Info.ID, NodeItem);
                    }
                }
            }
        }

        /// <summary>
        /// Queues every node of one root-to-leaf path and skips any Id that is already queued.
        /// Ancestors shared by many leaves are therefore stored once, with the NodeType of their
        /// first appearance. WriteToDeviceNodeType filters by type in each pass, so queue order
        /// matters only among nodes of the same type.
        /// </summary>
        public void AddNodePath(Dictionary<NodeType, NodeData> nodePath)
        {
            Log.Info("AlnezaStorage::AddNodePath Number of entries: " + nodePath.Count);
            foreach (KeyValuePair<NodeType, NodeData> entry in nodePath)
            {
                bool isAdded = false;
                Guid id = entry.Value.Id;
                for(int i = 0; i < _nodesToSave.Count; i++)
                {
                    if(_nodesToSave[i].NodeData.Id == id)
                    {
                        isAdded = true;
                        break;
                    }
                }

                if(isAdded == false)
                {
                    _nodesToSave.Add(new NodeInformation(entry.Key, entry.Value));
                }
            }
        }

        /// <summary>
        /// Keeps the sites whose stored ParentID equals the parent's Id. Setting ParentId on each
        /// child lets the write path find the parent again when a child is created.
        /// </summary>
        private void GetMeasuresites(List<NodeData> dic, NodeData parentData)
        {
            foreach( KeyValuePair<Guid, Node570Descr> nodeDescription in _measuresites )
            {
                if( nodeDescription.Value.ParentID == parentData.Id )
                {
                    NodeData nd = new NodeData(Converter.TypeToString(NodeType.MeasureSite), nodeDescription.Value.MeasPlace);
                    nd.StringAttributes.Add(StringAttributeType.ObberaID, nodeDescription.Value.DevicePath);
                    nd.Id = nodeDescription.Key;
                    nd.ParentId = parentData.Id;
                    dic.Add(nd);
                }
            }
        }

        /// <summary>
        /// Same filtering as GetMeasuresites, one level down, with the Installation text as the
        /// node name.
        /// </summary>
        private void GetInstallations(List<NodeData> dic, NodeData parentData)
        {
            foreach( KeyValuePair<Guid, Node570Descr> nodeDescription in _installations )
            {
                if( nodeDescription.Value.ParentID == parentData.Id )
                {
                    NodeData nd = new NodeData(Converter.TypeToString(NodeType.Installation), nodeDescription.Value.Installation);
                    nd.StringAttributes.Add(StringAttributeType.ObberaID, nodeDescription.Value.DevicePath);
                    nd.Id = nodeDescription.Key;
                    nd.ParentId = parentData.Id;
                    dic.Add(nd);
                }
            }
        }

        /// <summary>
        /// Same filtering as GetMeasuresites for components, named from the Component text.
        /// </summary>
        private void GetComponents(List<NodeData> dic, NodeData parentData)
        {
            foreach( KeyValuePair<Guid, Node570Descr> nodeDescription in _components )
            {
                if( nodeDescription.Value.ParentID == parentData.Id )
                {
                    NodeData nd = new NodeData(Converter.TypeToString(NodeType.Component), nodeDescription.Value.Component);
                    nd.StringAttributes.Add(StringAttributeType.ObberaID, nodeDescription.Value.DevicePath);
                    nd.Id = nodeDescription.Key;
                    nd.ParentId = parentData.Id;
                    dic.Add(nd);
                }
            }
        }

        /// <summary>
        /// Builds the full attribute set of each matching measurement. The name comes from
        /// GetDefaultName, and the Measurement text read earlier is not used as the name.
        /// </summary>
        private void GetMeasurements(List<NodeData> dic, NodeData parentData)
        {
            ResourceManager RessourceHandler = ResourceHandler.GetResourceManager();
            foreach( KeyValuePair<Guid, Node570Descr> nodeDescription in _measurements )
            {
                if( nodeDescription.Value.ParentID == parentData.Id )
                {
                    NodeData node = new NodeData(Converter.TypeToString(NodeType.Measurement), 
                        GetDefaultName(nodeDescription.Value.Mode, nodeDescription.Value.StartTime));

                    node.Id = nodeDescription.Key;

                    node.StringAttributes.Add(StringAttributeType.CreatedByDevice, "obbera 570");
                    node.DateTimeAttributes.Add(DateTimeAttributeType.EndTime, nodeDescription.Value.EndTime);

                    node.DateTimeAttributes.Add(DateTimeAttributeType.StartTime, nodeDescription.Value.StartTime);

                    // The EndTime minus StartTime difference is formatted with TimeSpanConverter
                    // for the duration attribute.
                    TimeSpan diff = (nodeDescription.Value.EndTime - nodeDescription.Value.StartTime);
                    node.StringAttributes.Add(StringAttributeType.ControllerSerialNumber, nodeDescription.Value.SerialNumber);
                    // Filling and emptying runs show a single space as the point count instead of
                    // NumberOfMeasureValues.
                    if( nodeDescription.Value.Mode == UIMode.Filling || nodeDescription.Value.Mode == UIMode.Emptying )
                    {
                        node.StringAttributes.Add(StringAttributeType.NumberOfPoints, " ");
                    }
                    else
                    {
                        node.StringAttributes.Add(StringAttributeType.NumberOfPoints, nodeDescription.Value.NumberOfMeasureValues.ToString());
                    }
                    // PressureMode 0 gives the PressureModePRel text; any other value gives the
                    // PressureModePAbs text.
                    node.StringAttributes.Add(StringAttributeType.PressureMode, nodeDescription.Value.PressureMode == 0 ? Localize.GetText(RessourceHandler, "Label.PressureModePRel.Text") : Localize.GetText(RessourceHandler, "Label.PressureModePAbs.Text"));
                    node.StringAttributes.Add(StringAttributeType.MeasurementDuration, TimeSpanConverter.ToStringHHMMSS(diff));
                    node.StringAttributes.Add(StringAttributeType.RefrigerantName, nodeDescription.Value.Refrigerant);

                    // The weight is signed by mode: Filling stores Weight as is, Emptying stores
                    // it negated, and every other mode stores 0. Example: emptying with Weight 1.5
                    // stores -1.5 in RefrigerantWeightKG. The text then shows that value converted
                    // to _unitRefrigerantAmount with two decimals, followed by the localized unit
                    // name.
                    float weight = 0;
                    switch( nodeDescription.Value.Mode )
                    {
                        case UIMode.Filling:
                            weight = nodeDescription.Value.Weight;
                            break;
                        case UIMode.Emptying:
                            weight = -nodeDescription.Value.Weight;
                            break;
                    }
                    node.FloatAttributes.Add(FloatAttributeType.RefrigerantWeightKG, weight);

                    node.StringAttributes.Add(StringAttributeType.ChargingValueString,
                        UnitConversion.ISOToUser(weight, _unitRefrigerantAmount).ToString("F2")
                        + ' ' + UnitName.GetLocalizedName(_unitRefrigerantAmount));

                    node.StringAttributes.Add(StringAttributeType.ObberaID, nodeDescription.Value.DevicePath);
                    dic.Add(node);
                }
            }
        }

        /// <summary>
        /// The name is the mode's localized text, a space, then StartTime in the current culture's
        /// "G" format. Unlisted modes use _strDefaultMeasurementPrefix, so an unset prefix yields a
        /// name that starts with a space.
        /// </summary>
        private string GetDefaultName(UIMode mode, DateTime dtstartTime)
        {
            var StartTime = dtstartTime.ToString("G", System.Globalization.DateTimeFormatInfo.CurrentInfo);
            ResourceManager RessourceHandler = ResourceHandler.GetResourceManager();
            switch (mode)
            {
                case UIMode.PressureTemperature:
                    return Localize.GetText(RessourceHandler, "Measure.PressureTemperature.Text") + " " + StartTime;
                case UIMode.PressureCompressor:
                    return Localize.GetText(RessourceHandler, "Measure.PressureCompressor.Text") + " " + StartTime;
                case UIMode.Filling:
                    return Localize.GetText(RessourceHandler, "Translate.MeasType.5006") + " " + StartTime;   //Filling:
                case UIMode.Vacuum:
                    return Localize.GetText(RessourceHandler, "Translate.MeasType.5008") + " " + StartTime;   //Vacuum
                case UIMode.Emptying:
                    return Localize.GetText(RessourceHandler, "Translate.MeasType.5007") + " " + StartTime;   //Emptying
                case UIMode.Efficiency:
                    return Localize.GetText(RessourceHandler, "Translate.MeasType.5020") + " " + StartTime;    //Heat exchange
                case UIMode.DensityCheck:
                case UIMode.DensityCheckFin:
                    return Localize.GetText(RessourceHandler, "Translate.MeasType.5021") + " " + StartTime;   //Density
                default:
                    return _strDefaultMeasurementPrefix + " " + StartTime;
            }
        }

        /// <summary>
        /// deviceFilePath must split into exactly five '|' parts, or a plain Exception is thrown; a
        /// non-numeric part makes UInt32.Parse throw. ReadProtocol fills the shared
        /// _protocolManager.Protocol, and SaveAsXml writes that same object to fileOnPC.
        /// </summary>
        public void ReadProtocolFromDevice(IDeviceDescription deviceDescription, string deviceFilePath, string fileOnPC)
        {
            Log.Info("ReadProtocolFromDevice" + " fileOnDevice: " + deviceFilePath + " fileOnPC: " + fileOnPC);

            Alneza alneza = (Alneza)deviceDescription.Device;

            string[] path = deviceFilePath.Split(new char[] { '|' });
            if (path.Length != 5)
            {
                throw new Exception("invalid deviceFilePath");
            }
            FILEPOSINFO position;
            position.dwFolderNr = UInt32.Parse(path[0]);
            position.dwMeasPlaceNr = UInt32.Parse(path[1]);
            position.dwInstallationNr = UInt32.Parse(path[2]);
            position.dwComponentNr = UInt32.Parse(path[3]);
            position.dwProtNr = UInt32.Parse(path[4]);

            alneza.ReadProtocol(position, _protocolManager.Protocol);
            _protocolManager.SaveAsXml(fileOnPC);
        }

        #region Obbera.DataAccess Integration
        /// <summary>
        /// Reads the device into the level dictionaries first, because GetRootChildren and
        /// GetChildren answer only from them. The archive tree is then built below a root named
        /// strDeviceName.
        /// </summary>
        public IArchiveNodeData Load(string strDeviceName,
            IObberaArchiveTreeDescription treeDescription,
            IArchiveNodeDescriptionData rootNodeDescription,
            IDeviceReadConfig config,
            IDeviceDescription deviceDescription)
        {
            ArchiveNodeData frameworkRootNodeData = new ArchiveNodeData(strDeviceName, rootNodeDescription);
            ReadFromDevice(config, deviceDescription);
            ReadAllChildrenFromDeviceData(frameworkRootNodeData, rootNodeDescription, GetRootChildren());
            return frameworkRootNodeData;
        }

        /// <summary>
        /// Clear drops any stale queue before the tree is flattened into it. WriteToDevice then
        /// writes the queue and clears it again.
        /// </summary>
        public  void Store(IArchiveNodeData frameworkRootNodeData,
            IDeviceDescription deviceDescription)
        {
            Clear();
            WriteToDeviceStorage(frameworkRootNodeData);
            WriteToDevice(deviceDescription);
        }

        /// <summary>
        /// For each allowed child description in order, picks the NodeData whose type string
        /// matches its name. When UseUniqueName is set it renames the node so it is unique among
        /// siblings already made for that description, converts it, and recurses with GetChildren.
        /// NodeData whose type the parent does not allow is dropped, and children end up grouped in
        /// description order.
        /// </summary>
        private void ReadAllChildrenFromDeviceData(ArchiveNodeData parent, IArchiveNodeDescriptionData parentDescription, List<NodeData> dic)
        {
            foreach (IArchiveNodeDescriptionData childDescription in parentDescription.AllowedChildren)
            {
                List<ArchiveNodeData> children = new List<ArchiveNodeData>();
                foreach (NodeData nodeData in dic)
                {   
                    if (Converter.TypeToString(nodeData.Type) == childDescription.Name)
                    {
                        if (nodeData.UseUniqueName)
                        {
                            nodeData.Name = this.CreateUniqueChildName(children, nodeData.Name);
                        }
                       

                        ArchiveNodeData frameworkNodeData = NodeDataConverter.CreateArchiveNodeData(childDescription, nodeData);
                        children.Add(frameworkNodeData);
                        ReadAllChildrenFromDeviceData(frameworkNodeData, frameworkNodeData.Description, GetChildren(nodeData.Type, nodeData));
                    }
                }
                parent.Children.AddRange(children);
            }
        }

        /// <summary>
        /// Each top-level child starts a fresh path dictionary with Guid.Empty as the parent Id.
        /// </summary>
        private void WriteToDeviceStorage(IArchiveNodeData _frameworkRootNodeData)
        {
            if (_frameworkRootNodeData.Children.Count > 0)
            {
                Dictionary<NodeType, NodeData> dictionary;
                foreach (ArchiveNodeData childNode in _frameworkRootNodeData.Children)
                {
                    dictionary = new Dictionary<NodeType, NodeData>();
                    WriteDictionaryToDeviveStorage(childNode, dictionary, Guid.Empty);
                }
            }
        }

        /// <summary>
        /// The converter records the node under its type in the path dictionary and returns the
        /// NodeData whose Id becomes the children's parentId. Each child gets its own copy, so
        /// siblings don't overwrite each other's entries. At a leaf the whole path goes to
        /// AddNodePath: a Customer, Site, Installation chain yields one three-entry path, so inner
        /// nodes are queued through their leaves.
        /// </summary>
        private void WriteDictionaryToDeviveStorage(ArchiveNodeData node, Dictionary<NodeType, NodeData> dictionary, Guid parentId)
        {
            NodeData nodeData = NodeDataConverter.WriteNodeDataToDictionary(dictionary, node, parentId);
            if (node.Children.Count > 0)
            {
                Dictionary<NodeType, NodeData> childDictionary;
                foreach (ArchiveNodeData childNode in node.Children)
                {
                    childDictionary = new Dictionary<NodeType, NodeData>(dictionary);
                    WriteDictionaryToDeviveStorage(childNode, childDictionary, nodeData.Id);
                }
            }
            else
            {
                AddNodePath(dictionary);
            }
        }

        
        #endregion

        /// <summary>
        /// Appends "(n)" with n counting up from 1 until the name is free. Example: with "A" and
        /// "A(1)" present, "A" and "A(1)" are taken, so "A(2)" is returned. The cap tied to
        /// children.Count ends the search, since n siblings can occupy at most n candidate names.
        /// </summary>
        private string CreateUniqueChildName(List<ArchiveNodeData> children, string childName)
        {
            string name = childName;
            int count = 1;
            while (this.Contains(children, name))
            {
                name = childName +"(" + count + ")";
                if (count > children.Count +1)
                {
                    break;
                }
                count++;
            }
            return name;
        }

        /// <summary>
        /// Uses an exact, case-sensitive comparison over every child; it returns true if any child
        /// has the name.
        /// </summary>
        private bool Contains(List<ArchiveNodeData> children, string name)
        {
            bool contains = false;
            foreach (ArchiveNodeData child in children)
            {
                if (child.Name == name)
                {
                    contains = true;
                }
            }
            return contains;
        }



        /// <summary>
        /// For each parameter group holding the ObberaID parameter, reads that device path and
        /// copies the protocol into an XML file whose path is stored in the file-path parameter.
        /// The dictionary indexers throw KeyNotFoundException if the tree description lacks the
        /// Measurement node or either parameter.
        /// </summary>
        public void CopyNodeToPc(IArchiveNode frameworkNodePc, IObberaArchiveTreeDescription treeDescriptionPc, string databaseDataFolder, IDeviceDescription deviceDescription)
        {
            string devicePath = string.Empty;
            IObberaArchiveNodeDescription obberaNodeDescription = treeDescriptionPc.ObberaArchiveNodeDescriptions[NodeType.Measurement];
            string pathTypeString = Converter.TypeToString(StringAttributeType.ObberaID);
            IStringParameterDescription pathParameterDescription = obberaNodeDescription.StringParameters.ObberaFrameworkParameters[pathTypeString];
            string customFilePathTypeString = Converter.TypeToString(StringAttributeType.ObberaFilePathOnPC);
            IStringParameterDescription customFilePathParameterDescription = obberaNodeDescription.StringParameters.ObberaFrameworkParameters[customFilePathTypeString];

            foreach (IParameterGroup pg in frameworkNodePc.ParameterGroups)
            {
                if (pg.ContainsParameter(pathParameterDescription))
                {
                    devicePath = frameworkNodePc.GetParameter(pathParameterDescription).Value;
                    Log.Info("devicePath: " + devicePath);

                    String filePath = Path.GetTempFileName();
                    // Path.GetTempFileName creates an empty file. It is deleted, and only its name
                    // is reused with an XML extension.
                    File.Delete(filePath);
                    String xmlFilePath = filePath = Path.ChangeExtension(filePath, "XML");
                    Log.Info("calling ReadProtocolFromDevice, DeviceFamily: " + deviceDescription.DeviceFamily + " DevicePath: " + devicePath + " into file " + xmlFilePath);
                    // GetTempFileName returns a rooted path, and Path.Combine returns a rooted
                    // second argument unchanged. The XML is therefore written at xmlFilePath
                    // itself, the same path stored in the parameter below.
                    ReadProtocolFromDevice(deviceDescription, devicePath, Path.Combine(databaseDataFolder, xmlFilePath));
                    frameworkNodePc.GetParameter(customFilePathParameterDescription).Value = xmlFilePath;
                }
            }
        }
    }
}
