/*
 * Mirrors an instrument's stored folders, locations and measurement protocols as a Customer →
 * MeasureSite → Measurement tree for the archive framework, and writes edits back to the device.
 * Load calls ReadFromDevice to fill shared dictionaries keyed by fresh Guids, then builds the
 * framework tree recursively through GetRootChildren and GetChildren. Store clears that state and
 * walks the edited framework tree so each leaf path passes through AddNodePath, which files sites
 * into new, changed and deleted sets and queues deleted measurements; WriteToDevice then applies
 * them. CopyNodeToPc reads one protocol, found by its "|"-separated byte path, into a temporary
 * XML file.
 */
using System.Collections.Generic;
using Obbera.BusinessObjects.Instrument.Interfaces;
using ElnoRex;
using Obbera.DataAccess.Interfaces;
using NodeType = Obbera.Base.StructureDescription.NodeType;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces.Description;
using Common.Logging;
using Obbera.BusinessObjects.Measurement.Interfaces;
using System.IO;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.Framework.Archive.DA;
using Obbera.BusinessObjects.Archive;
using Obbera.Library.Measurement;
using System;
using Obbera.Base;
using Obbera.Base.StructureDescription;

namespace ElnoRex.Ixmevik
{
	[DeviceStorageAttribute(DeviceType = "Ixmevik")]
	public class IxmevikStorage : IDeviceStorage
	{
		private static readonly ILog Log = LogManager.GetCurrentClassLogger();
		
		/// <summary>
		/// Maps a generated Guid to a customer folder name; ReadFromDevice keeps folder names
		/// unique, and the Ids hold only until the next Clear.
		/// </summary>
		private Dictionary<System.Guid, string> _customers;
		/// <summary>
		/// Every known site keyed by node Id; the new, changed and deleted dictionaries below are
		/// subsets filled by SetLocation during Store and consumed by WriteToDevice.
		/// </summary>
		private Dictionary<System.Guid, LocationDescr> _measuresites;
		private Dictionary<System.Guid, LocationDescr> _newMeasuresites;
		private Dictionary<System.Guid, LocationDescr> _changedMeasuresites;
		private Dictionary<System.Guid, LocationDescr> _deletedMeasuresites;
		/// <summary>
		/// After Load this holds every protocol read from the device; after Store it holds only
		/// placeholder protocols for measurements marked deleted, which WriteToDevice removes.
		/// </summary>
		private Dictionary<System.Guid, Protocol560> _measurements;
        
		private string _strDefaultMeasurementPrefix;
		/// <summary>
		/// Display unit for refrigerant amounts, chosen in ReadFromDevice and used when
		/// GetMeasurements formats RefrigerantAmountStr.
		/// </summary>
		private Unit _unitRefrigerantAmount = Unit.Kg;

		private IProtocolManager _protocolManager;

		public IxmevikStorage(IProtocolManager protocolManager)
		{
			_protocolManager = protocolManager;
			_strDefaultMeasurementPrefix = string.Empty;
			_customers = new Dictionary<System.Guid, string>();
			_measuresites = new Dictionary<System.Guid, LocationDescr>();
			_measurements = new Dictionary<System.Guid, Protocol560>();
			_newMeasuresites = new Dictionary<System.Guid, LocationDescr>();
			_changedMeasuresites = new Dictionary<System.Guid, LocationDescr>();
			_deletedMeasuresites = new Dictionary<System.Guid, LocationDescr>();
		}

        public bool StoredDataExists { get { return true; } }

		public string DefaultMeasurementPrefix { set { _strDefaultMeasurementPrefix = value; } }

        /// <summary>
        /// One Customer node per folder, reusing the dictionary key as node Id so GetMeasurements
        /// can look the folder up again through ParentId.
        /// </summary>
        public List<NodeData> GetRootChildren()
        {
            List<NodeData> nodeCustomer = new List<NodeData>();
            foreach ( KeyValuePair<System.Guid, string> customer in _customers )
            {
                 NodeData node = new NodeData(Converter.TypeToString(NodeType.Customer), customer.Value);
                 node.Id = customer.Key;
                 nodeCustomer.Add(node);
            }
            return nodeCustomer;
        }

