/*
 * Holds a simulated device memory in three in-memory dictionaries keyed by Guid: customer names,
 * measuring locations and measurement protocols. Links between levels are kept by name, not by
 * key: a location stores its customer's name, and a protocol carries its location. ReadFromDevice
 * appends a fixed sample tree, and AddNodePath adds one path taken from the tree. GetRootChildren
 * and GetChildren turn the data into NodeData, matching children to parents by those names. Clear
 * empties all three maps and must run before ReadFromDevice, which only appends.
 */
using System;
using System.Collections.Generic;

using Obbera.BusinessObjects.Archive;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.BusinessObjects.Instrument.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.Base.StructureDescription;
using Obbera.DataAccess.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.DA;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces.Description;
using NodeType = Obbera.Base.StructureDescription.NodeType;

namespace ElnoRex.Obsator
{
    [DeviceStorage(DeviceType="Obsator")]
    public class ObsatorStorage : IDeviceStorage
    {
		#region Klassenspezifische Attribute/Propertys/Methoden
		// jeder Kunde hat x Mess-Orte und jeder Messort hat x-Messungen: 
		// Kunde: String: Messorte: String
		// Messort: Name, Id 
		
		// Kunden-ID; Kunden-Name
		private Dictionary<Guid, string> _customers;

		/// <summary>
		/// Maps a location Guid to a LocationDescr, whose strFolder holds the owning customer's
		/// name.
		/// </summary>
		private Dictionary<Guid, LocationDescr> _measuresites;
		/// <summary>
		/// Keyed by measurement Guid; each Protocol carries the LocationDescr it belongs to.
		/// </summary>
		private Dictionary<Guid, Protocol> _measurements;

		// Member-Variablen
		private string _strDefaultMeasurementPrefix;

    	/// <summary>
    	/// Konstruktor
    	/// </summary>
    	public ObsatorStorage(IProtocolManager protocolManager)
    	{
    		// The prefix is empty by default, so GetDefaultName yields a leading space before the
    		// start time.
    		_strDefaultMeasurementPrefix = "";
    		_customers = new Dictionary<Guid, string>();
    		_measuresites = new Dictionary<Guid, LocationDescr>();
    		_measurements = new Dictionary<Guid, Protocol>();
    	}

    	#endregion

		/// <summary>
		/// Gibt an, ob im Gerätespeicher Messdaten existieren, um z.B. NextCustomerNumber bestimmen zu können.
		/// </summary>
		public bool StoredDataExists
		{
			get { return true; }
		}

		/// <summary>
		/// Setter für den Prefix von Messungen im Device-Storage
		/// </summary>
		public string DefaultMeasurementPrefix
		{
			set { _strDefaultMeasurementPrefix = value; }
		}

    	
        #region IDeviceStorage Members

        public List<NodeData> GetRootChildren()
        {

			List<NodeData> lstKonstructor = new List<NodeData>();

			// One Customer node per entry, reusing the dictionary key as node Id so
			// GetMeasurements can later resolve the customer from a location's ParentId.
			foreach(KeyValuePair<Guid, string> kunde in _customers)
			{
				NodeData tmpNodeData = new NodeData(Converter.TypeToString(NodeType.Customer), kunde.Value);
				tmpNodeData.Id = kunde.Key;
				lstKonstructor.Add(tmpNodeData);
			}
			return lstKonstructor;
        }

    	public List<NodeData> GetChildren(NodeType parentType, NodeData parentData)
        {
			List<NodeData> lstKonstructor = new List<NodeData>();
			
			// Only Customer and MeasurementPoint parents have children here; any other type
			// returns an empty list.
			if (parentType == NodeType.Customer)
				GetMeasuresites(lstKonstructor, parentData);

			else 	if (parentType == NodeType.MeasurementPoint)
				GetMeasurements(lstKonstructor, parentData);

			return lstKonstructor;
        }

    //zum Aufruf von ReadFromDevice (also Import) zum Auffüllen des Gerätespeichers
    public void Clear()
    {
		_customers.Clear();
		_measuresites.Clear();
		_measurements.Clear();
    }

