using System.Collections.Generic;
using System;
using System.IO;
using Common.Logging;
using Obbera.BusinessObjects.Archive;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.BusinessObjects.Instrument.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.DA;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces.Description;
using Obbera.Base.StructureDescription;
using Obbera.DataAccess.Interfaces;
using NodeType = Obbera.Base.StructureDescription.NodeType;
using ElnoRex.Interfaces;
using NValidate.Framework;

namespace ElnoRex.Soldalin
{
	/// <summary>
	/// Device store for a Obbera 835.
	/// </summary>
	[DeviceStorage(DeviceType = "Soldalin")]
	public class SoldalinStorage : IDeviceStorage
	{
		/// <summary>
		/// The logger object.
		/// </summary>
		protected static readonly ILog Log = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Indicates that the archive must be complitly erased before writing to the device.
		/// </summary>
		private const bool EraseBeforeWrite = true;

		#region Properties

		/// <summary>
		/// Tree description used for the archive tree.
		/// </summary>
		protected IObberaArchiveTreeDescription ObberaArchiveTreeDescription
		{
			get; set;
		}

		/// <summary>
		/// Structure description of the Device.
		/// </summary>
		protected IStructureDescription DeviceDescription
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the protocol manager.
		/// </summary>
		/// <value>The protocol manager.</value>
		public IProtocolManager ProtocolManager { get; set; }

		#endregion

		#region constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="SoldalinStorage"/> class.
		/// </summary>
		/// <param name="protocolManager">The protocol manager.</param>
		public SoldalinStorage(IProtocolManager protocolManager)
		{
			this.ProtocolManager = protocolManager;

			this.ObberaArchiveTreeDescription = null;
		}
		#endregion

		#region GetDeviceData

		/// <summary>
		/// Gets a value indicating whether storage exists (the default is true).
		/// Will be used to check, if this device has measurements or is only a storage medium.
		/// </summary>
		public virtual bool StoredDataExists
		{
			get { return true; }
		}

		/// <summary>
		/// Gets or sets the default measurement prefix.
		/// </summary>
		/// <value>The default measurement prefix.</value>
		public string DefaultMeasurementPrefix
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the children of the root node.
		/// </summary>
		/// <returns>Nodes</returns>
		public virtual List<NodeData> GetRootChildren()
		{
			return null;
		}

		/// <summary>
		/// Gets the children of a particular node.
		/// </summary>
		/// <param name="parentType">Type of the parent.</param>
		/// <param name="parentData">Parent Data.</param>
		/// <returns>Children List</returns>
		public virtual List<NodeData> GetChildren(NodeType parentType, NodeData parentData)
		{
			return null;
		}

		/// <summary>
		/// Adds the node path.
		/// </summary>
		/// <param name="nodePath">Node path.</param>
		public virtual void AddNodePath(Dictionary<NodeType, NodeData> nodePath)
		{
		}