        /// <summary>
        /// Any other parent type, including Measurement, gets an empty list, which ends the
        /// recursion in ReadAllChildrenFromDeviceData.
        /// </summary>
        public List<NodeData> GetChildren(NodeType parentType, NodeData parentData)
        {
            List<NodeData> nodes = new List<NodeData>();
            if (parentType == NodeType.Customer)
            {
                GetMeasuresites(nodes, parentData);
            }
            else if (parentType == NodeType.MeasureSite)
            {
                GetMeasurements(nodes, parentData);
            }
            return nodes;
        }


		/// <summary>
		/// Called at the start of ReadFromDevice and Store so neither sees Ids or pending changes
		/// from the previous operation.
		/// </summary>
		private void Clear()
		{
			_customers.Clear();
			_measuresites.Clear();
			_measurements.Clear();
			_changedMeasuresites.Clear();
			_deletedMeasuresites.Clear();
			_newMeasuresites.Clear();
		}

		/// <summary>
		/// Applies pending changes in a fixed order: placeholder sites for empty customers,
		/// protocol deletions, location removals, location changes, then new locations. Relies on
		/// Store having run Clear and WriteToDeviceStorage first.
		/// </summary>
		public void WriteToDevice(IDeviceDescription deviceDescription)
		{
            Ixmevik device = (Ixmevik)deviceDescription.Device;
            LocationDescr location;
			foreach (KeyValuePair<System.Guid, string> kvp in _customers)
			{
				if (!HasMesasuresites(kvp.Value))
				{
					// this is only done to store dummy values for customer number (folder) without a measurement
					location = new LocationDescr();
					location.strFolder = kvp.Value;
                    location.strLocation = "S01";
					_newMeasuresites.Add(System.Guid.NewGuid(), location);
				}
			}

            // remove all measurements
            foreach ( KeyValuePair<System.Guid, Protocol560> kvp in _measurements )
            {
                // At this point _measurements holds only deletion placeholders, each carrying the
                // byte path ID parsed in AddNodePath.
                device.DeleteProtocol(kvp.Value);
            }

            // remove all measurement sites (locations), also those that are not needed any more
            string[] strdeletelocations = new string[_deletedMeasuresites.Count];
            int iCounter = 0;
            foreach ( KeyValuePair<System.Guid, LocationDescr> kvp in _deletedMeasuresites )
            {
                // Each location is passed as folder, backslash, location; e.g. folder "C01" and
                // location "S03" give "C01\S03".
                strdeletelocations[iCounter] = kvp.Value.strFolder + "\\" + kvp.Value.strLocation;
                ++iCounter;
            }
            // Called even when no site is deleted, with an empty array.
            device.RemoveLocations(strdeletelocations);

            foreach (KeyValuePair<System.Guid, LocationDescr> kvp in _changedMeasuresites)
            {
                device.ChangeLocation(kvp.Value);
            }
            
            // New sites include those marked new in the tree and the placeholders added at the
            // start of this method.
            LocationDescr[] locations = new LocationDescr[_newMeasuresites.Count];
            iCounter = 0;
            foreach ( KeyValuePair<System.Guid, LocationDescr> kvp in _newMeasuresites )
            {
                locations[iCounter] = kvp.Value;
                ++iCounter;
            }
            device.LoadLocations(locations);
		}    
		