		public void WriteToDevice(IDeviceDescription deviceDescription)
        { }


    public void ReadFromDevice(IDeviceReadConfig config, IDeviceDescription deviceDescription)
        {
		// jeder Kunde hat x Mess-Orte und jeder Messort hat x-Messungen: 

				// Builds 3 customers × 4 locations × 2 measurements, giving 12 locations and 24
				// protocols with new Guids on each call. The names repeat (Kunde0..2,
				// Messort0..3), so running this twice without Clear leaves duplicate names, and
				// name-based matching would merge their children.
				for (int i = 0; i < 3;i++)
				{
					string strKunde = "Kunde" + i;
					_customers.Add(Guid.NewGuid(), strKunde);
					for( int j = 0; j < 4; j++)
					{ 
						string strLocation = "Messort" + j;
						LocationDescr locationDescr =  new LocationDescr();
						locationDescr.strFolder = strKunde;
						locationDescr.strLocation = strLocation ;
						_measuresites.Add(Guid.NewGuid(), locationDescr );
						for (int k = 0; k < 2; k++)
						{
							// End time is now. Start time is now minus k·(j+2) hours: j = 3, k = 1
							// gives a start five hours ago, and k = 0 gives start equal to end.
							Protocol protocol = new Protocol(locationDescr, DateTime.Now.AddMinutes(-k * (j + 2) * 60), DateTime.Now); // (st, et)
							_measurements.Add(Guid.NewGuid(), protocol);
						}
					} 
				}
        }



        public void AddNodePath(Dictionary<NodeType, NodeData> nodePath)
        {
        // Returns at the first missing level, so a path may add just a customer, or a customer and
        // a location. A measurement is added only when both of its parents are present.
        if (!nodePath.ContainsKey(NodeType.Customer))
			return;

        SetCustomer(nodePath);


        if (!nodePath.ContainsKey(NodeType.MeasurementPoint))
			return;

        string strLocationName = nodePath[NodeType.MeasurementPoint].Name;

        LocationDescr locationDescr = SetLocation(nodePath);

          if (nodePath.ContainsKey(NodeType.Measurement) && !_measurements.ContainsKey(nodePath[NodeType.Measurement].Id))
          {
              Protocol protocol = new Protocol(locationDescr, DateTime.Now.AddMinutes(-60), DateTime.Now);      
              // A measurement Id that is already stored keeps its existing protocol.
              _measurements.Add(nodePath[NodeType.Measurement].Id, protocol);
          }
        }


		public IArchiveNodeData Load(string strDeviceName, IObberaArchiveTreeDescription treeDescription, IArchiveNodeDescriptionData rootNodeDescription, IDeviceReadConfig config, IDeviceDescription deviceDescription)
		{
			ArchiveNodeData rootNodeData = new ArchiveNodeData(strDeviceName, rootNodeDescription);
			Clear();
			ReadFromDevice(config, deviceDescription);
			ReadAllChildren(rootNodeData, rootNodeDescription, GetRootChildren());
			return rootNodeData;
		}

		public void Store(IArchiveNodeData frameworkRootNodeData, IDeviceDescription deviceDescription)
		{
			Clear();
			foreach (ArchiveNodeData node in frameworkRootNodeData.Children)
			{
				AddNodePaths(node, new Dictionary<NodeType, NodeData>(), Guid.Empty);
			}
			WriteToDevice(deviceDescription);
		}

		public void CopyNodeToPc(IArchiveNode frameworkNodePc, IObberaArchiveTreeDescription treeDescriptionPc, string destinationFullPath, IDeviceDescription deviceDescription)
		{
			// the simulated measurements carry no protocol data to copy
		}

		private void ReadAllChildren(ArchiveNodeData parent, IArchiveNodeDescriptionData parentDescription, List<NodeData> children)
		{
			foreach (IArchiveNodeDescriptionData descr in parentDescription.AllowedChildren)
			{
				foreach (NodeData childData in children)
				{
					if (Converter.TypeToString(childData.Type) == descr.Name)
					{
						ArchiveNodeData child = NodeDataConverter.CreateArchiveNodeData(descr, childData);
						parent.Children.Add(child);
						ReadAllChildren(child, child.Description, GetChildren(childData.Type, childData));
					}
				}
			}
		}