		/// <summary>
		/// Loads the archive.
		/// </summary>
		/// <param name="strDeviceName">Device name</param>
		/// <param name="treeDescription">Tree description</param>
		/// <param name="rootNodeDescription">Root node description</param>
		/// <param name="config">Configuration</param>
		/// <param name="deviceDescription">Device description</param>
		/// <returns>Archive node data</returns>
		public virtual IArchiveNodeData Load(
			string strDeviceName,
			IObberaArchiveTreeDescription treeDescription,
			IArchiveNodeDescriptionData rootNodeDescription,
			IDeviceReadConfig config,
			IDeviceDescription deviceDescription)
		{
			if (deviceDescription.DeviceType == ElnoRex.Interfaces.DeviceType.soldalin_Simulation)
			{
				Log.Info("T835Storage.Load from simulation device " + strDeviceName);
				SoldalinSimulationStorage simStorage = new SoldalinSimulationStorage(this.ProtocolManager);
				return simStorage.Load(strDeviceName, treeDescription, rootNodeDescription, config, deviceDescription);
			}
			else
			{
				Log.Info("T835Storage.Load from device " + strDeviceName);

				this.ObberaArchiveTreeDescription = treeDescription;
				// type cast the driver class and read the db from the device
				Soldalin driver = deviceDescription.Device as Soldalin;

				//create the root node data
				var rootTreeNodeData = new ArchiveNodeData(deviceDescription.DeviceName, rootNodeDescription);

				//get node descriptions for the config road
				var folderNodeDescriptionData = treeDescription.ObberaArchiveNodeDescriptions[NodeType.Folder].FrameworkNodeDescription.Data;
				var measurementNodeDescriptionData = treeDescription.ObberaArchiveNodeDescriptions[NodeType.Measurement].FrameworkNodeDescription.Data;

				// Create the device data and attach any children.
				Log.Info("T835Storage.Load: reading archive");
				T835MeasPoints measPoints = driver.ReadDeviceStore();

				if (measPoints == null)
				{
					Log.Info("T835Storage.Load: no measure points found, returning just the root node.");
					return rootTreeNodeData;
				}

				Log.InfoFormat("T835Storage.Load: {0} measure points found", measPoints.MeasurePoints.Count);

				foreach (var measpoint in measPoints.MeasurePoints)
				{
					Log.Info("T835Storage.Load: reading measure point " + measpoint.Name);
					var measpointNode = new ArchiveNodeData(measpoint.Name, folderNodeDescriptionData);
					Guid cur_guid = Guid.NewGuid();
					string cur_guid_str = cur_guid.ToString();
					treeDescription.SetStringValueToNodeData(measpointNode, StringAttributeType.Guid, cur_guid_str);
					measpoint.Guid = cur_guid_str;

					Log.InfoFormat("T835Storage.Load: reading {0} protocols from point {1}", measpoint.Protocols.Count, measpoint.Name);
					foreach (var prot in measpoint.Protocols)
					{
						var protNode = new ArchiveNodeData(prot.MeasurementStart.ToString(), measurementNodeDescriptionData);
						var protocolStorage = new GenericStructToNodeConverter<T835MeasProtocol>(this.ObberaArchiveTreeDescription);
						protocolStorage.ConvertDriverClass2NodeData(ref protNode, prot);
						cur_guid = Guid.NewGuid();
						cur_guid_str = cur_guid.ToString();
						treeDescription.SetStringValueToNodeData(protNode, StringAttributeType.MeasurementFile, cur_guid_str);
						prot.ID = cur_guid_str;
						protNode.Modification = ModificationData.New;
						protNode.IsRemoveSupported = false;
						measpointNode.Children.Add(protNode);
					}

					measpointNode.Modification = ModificationData.New;
					rootTreeNodeData.Children.Add(measpointNode);
				}

				rootTreeNodeData.Modification = ModificationData.New;
				this.ObberaArchiveTreeDescription = treeDescription;
				return rootTreeNodeData;
			}
		}
		#endregion