		/// <summary>
		/// Rebuilds the in-memory tree from the device: unit choice first, then protocols, then
		/// bare locations, then a fixed set of default locations, each step skipping
		/// folder/location pairs already present.
		/// </summary>
		public void ReadFromDevice(IDeviceReadConfig config, IDeviceDescription deviceDescription)
		{
			// per default Ixmevik displays the unit as "kg"
			_unitRefrigerantAmount = Unit.Kg;
			string strPrefRefr = config.PreferedRefrigerant;
			// Maps config values "0" to "3" to kg, oz, cu ft and lb; any other value keeps the kg
			// default set above.
			switch (strPrefRefr)
			{
				case "0":
					_unitRefrigerantAmount = Unit.Kg;
					break;
				case "1":
					_unitRefrigerantAmount = Unit.Oz;
					break;
				case "2":
					_unitRefrigerantAmount = Unit.cu_ft;
					break;
				case "3":
					_unitRefrigerantAmount = Unit.Lb;
					break;
			}

			Ixmevik device = (Ixmevik)deviceDescription.Device;
			Clear();
			LocationDescr[] locations = device.GetAllLocations();
			List<Protocol560> protocols = device.GetAllProtocols();
			// A protocol with an unseen folder adds customer, site and measurement; a known folder
			// adds the site only when Contains finds no same folder/location pair. Every protocol
			// becomes a measurement, so two protocols at one site give one site with two
			// measurements.
			foreach (Protocol560 protocol in protocols)
			{
				if (!_customers.ContainsValue(protocol.Location.strFolder))
				{
					_customers.Add(System.Guid.NewGuid(), protocol.Location.strFolder);
					_measuresites.Add(System.Guid.NewGuid(), protocol.Location);
					_measurements.Add(System.Guid.NewGuid(), protocol);
				}
				else
				{
					if (!Contains(protocol.Location))
					{
						_measuresites.Add(System.Guid.NewGuid(), protocol.Location);
						_measurements.Add(System.Guid.NewGuid(), protocol);
					}
					else
					{
						_measurements.Add(System.Guid.NewGuid(), protocol);
					}
				}
			}
			// Locations without protocols still become sites, so folders with no measurements
			// appear in the tree.
			foreach (LocationDescr location in locations)
			{
				if (!_customers.ContainsValue(location.strFolder))
				{
					_customers.Add(System.Guid.NewGuid(), location.strFolder);
					_measuresites.Add(System.Guid.NewGuid(), location);
				}
				else
				{
					if (!Contains(location))
					{
						_measuresites.Add(System.Guid.NewGuid(), location);
					}
				}
			}

			// Ensures the 25 pairs C01..C05 × S01..S05 exist; e.g. i = 2, j = 4 gives folder "C02"
			// and location "S04", added only if missing.
			for (int i = 1; i <= 5; i++)
			{
				string folder = "C0" + i.ToString();
				for (int j = 1; j <= 5; j++)
				{
					string strmslocation = "S0" + j.ToString();
					LocationDescr strLocation = new LocationDescr();
					strLocation.strFolder = folder;
					strLocation.strLocation = strmslocation;

					if (!_customers.ContainsValue(strLocation.strFolder))
					{
						_customers.Add(System.Guid.NewGuid(), strLocation.strFolder);
						_measuresites.Add(System.Guid.NewGuid(), strLocation);
					}
					else
					{
						if (!Contains(strLocation))
						{
							_measuresites.Add(System.Guid.NewGuid(), strLocation);
						}
					}
				}
			}
		}
        