		private void AddNodePaths(ArchiveNodeData node, Dictionary<NodeType, NodeData> nodePath, Guid parentId)
		{
			NodeData nodeData = NodeDataConverter.WriteNodeDataToDictionary(nodePath, node, parentId);
			if (node.Children.Count == 0)
			{
				AddNodePath(nodePath);
				return;
			}
			foreach (ArchiveNodeData child in node.Children)
			{
				AddNodePaths(child, new Dictionary<NodeType, NodeData>(nodePath), nodeData.Id);
			}
		}

        #endregion
    private void GetMeasuresites(List<NodeData> dic, NodeData parentData)
		{
			foreach (KeyValuePair<Guid, LocationDescr> k in _measuresites)
			{
				// Matches by customer name, so a customer lists every location whose strFolder
				// equals its name.
				if (k.Value.strFolder == parentData.Name)
				{
					NodeData nodeData = new NodeData(Converter.TypeToString(NodeType.MeasurementPoint), k.Value.strLocation); 
					nodeData.Id = k.Key;
					nodeData.ParentId = parentData.Id;
					dic.Add(nodeData);
				}
			}
         }


private void GetMeasurements(List<NodeData> dic, NodeData parentData)
        {
        // es werden die Measurements des entspr. Messorts als direkte Children zugeordnet
            foreach (KeyValuePair<Guid, Protocol> m in _measurements)
            {
                // Looks up the parent's ParentId in _customers, which throws KeyNotFoundException
                // unless that Id is a stored customer, as GetMeasuresites sets it. A protocol is
                // listed only when both its location name and its customer name match.
                if (m.Value.Location.strLocation == parentData.Name)
                {
					string strCustomer = _customers[parentData.ParentId];
                    if (strCustomer == m.Value.Location.strFolder)
					{
                    NodeData nodeData = new NodeData(Converter.TypeToString(NodeType.Measurement), GetDefaultName(m.Value.StartTime));
                    nodeData.Id = m.Key;
					// Every measurement gets the same fixed LocalFilenames value.
					nodeData.StringAttributes.Add(StringAttributeType.LocalFilenames, "123456");
					dic.Add(nodeData);
					}
				}
          }
		} 

		private void SetCustomer(Dictionary<NodeType, NodeData> nodePath)
		{
		// A customer Id that is already stored keeps its name, even if the path carries a
		// different one.
		if (!_customers.ContainsKey(nodePath[NodeType.Customer].Id))
            _customers.Add(nodePath[NodeType.Customer].Id, nodePath[NodeType.Customer].Name);
		}

		private LocationDescr SetLocation(Dictionary<NodeType, NodeData> nodePath)
		{
		// A new location takes the path's customer name as strFolder, which links it to that
		// customer in GetMeasuresites. An Id that is already known returns the stored descriptor
		// unchanged.
		if (!_measuresites.ContainsKey(nodePath[NodeType.MeasurementPoint].Id))
		{
		    // hier werden die Namen von Folder und Location vergeben
			
    		LocationDescr locationDescr = new LocationDescr();
			string strLocation = nodePath[NodeType.MeasurementPoint].Name;
    		locationDescr.strFolder = nodePath[NodeType.Customer].Name;
            locationDescr.strLocation = strLocation;

			_measuresites.Add(nodePath[NodeType.MeasurementPoint].Id, locationDescr);
	        return locationDescr;
    		}

		return _measuresites[nodePath[NodeType.MeasurementPoint].Id];
		}

		private string GetDefaultName(DateTime dtstartTime)
        {
        // DateTime.ToString() uses the current culture, so the name's format follows the PC's
        // regional settings.
        return _strDefaultMeasurementPrefix + " " + dtstartTime.ToString();
        }

		public void ReadProtocolFromDevice(IDeviceDescription deviceDescription, string deviceFilePath, string fileOnPC)
        {

        }
    }
}