		#region Store
		/// <summary>
		/// Stores the archive to a device.
		/// </summary>
		/// <param name="frameworkRootNodeData">Framework root node data</param>
		/// <param name="deviceDescription">Device description</param>
		public virtual void Store(IArchiveNodeData frameworkRootNodeData, IDeviceDescription deviceDescription)
		{
			Demand.That(frameworkRootNodeData, "frameworkRootNodeData").IsNotNull();
			Demand.That(deviceDescription, "deviceDescription").IsNotNull();

			this.DeviceDescription = deviceDescription.StorageStructure;

			if (deviceDescription.DeviceType == ElnoRex.Interfaces.DeviceType.soldalin_Simulation)
			{
				Log.Info("T835Storage.Store to simulation device");
				SoldalinSimulationStorage simStorage = new SoldalinSimulationStorage(this.ProtocolManager);
				simStorage.Store(frameworkRootNodeData, deviceDescription);
				return;
			}
			// type cast the driver class and read the db from the device
			ElnoRex.Soldalin.Soldalin driver = deviceDescription.Device as ElnoRex.Soldalin.Soldalin;
			T835MeasPoints measpoints = driver.MeasPoints;
			Log.Info("T835Storage.Store to device with snr " + driver.SerialNumber);

			// We need a few variables
			T835DeviceSettings settings = new T835DeviceSettings();
			settings.ReadFromDevice(driver.InternalDevice);

			// Create the storage converter
			var protocolStorage = new GenericStructToNodeConverter<T835MeasProtocol>(this.ObberaArchiveTreeDescription);

			foreach (IArchiveNodeData nodedata in frameworkRootNodeData.Children)
			{
				if (nodedata.Modification == ModificationData.Deleted)
				{
					Log.Info("T835Storage.Store: deleting protocol " + nodedata.Name);
					var id = this.ObberaArchiveTreeDescription.GetStringValue(nodedata as ArchiveNodeData, StringAttributeType.Guid);
					measpoints.Delete(driver.InternalDevice, id);
				}
			}

			foreach (IArchiveNodeData nodedata in frameworkRootNodeData.Children)
			{
				var currguid = this.ObberaArchiveTreeDescription.GetStringValue(nodedata as ArchiveNodeData, StringAttributeType.Guid);
				// index of the measpoint in driver instance
				var index = measpoints.FindPointIndexByGUID(currguid);
				var currmp = measpoints.FindPointByGUID(currguid);

				// need to add a new MeasPoint here
				if (nodedata.Modification == ModificationData.New
					|| nodedata.Modification == ModificationData.Changed)
				{
					if (currmp == null)
					{
						Log.Info("T835Storage.Store: inserting measure point " + nodedata.Name);
						currmp = new T835MeasPoint();
						currmp.Name = nodedata.Name;
						currmp.Language = settings.Language;
						currmp.WriteToDevice(999, driver.InternalDevice, true);
						measpoints.MeasurePoints.Add(currmp);
					}
					else
					{
						Log.Info("T835Storage.Store: updating measure point " + nodedata.Name);
						currmp.Name = nodedata.Name;
						currmp.Language = settings.Language;
						currmp.WriteToDevice(index, driver.InternalDevice, false);
					}
				}
			}
		}