		/// <summary>
		/// Called once per leaf path from WriteDictionaryToDeviveStorage; a path without a Customer
		/// entry is ignored, and a Measurement entry matters only when it is marked deleted.
		/// </summary>
		public void AddNodePath(Dictionary<NodeType, NodeData> nodePath)
		{
			if (nodePath.ContainsKey(NodeType.Customer))
			{
				SetCustomer(nodePath);
				if (nodePath.ContainsKey(NodeType.MeasureSite))
				{
					string strLocationName = nodePath[NodeType.MeasureSite].Name;
					SetLocation(nodePath);
					if (nodePath.ContainsKey(NodeType.Measurement))
					{
						if (nodePath[NodeType.Measurement].IsDeleted())
						{
							foreach (KeyValuePair<StringAttributeType, string> pair in nodePath[NodeType.Measurement].StringAttributes)
							{
								if (pair.Key == StringAttributeType.MeasurementPath)
								{
									Log.Info("measurement to be deleted " + pair.Value);
									// a valid path looks like this: "3|1|242|4"
									string[] strNumbers = pair.Value.Split('|');
									// byte.Parse throws for any part that is not a whole number
									// from 0 to 255.
									byte[] bNumbers = new byte[strNumbers.Length];
									for (int i = 0; i < strNumbers.Length; ++i)
									{
										bNumbers[i] = byte.Parse(strNumbers[i]);
									}
									// The placeholder carries the parsed path as ID; its empty
									// location and current times are not taken from the node.
									Protocol560 deleteProtocol = new Protocol560(new LocationDescr(), DateTime.Now, DateTime.Now);
									deleteProtocol.ID = bNumbers;
									// Keyed by the measurement node Id; Dictionary.Add throws if
									// the same Id is queued twice.
									_measurements.Add(nodePath[NodeType.Measurement].Id, deleteProtocol);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Lists sites whose folder equals the customer node's name, copying refrigerant, address
		/// and altitude into attributes; ParentId links each site to the customer node.
		/// </summary>
		private void GetMeasuresites(List<NodeData> dic, NodeData parentData)
		{
			foreach (KeyValuePair<System.Guid, LocationDescr> kvp in _measuresites)
			{
				if (kvp.Value.strFolder == parentData.Name)
				{
					NodeData data = new NodeData(Converter.TypeToString(NodeType.MeasureSite), kvp.Value.strLocation);
					data.Id = kvp.Key;
					data.ParentId = parentData.Id;
                    data.StringAttributes.Add(StringAttributeType.Refrigerant, kvp.Value.Refrigerant);
                    data.StringAttributes.Add(StringAttributeType.StreetAddress, kvp.Value.strRoad.ToString());
                    data.StringAttributes.Add(StringAttributeType.City, kvp.Value.strCity.ToString());
                    data.StringAttributes.Add(StringAttributeType.PostalCode, kvp.Value.strZIP.ToString());
                    data.FloatAttributes.Add(FloatAttributeType.Altitude, kvp.Value.Altitude);
					dic.Add(data);
				}
			}
		}
		
		/// <summary>
		/// Matches by location name, then confirms the folder through the parent's ParentId,
		/// because one location name can occur under several folders. parentData.ParentId must be a
		/// _customers key, otherwise the indexer throws KeyNotFoundException.
		/// </summary>
		private void GetMeasurements(List<NodeData> dic, NodeData parentData)
		{
			foreach ( KeyValuePair<System.Guid, Protocol560> kvp in _measurements )
			{
				if ( kvp.Value.Location.strLocation == parentData.Name )
				{
					string folder = _customers[parentData.ParentId];
					if ( folder == kvp.Value.Location.strFolder )
					{
                        NodeData data;
                        data = new NodeData(Converter.TypeToString(NodeType.Measurement), GetDefaultName(kvp.Value.Type, kvp.Value.StartTime));
                        data.UseUniqueName = true;
						data.Id = kvp.Key;
						data.ParentId = parentData.Id;

						data.StringAttributes.Add(StringAttributeType.InstrumentType, "obbera 556/560");
						data.DateTimeAttributes.Add(DateTimeAttributeType.EndTime, kvp.Value.EndTime);
						data.DateTimeAttributes.Add(DateTimeAttributeType.StartTime, kvp.Value.StartTime);
						data.StringAttributes.Add(StringAttributeType.Refrigerant, kvp.Value.Refrigerant);
						// Filling amounts stay positive, collecting amounts become negative, and
						// every other type records 0.
						float fRefrAmount = 0.0f;
						switch (kvp.Value.Type)
						{
							case 0x138E:	// filling
								fRefrAmount = kvp.Value.RefrigerantAmount;
								break;
							case 0x138F:	// collecting
								fRefrAmount = - kvp.Value.RefrigerantAmount;
								break;
						}
						data.FloatAttributes.Add(FloatAttributeType.RefrigerantAmount, fRefrAmount);

                        // Converts the signed amount to the display unit and formats it with two
                        // decimals plus the localized unit name.
                        data.StringAttributes.Add(StringAttributeType.RefrigerantAmountStr, UnitConversion.ISOToUser(fRefrAmount, _unitRefrigerantAmount).ToString("F2") + " " + UnitName.GetLocalizedName(_unitRefrigerantAmount));

						TimeSpan measureSpan = kvp.Value.EndTime - kvp.Value.StartTime;
                        // Joins the ID bytes with "|", e.g. {3, 1, 242, 4} becomes "3|1|242|4",
                        // the format AddNodePath and ReadProtocolFromDevice parse back.
                        byte[] bArrayID = (byte [])kvp.Value.ID;
                        string strIDString = string.Empty;
						for(int i = 0; i < bArrayID.Length; ++i)
						{
							if(i>0)
							{
								strIDString += "|";
							}
							strIDString += bArrayID[i];
						}
						data.StringAttributes.Add(StringAttributeType.MeasurementDuration, TimeSpanConverter.ToStringHHMMSS(measureSpan));
						data.StringAttributes.Add(StringAttributeType.MeasurementPath, strIDString);
						dic.Add(data);
					}
				}
			}
		}

		/// <summary>
		/// Adds the customer only the first time its node Id is seen, so several leaf paths under
		/// one customer register it once.
		/// </summary>
		private void SetCustomer(Dictionary<NodeType, NodeData> nodePath)
		{
			if (!_customers.ContainsKey(nodePath[NodeType.Customer].Id))
			{
				_customers.Add(nodePath[NodeType.Customer].Id, nodePath[NodeType.Customer].Name);
			}
		}

		/// <summary>
		/// Builds the site from the node's attributes only on first sight of its Id and files it in
		/// at most one of the new, changed or deleted sets, tested in that order. The attribute
		/// indexers throw if Refrigerant, StreetAddress, PostalCode, City or Altitude is missing
		/// from the node.
		/// </summary>
		private LocationDescr SetLocation(Dictionary<NodeType, NodeData> nodePath)
		{
			if (!_measuresites.ContainsKey(nodePath[NodeType.MeasureSite].Id))
			{
				LocationDescr location = new LocationDescr();
				string strLocationName = nodePath[NodeType.MeasureSite].Name;
				location.strFolder = nodePath[NodeType.Customer].Name;
				location.strLocation = strLocationName;
                location.Refrigerant = nodePath[NodeType.MeasureSite].StringAttributes[StringAttributeType.Refrigerant];
                location.strRoad = nodePath[NodeType.MeasureSite].StringAttributes[StringAttributeType.StreetAddress];
                location.strZIP = nodePath[NodeType.MeasureSite].StringAttributes[StringAttributeType.PostalCode];
                location.strCity = nodePath[NodeType.MeasureSite].StringAttributes[StringAttributeType.City];
                location.Altitude = nodePath[NodeType.MeasureSite].FloatAttributes[FloatAttributeType.Altitude];
				_measuresites.Add(nodePath[NodeType.MeasureSite].Id, location);
				if (nodePath[NodeType.MeasureSite].IsNew())
				{
					_newMeasuresites.Add(nodePath[NodeType.MeasureSite].Id, location);
				}
				else if (nodePath[NodeType.MeasureSite].IsChanged())
				{
					_changedMeasuresites.Add(nodePath[NodeType.MeasureSite].Id, location);
				}
				else if (nodePath[NodeType.MeasureSite].IsDeleted())
				{
					_deletedMeasuresites.Add(nodePath[NodeType.MeasureSite].Id, location);
				}
				return location;
			}
			return _measuresites[nodePath[NodeType.MeasureSite].Id];
		}

		/// <summary>
		/// Prefixes the start time, in the current culture's "G" format, with a localized type
		/// label; an unlisted type gives the number and the default DateTime text instead.
		/// </summary>
		private string GetDefaultName(int iType, System.DateTime dtstartTime)
		{
			string strdate = dtstartTime.ToString("G", System.Globalization.DateTimeFormatInfo.CurrentInfo);
			System.Resources.ResourceManager rm = new System.Resources.ResourceManager("ElnoRex.Ixmevik.ElnoRex.Ixmevik", GetType().Assembly);
			switch(iType)
			{
					case 0x1388:
						return (Localize.GetText(rm, "Translate.MeasType.5000") + " " + strdate);
					case 0x1389:
						return (Localize.GetText(rm, "Translate.MeasType.5001") + " " + strdate);
					case 0x138a:
						return (Localize.GetText(rm, "Translate.MeasType.5002") + " " + strdate);
					case 0x138b:
						return (Localize.GetText(rm, "Translate.MeasType.5003") + " " + strdate);
					case 0x138c:
						return (Localize.GetText(rm, "Translate.MeasType.5004") + " " + strdate);
					case 0x138d:
						return (Localize.GetText(rm, "Translate.MeasType.5005") + " " + strdate);
					case 0x138E:
						return (Localize.GetText(rm, "Translate.MeasType.5006") + " " + strdate);
					case 0x138F:
						return (Localize.GetText(rm, "Translate.MeasType.5007") + " " + strdate);
					case 0x1390:
						return (Localize.GetText(rm, "Translate.MeasType.5008") + " " + strdate);
					case 0x1391:
						return (Localize.GetText(rm, "Translate.MeasType.5009") + " " + strdate);
					case 0x1392:
						return (Localize.GetText(rm, "Translate.MeasType.5010") + " " + strdate);
					case 0x1393:
						return (Localize.GetText(rm, "Translate.MeasType.5011") + " " + strdate);
					default:
						return (iType.ToString() + " " + dtstartTime.ToString());

			}

		}

		/// <summary>
		/// Site identity here is the folder/location pair rather than the Guid key, found by a
		/// linear scan.
		/// </summary>
		private bool Contains(LocationDescr loc)
		{
			bool result = false;
			foreach (KeyValuePair<System.Guid, LocationDescr> kvp in _measuresites)
			{
				if(kvp.Value.strFolder == loc.strFolder &&
					kvp.Value.strLocation == loc.strLocation)
				{
					result = true;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// True when any site belongs to the folder, including sites queued for deletion.
		/// </summary>
		private bool HasMesasuresites(string customer)
		{
			bool result = false;
			foreach (KeyValuePair<System.Guid, LocationDescr> kvp in _measuresites)
			{
				if (kvp.Value.strFolder == customer)
				{
					result = true;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// SaveAsXml writes whatever ReadProtocol left in _protocolManager.Protocol, so the read
		/// has to come first.
		/// </summary>
		public void ReadProtocolFromDevice(IDeviceDescription deviceDescription, string deviceFilePath, string fileOnPC)
		{
			Log.Info("ReadProtocolFromDevice fileOnDevice: " + deviceFilePath  + " fileOnPC: " + fileOnPC);
			Ixmevik device = (Ixmevik)deviceDescription.Device;
			
			string[] pathArray = deviceFilePath.Split('|');
			byte[] pathNumbers = new byte[pathArray.Length];
			for ( int i = 0; i < pathArray.Length; ++i )
			{
				pathNumbers[i] = byte.Parse( pathArray[i] );
			}
			device.ReadProtocol( pathNumbers, _protocolManager.Protocol);
			_protocolManager.SaveAsXml( fileOnPC );
		}

		/// <summary>
		/// Device data is read fully into the dictionaries before the framework tree is built from
		/// them.
		/// </summary>
		public IArchiveNodeData Load(string strDeviceName, IObberaArchiveTreeDescription treeDescription, IArchiveNodeDescriptionData rootNodeDescription, IDeviceReadConfig config, IDeviceDescription deviceDescription)
		{
			ArchiveNodeData _frameworkRootNodeData = new ArchiveNodeData(strDeviceName, rootNodeDescription);
			ReadFromDevice(config, deviceDescription);
			ReadAllChildrenFromDeviceData(_frameworkRootNodeData, rootNodeDescription, GetRootChildren());
			return _frameworkRootNodeData;
		}

		/// <summary>
		/// Clear runs first so the dictionaries hold only what the edited framework tree describes
		/// when WriteToDevice runs.
		/// </summary>
		public void Store(IArchiveNodeData frameworkRootNodeData, IDeviceDescription deviceDescription)
		{
			Clear();
			WriteToDeviceStorage( frameworkRootNodeData );

			// Write data to device
			WriteToDevice(deviceDescription);
		}

		/// <summary>
		/// For each allowed child description, converts the matching NodeData entries, recurses
		/// through GetChildren, and appends them after the inner loop, so unique names are checked
		/// only against siblings of the same description.
		/// </summary>
		private void ReadAllChildrenFromDeviceData(ArchiveNodeData parent, IArchiveNodeDescriptionData parentDescription, List<NodeData> dic)
		{
			// Read children objects
			foreach (IArchiveNodeDescriptionData descr in parentDescription.AllowedChildren)
			{
				List<ArchiveNodeData> currentNodes = new List<ArchiveNodeData>();
				foreach (NodeData childData in dic)
				{
					if (Converter.TypeToString(childData.Type) == descr.Name)
					{
						if (childData.UseUniqueName)
						{
							// this is necessary if two measurements have the same creation time stamp and are therefor identical
							childData.Name = CreateUniqueChildName(currentNodes, childData.Name);
						}
						ArchiveNodeData frameworkChildData = NodeDataConverter.CreateArchiveNodeData(descr, childData);
						currentNodes.Add(frameworkChildData);
						ReadAllChildrenFromDeviceData(frameworkChildData, frameworkChildData.Description, GetChildren(childData.Type, childData));
					}
				}
				parent.Children.AddRange(currentNodes);
			}
		}

		#region Write to device storage

		private void WriteToDeviceStorage(IArchiveNodeData _frameworkRootNodeData)
		{
			if (_frameworkRootNodeData.Children.Count > 0)
			{
				foreach (ArchiveNodeData node in _frameworkRootNodeData.Children)
				{
					Dictionary<NodeType, NodeData> dic = new Dictionary<NodeType, NodeData>();
					// Each top-level child starts its own path dictionary keyed by node type.
					WriteDictionaryToDeviveStorage(node, dic, System.Guid.Empty);
				}
			}
		}

		/// <summary>
		/// Adds this node to the path, then gives each child its own copy so sibling branches do
		/// not overwrite each other's entries. Only a leaf sends its path to AddNodePath, so a
		/// customer without sites is registered through a path holding just the Customer entry.
		/// </summary>
		private void WriteDictionaryToDeviveStorage(ArchiveNodeData node, Dictionary<NodeType, NodeData> dictionary, System.Guid parentId)
		{
			NodeData nodeData = NodeDataConverter.WriteNodeDataToDictionary(dictionary, node, parentId);
			if (node.Children.Count > 0)
			{
				foreach (ArchiveNodeData _node in node.Children)
				{
					Dictionary<NodeType, NodeData> newDic = new Dictionary<NodeType, NodeData>(dictionary);
					WriteDictionaryToDeviveStorage(_node, newDic, nodeData.Id);
				}
			}
			else
			{
				AddNodePath(dictionary);
			}
		}

		/// <summary>
		/// Appends "(n)" until the name is free; e.g. with "A" and "A(1)" taken, "A(2)" is
		/// returned. With n siblings, at most n of "A(1)".."A(n+1)" can be taken, so a free name is
		/// found before the counter bound ends the loop.
		/// </summary>
		private string CreateUniqueChildName(List<ArchiveNodeData> children, string childName)
		{
			string testName = childName;
			int nameCounter = 1;
			while (Contains(children, testName))
			{
				testName = childName + "(" + nameCounter.ToString() + ")";
				if (nameCounter > children.Count + 1)
				{
					break;
				}
				nameCounter++;
			}
			return testName;
		}

		/// <summary>
		/// Compares names exactly and scans the whole list.
		/// </summary>
		private bool Contains(List<ArchiveNodeData> children, string name)
		{
			bool contained = false;
			foreach (ArchiveNodeData node in children)
			{
				if (node.Name == name)
				{
					contained = true;
				}
			}
			return contained;
		}

		#endregion

		/// <summary>
		/// For each parameter group holding the measurement path, reads that protocol from the
		/// device into an XML file and stores the file's path in the node's FileName parameter.
		/// </summary>
		public void CopyNodeToPc(IArchiveNode frameworkNodePc, IObberaArchiveTreeDescription treeDescriptionPc, string databaseDataFolder, IDeviceDescription deviceDescription)
		{
			string devicePath = string.Empty;
			IObberaArchiveNodeDescription descriptionMeasurementPc = treeDescriptionPc.ObberaArchiveNodeDescriptions[NodeType.Measurement];
			string strDevicePath = Converter.TypeToString(StringAttributeType.MeasurementPath);
			IStringParameterDescription deviceParamDescriptionPath = descriptionMeasurementPc.StringParameters.ObberaFrameworkParameters[strDevicePath];
			string strFileName = Converter.TypeToString(StringAttributeType.FileName);
			IStringParameterDescription fileNameParamDescription = descriptionMeasurementPc.StringParameters.ObberaFrameworkParameters[strFileName];
			foreach (IParameterGroup group in frameworkNodePc.ParameterGroups)
			{
				if (group.ContainsParameter(deviceParamDescriptionPath))
				{
					devicePath = frameworkNodePc.GetParameter(deviceParamDescriptionPath).Value;
					Log.Info("devicePath: " + devicePath);
					// GetTempFileName creates an empty file; it is deleted so only its unique name
					// is reused, with the extension changed to XML.
					string strTmpPath = Path.GetTempFileName();
					File.Delete(strTmpPath);
					string fileOnPC = Path.ChangeExtension(strTmpPath, "XML");
					Log.Info("calling ReadProtocolFromDevice, DeviceFamily: " + deviceDescription.DeviceFamily + " DevicePath: " + devicePath + " into file " + fileOnPC);
					ReadProtocolFromDevice(deviceDescription, devicePath, fileOnPC);
					File.Delete(strTmpPath);
					// The XML file is kept so the node's FileName parameter can point at it.
					frameworkNodePc.GetParameter(fileNameParamDescription).Value = fileOnPC;
				}
			}
		}
	}
}