		/// <summary>
		/// Copies the node to pc.
		/// </summary>
		/// <param name="frameworkNodePc">Framework node PC.</param>
		/// <param name="treeDescriptionPc">Tree description PC.</param>
		/// <param name="databaseDataFolder">The database data folder.</param>
		/// <param name="deviceDescription">The device description used in case of self copy.</param>
		public virtual void CopyNodeToPc(
			IArchiveNode frameworkNodePc,
			IObberaArchiveTreeDescription treeDescriptionPc,
			String databaseDataFolder,
			IDeviceDescription deviceDescription)
		{
			Demand.That(frameworkNodePc, "frameworkNodePc").IsNotNull();
			Demand.That(treeDescriptionPc, "treeDescriptionPc").IsNotNull();

			Log.Info("T835.CopyNodeToPc");
			IStringParameterDescription parGuid = null;
			IStringParameterDescription parFile = null;
			Soldalin device = null;

			if (deviceDescription != null)
			{
				device = deviceDescription.Device as Soldalin;
			}
			NodeType nodeType = treeDescriptionPc.GetNodeType(frameworkNodePc);

			if (treeDescriptionPc.ObberaArchiveNodeDescriptions.ContainsKey(nodeType))
			{
				string parNameGuid = Converter.TypeToString(StringAttributeType.MeasurementGuid);

				var parDescription = treeDescriptionPc.ObberaArchiveNodeDescriptions[nodeType];
				if (parDescription.StringParameters.ObberaFrameworkParameters.ContainsKey(parNameGuid))
				{
					parGuid =
					  (IStringParameterDescription)
					  parDescription.StringParameters.ObberaFrameworkParameters[parNameGuid];
				}

				string parNameFile = Converter.TypeToString(StringAttributeType.MeasurementFile);
				if (parDescription.StringParameters.ObberaFrameworkParameters.ContainsKey(parNameFile))
				{
					parFile = (IStringParameterDescription)parDescription.StringParameters.ObberaFrameworkParameters[parNameFile];
				}
			}
			else
			{
				Log.WarnFormat("T835.CopyNodeToPc: Incompatible nodetype {0}", nodeType);
			}

			if (parFile != null && frameworkNodePc.ContainsParameter(parFile))
			{
				string measurementPath = Path.GetTempFileName();
				File.Delete(measurementPath);
				string guidExtensionExistingMeasurement = measurementPath
				  = Path.ChangeExtension(measurementPath, "XML");

				string strGuidOrPath = string.Empty;

				try
				{
					strGuidOrPath = treeDescriptionPc.GetStringValue(frameworkNodePc.Data as ArchiveNodeData, StringAttributeType.MeasurementFile);
				}
				catch (Exception ex)
				{
					Log.ErrorFormat("T835.CopyNodeToPc: can't get out attribute StringAttributeType.MeasurementFile, {0}", ex.Message);
				}

				if (!(string.IsNullOrEmpty(strGuidOrPath))
				  && strGuidOrPath.ToUpperInvariant().StartsWith(databaseDataFolder.ToUpperInvariant()))
				{
					CopyFileToNewNode(strGuidOrPath, guidExtensionExistingMeasurement);
					if (File.Exists(guidExtensionExistingMeasurement))
					{
						frameworkNodePc.GetParameter(parFile).Value = guidExtensionExistingMeasurement;
						frameworkNodePc.GetParameter(parGuid).Value = guidExtensionExistingMeasurement;
						treeDescriptionPc.SetStringValueToNode(frameworkNodePc, StringAttributeType.Guid, Guid.NewGuid().ToString());
					}
				}
				else if (device != null)
				{
					// get measure point for hot and cold values - measurements contain the measure point name in prop. "FileName"
					T835MeasProtocol meas = device.FindProtocol(strGuidOrPath);
					if (meas != null)
					{
						// copy file to PC
						device.ReadProtocol(meas, this.ProtocolManager.Protocol);
						Log.InfoFormat("T835.CopyNodeToPc: creating protocol{0}", guidExtensionExistingMeasurement);
						this.ProtocolManager.SaveAsXml(guidExtensionExistingMeasurement);

						frameworkNodePc.GetParameter(parFile).Value = guidExtensionExistingMeasurement;
						frameworkNodePc.GetParameter(parGuid).Value = guidExtensionExistingMeasurement;

						treeDescriptionPc.SetStringValueToNode(frameworkNodePc, StringAttributeType.Guid, Guid.NewGuid().ToString());
					}
				}
				else
				{
					Log.ErrorFormat("T835.CopyNodeToPc: trying to copy a device node while device is NULL");
				}
			}
		}

		/// <summary>
		/// Copies a node.
		/// </summary>
		/// <param name="strGuidOrPath">File source</param>
		/// <param name="measurementPath">File destination</param>
		private void CopyFileToNewNode(string strGuidOrPath, string measurementPath)
		{
			Log.InfoFormat("T835.CopyNodeToPc: node was copied from PC Tree, copying {0} to {1}", strGuidOrPath, measurementPath);
			string strErr = string.Empty;

			if (File.Exists(strGuidOrPath))
			{
				try
				{
					File.Copy(strGuidOrPath, measurementPath, true);
				}
				catch (Exception ex)
				{
					strErr = ex.Message;
				}
			}
			else
			{
				strErr = "source file doesn't exist";
			}
			if (!string.IsNullOrEmpty(strErr))
			{
				Log.ErrorFormat("T835.CopyNodeToPc: can't copy file {0} to {1}, reason: {2}", strGuidOrPath, measurementPath, strErr);
			}
		}
		#endregion
	}
}
