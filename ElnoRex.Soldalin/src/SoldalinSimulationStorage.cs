/*
 * Keeps a simulated instrument's archive in a single XML file in the TEMP folder, so it lasts
 * between sessions. Store walks the framework node tree two levels deep. It writes each top-level
 * node as a Location element and each of that node's children as a MeasProtocol element, whose
 * readings are child elements carrying a Value attribute. Load reads the file back and rebuilds
 * both the archive node tree it returns and the measurement points on the simulated device.
 * CopyNodeToPc needs the tree description that Load records, so Load has to run before it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;

using Obbera.BusinessObjects.Archive;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.BusinessObjects.Instrument.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.DA;
using Obbera.Framework.Archive.DA.Interfaces;

namespace ElnoRex.Soldalin
{
	/// <summary>
	/// deviceType = "soldalin_Simulation"
	/// </summary>
	[DeviceStorageAttribute(DeviceType = "soldalin_Simulation")]
	public class SoldalinSimulationStorage : SoldalinStorage
	{
		/// <summary>
		/// Recomputed in both Load and Store from the TEMP environment variable, so both point at
		/// the same file; for example, a TEMP of C:\Temp gives C:\Temp\T835SimulationStorage.xml.
		/// </summary>
		private string XmlStoragePath { get; set; }

		public SoldalinSimulationStorage(Obbera.BusinessObjects.Measurement.Interfaces.IProtocolManager protocolManager)
			: base(protocolManager)
		{
		}

		public override bool StoredDataExists
		{
			// Reported as present even before any file has been written; in that case Load just
			// returns a device node with no children.
			get { return true; }
		}

		public override List<Obbera.Base.StructureDescription.NodeData> GetChildren(Obbera.Base.StructureDescription.NodeType parentType, Obbera.Base.StructureDescription.NodeData parentData)
		{
			// No child lookup here, because Load builds the whole tree at once.
			return null;
		}

		public override Obbera.Framework.Archive.DA.Interfaces.IArchiveNodeData Load(string strDeviceName, Obbera.BusinessObjects.Archive.Interfaces.IObberaArchiveTreeDescription treeDescription, Obbera.Framework.Archive.DA.Interfaces.Description.IArchiveNodeDescriptionData rootNodeDescription, Obbera.DataAccess.Interfaces.IDeviceReadConfig config, Obbera.BusinessObjects.Instrument.Interfaces.IDeviceDescription deviceDescription)
		{
			// Root of the returned tree. It is returned even when the file is missing or reading
			// fails, holding whatever locations were added before the failure.
			ArchiveNodeData deviceNodeData = new ArchiveNodeData(strDeviceName, rootNodeDescription);
			// Kept on the instance because CopyNodeToPc demands that it is not null.
			ObberaArchiveTreeDescription = treeDescription;

			// If the device is not this simulation type, the cast gives null; the first use inside
			// the try then throws, and the exception is logged rather than passed on.
			Soldalin_Simulation device = deviceDescription.Device as Soldalin_Simulation;
			XmlStoragePath = Path.Combine(Environment.GetEnvironmentVariable("TEMP"), String.Format("{0}.xml", "T835SimulationStorage"));

			if (File.Exists(XmlStoragePath))
			{
				try
				{
					XmlDocument doc = new XmlDocument();
					// With no resolver, external entities and DTD references named in the file are
					// not fetched.
					doc.XmlResolver = null;
					doc.Load(XmlStoragePath);

					// Folder descriptions are used for location nodes and measurement descriptions
					// for protocol nodes.
					var locationNodeDescriptionData = treeDescription.ObberaArchiveNodeDescriptions[Obbera.Base.StructureDescription.NodeType.Folder].FrameworkNodeDescription.Data;

					// load measurement points
					device.MeasPoints = new T835MeasPoints();
					// Only direct children of the root named Location are read; other elements are
					// ignored. The device's point list was just replaced, so after a failed read
					// it holds only the points completed before the error.
					foreach (XmlNode node in doc.DocumentElement.ChildNodes.Cast<XmlNode>().Where(p => p.Name == "Location"))
					{
						// Takes the first Name attribute; if there is none, null becomes the node
						// and point name.
						string strLocationName = node.Attributes.Cast<XmlAttribute>().Where(a => a.Name == "Name").Select(a => a.Value).FirstOrDefault();

						ArchiveNodeData locationNodeData = new ArchiveNodeData(strLocationName,  locationNodeDescriptionData);
						T835MeasPoint point = new T835MeasPoint();
						point.Name = strLocationName;
						// The location node is attached before its protocols are read, so a partly
						// read location still shows in the tree after an error.
						deviceNodeData.Children.Add(locationNodeData);

						// Load the protocol nodes
						foreach (XmlNode protocolNode in node.ChildNodes.Cast<XmlNode>().Where(x => x.Name == "MeasProtocol"))
						{
							var measProtNodeDescriptionData = treeDescription.ObberaArchiveNodeDescriptions[Obbera.Base.StructureDescription.NodeType.Measurement].FrameworkNodeDescription.Data;

							// build device structure
							T835MeasProtocol protocol = new T835MeasProtocol();
							// Stays empty if the protocol has no MEASURETIME element, and that
							// empty string then becomes the node name.
							string measValuesNodeName = "";
							string sAttributeValue = "";

							// load all values/attributes of the protocol
							foreach (XmlNode newNode in protocolNode.ChildNodes)
							{
								// A child without a Value attribute gives null here;
								// Convert.ToDecimal then yields 0, while DateTime.Parse throws.
								sAttributeValue = newNode.Attributes.Cast<XmlAttribute>().Where(a => a.Name == "Value").Select(a => a.Value).FirstOrDefault();

								// Names are matched case-insensitively by upper-casing, and
								// element order does not matter, so the TD-before-RH order that
								// Store writes is read back correctly. Unknown names fall to
								// default and are skipped.
								switch (newNode.Name.ToUpperInvariant())
								{
									case "MEASURETIME":
										// Parsed with the invariant culture, which matches how
										// StoreOneProtocol writes the value.
										DateTime date = DateTime.Parse(sAttributeValue, CultureInfo.InvariantCulture.DateTimeFormat);
										// The node name uses the current culture's date format,
										// unlike the stored value, so the displayed name can
										// differ between machines.
										measValuesNodeName = Convert.ToString(date);
										protocol.MeasurementStart = date;
										break;

									case "EMISSIVITY":
										// Each reading is parsed as a decimal with the invariant
										// culture and then narrowed to float; for example, Value
										// "0.95" becomes 0.95m and then 0.95f. The same pattern
										// repeats for every numeric case below.
										protocol.PyroEmissivity = (float)Convert.ToDecimal(sAttributeValue, CultureInfo.InvariantCulture.NumberFormat);
										break;
									case "IR_MAX":
										protocol.PyroIrMax = (float)Convert.ToDecimal(sAttributeValue, CultureInfo.InvariantCulture.NumberFormat);
										break;
									case "IR_MIN":
										protocol.PyroIrMin = (float)Convert.ToDecimal(sAttributeValue, CultureInfo.InvariantCulture.NumberFormat);
										break;
									case "IR":
										protocol.PyroIr = (float)Convert.ToDecimal(sAttributeValue, CultureInfo.InvariantCulture.NumberFormat);
										break;
									case "TC":
										protocol.PyroTc = (float)Convert.ToDecimal(sAttributeValue, CultureInfo.InvariantCulture.NumberFormat);
										break;
									case "RH":
										protocol.PyroRh = (float)Convert.ToDecimal(sAttributeValue, CultureInfo.InvariantCulture.NumberFormat);
										break;
									case "TD":
										protocol.PyroTd = (float)Convert.ToDecimal(sAttributeValue, CultureInfo.InvariantCulture.NumberFormat);
										break;
									case "AT":
										protocol.PyroAt = (float)Convert.ToDecimal(sAttributeValue, CultureInfo.InvariantCulture.NumberFormat);
										break;
									case "DELTATD":
										protocol.PyroDeltaTd = (float)Convert.ToDecimal(sAttributeValue, CultureInfo.InvariantCulture.NumberFormat);
										break;
									case "DELTATD_MAX":
										protocol.PyroDeltaTdMax = (float)Convert.ToDecimal(sAttributeValue, CultureInfo.InvariantCulture.NumberFormat);
										break;
									case "DELTATD_MIN":
										protocol.PyroDeltaTdMin = (float)Convert.ToDecimal(sAttributeValue, CultureInfo.InvariantCulture.NumberFormat);
										break;
									case "RHSI":
										protocol.PyroRhsi = (float)Convert.ToDecimal(sAttributeValue, CultureInfo.InvariantCulture.NumberFormat);
										break;
									case "RH_MAX":
										protocol.PyroRhMax = (float)Convert.ToDecimal(sAttributeValue, CultureInfo.InvariantCulture.NumberFormat);
										break;
									case "RH_MIN":
										protocol.PyroRhMin = (float)Convert.ToDecimal(sAttributeValue, CultureInfo.InvariantCulture.NumberFormat);
										break;

									default:
										break;
								}
							}

							// Named with the measurement time text built above.
							ArchiveNodeData measProtNodeData = new ArchiveNodeData(measValuesNodeName, measProtNodeDescriptionData);

							// Fills the measurement node's attributes from the protocol fields,
							// using the tree description stored at the start of Load.
							GenericStructToNodeConverter<T835MeasProtocol> converter = new GenericStructToNodeConverter<T835MeasProtocol>(ObberaArchiveTreeDescription);
							converter.ConvertDriverClass2NodeData(ref measProtNodeData, protocol);

							// create individual ID and store it in the NodeData and the protocol class
							Guid protGuid = Guid.NewGuid();
							// A new GUID is made on every load, and it is not written to the file,
							// so a protocol's ID changes from one load to the next.
							string strId = protGuid.ToString();
							// The same ID goes to the node and to the protocol so the two can be
							// matched.
							treeDescription.SetStringValueToNodeData(measProtNodeData, Obbera.Base.StructureDescription.StringAttributeType.MeasurementId, strId);
							protocol.ID = strId;

							point.Protocols.Add(protocol);
							locationNodeData.Children.Add(measProtNodeData);
						}
						// The point is added to the device only after all its protocols have been
						// read.
						device.MeasPoints.MeasurePoints.Add(point);
					}
				}
				catch (Exception ex)
				{
					// Any failure ends the whole read; it is logged and not rethrown.
					Log.ErrorFormat("Error in T835SimulationStorage.Load: Problem with loading XML document {0}: {1}", XmlStoragePath, ex.Message);
				}
			}

			return deviceNodeData;
		}

		/// <summary>
		/// Replaces the file with the current tree and rebuilds the document from scratch each
		/// time.
		/// </summary>
		public override void Store(IArchiveNodeData frameworkRootNodeData, IDeviceDescription deviceDescription)
		{
			NValidate.Framework.Demand.That(frameworkRootNodeData, "frameworkRootNodeData").IsNotNull();
			NValidate.Framework.Demand.That(deviceDescription, "deviceDescription").IsNotNull();

			// Must be set before StoreToXml, whose converter reads it to turn node data back into
			// protocols.
			this.DeviceDescription = deviceDescription.StorageStructure;
			XmlStoragePath = Path.Combine(Environment.GetEnvironmentVariable("TEMP"), String.Format("{0}.xml", "T835SimulationStorage"));

			// create one xml document
			XmlDocument doc = new XmlDocument();

			// clear already existing xmlDocument
			if (File.Exists(XmlStoragePath))
			{
				Log.Debug("deleting " + XmlStoragePath);
				// Removes the previous file before the new document is built.
				File.Delete(XmlStoragePath);
			}

			// add root node
			XmlNode rootNode = doc.CreateNode(XmlNodeType.Element, "T835_Simulation", "");

			// store recursively all points and measured values
			StoreToXml(frameworkRootNodeData.Children, doc, ref rootNode, true);

			// The root is attached after it has been filled, which does not change the saved
			// output.
			doc.AppendChild(rootNode);

			doc.Save(XmlStoragePath);
		}

		/// <summary>
		/// Only checks its inputs, then hands off to the base copy.
		/// </summary>
		public override void CopyNodeToPc(Obbera.Framework.Archive.BL.Interfaces.IArchiveNode frameworkNodePc, Obbera.BusinessObjects.Archive.Interfaces.IObberaArchiveTreeDescription treeDescriptionPc, string databaseDataFolder, IDeviceDescription deviceDescription)
		{
			// This value is set by Load, so calling this method before any Load fails the check.
			NValidate.Framework.Demand.That(ObberaArchiveTreeDescription, "_obberaArchiveTreeDescription").IsNotNull();
			NValidate.Framework.Demand.That(frameworkNodePc, "frameworkNodePc").IsNotNull();
			NValidate.Framework.Demand.That(treeDescriptionPc, "treeDescriptionPc").IsNotNull();
			NValidate.Framework.Demand.That(deviceDescription, "deviceDescription").IsNotNull();

			base.CopyNodeToPc(frameworkNodePc, treeDescriptionPc, databaseDataFolder, deviceDescription);
		}

		/// <summary>
		/// store recursively the reports
		/// </summary>
		/// <param name="dataList"></param>
		/// <param name="doc"></param>
		/// <param name="baseNode"></param>
		protected void StoreToXml(List<IArchiveNodeData> dataList, XmlDocument doc, ref XmlNode baseNode, bool isRoot)
		{
			// Nodes marked Deleted are left out of the file at both levels.
			foreach (IArchiveNodeData nodeData in dataList)
			{
				if (nodeData.Modification == Obbera.Framework.Archive.DA.ModificationData.Deleted)
					continue;

				XmlNode xmlNode = null;

				// When isRoot is true, dataList holds location nodes and their children are
				// written as protocols with isRoot false. Nothing deeper is visited, because the
				// protocol branch does not recurse.
				if (isRoot)
				{
					// store the location node
					T835MeasPoint point = new T835MeasPoint();
					point.Name = nodeData.Name;
					// Only the name is taken from the node; the point object just carries it to
					// StoreOnePoint.
					xmlNode = StoreOnePoint(point, doc, ref baseNode);

					if (xmlNode != null)
					{
						StoreToXml(nodeData.Children, doc, ref xmlNode, false);
					}
				}
				else
				{
					T835MeasProtocol protocol = new T835MeasProtocol();

					// Uses the DeviceDescription set in Store, not the tree description that Load
					// uses.
					GenericStructToNodeConverter<T835MeasProtocol> converter = new GenericStructToNodeConverter<T835MeasProtocol>(DeviceDescription);
					converter.ConvertNodeData2DriverClass(ref protocol, nodeData);

					StoreOneProtocol(protocol, doc, ref baseNode);
				}
			}
		}

		/// <summary>
		/// Appends a Location element with a Name attribute to the parent and returns it, so
		/// protocols can be nested under it.
		/// </summary>
		protected XmlNode StoreOnePoint(T835MeasPoint point, XmlDocument doc, ref XmlNode parentNode)
		{
			XmlNode nodeMeasPoint = doc.CreateNode(XmlNodeType.Element, "Location", "");

			XmlAttribute nameAttribute = doc.CreateAttribute("Name");
			nameAttribute.Value = point.Name;
			nodeMeasPoint.Attributes.Append(nameAttribute);

			parentNode.AppendChild(nodeMeasPoint);

			return nodeMeasPoint;
		}

		/// <summary>
		/// Writes one MeasProtocol element with one child per reading. The element names must match
		/// the switch cases in Load, or those readings are dropped when the file is read back.
		/// </summary>
		private void StoreOneProtocol(T835MeasProtocol protocol, XmlDocument doc, ref XmlNode parentNode)
		{
			XmlNode nodeMeasPoint = doc.CreateNode(XmlNodeType.Element, "MeasProtocol", "");

			// Written with the invariant culture so that Load's invariant parse reads it back; for
			// example, 0.95f is written as "0.95".
			CreateXmlAttributeNode(doc, nodeMeasPoint, "MEASURETIME", Convert.ToString(protocol.MeasurementStart, CultureInfo.InvariantCulture.DateTimeFormat));
			CreateXmlAttributeNode(doc, nodeMeasPoint, "EMISSIVITY", Convert.ToString(protocol.PyroEmissivity, CultureInfo.InvariantCulture.NumberFormat));
			CreateXmlAttributeNode(doc, nodeMeasPoint, "IR_MAX", Convert.ToString(protocol.PyroIrMax, CultureInfo.InvariantCulture.NumberFormat));
			CreateXmlAttributeNode(doc, nodeMeasPoint, "IR_MIN", Convert.ToString(protocol.PyroIrMin, CultureInfo.InvariantCulture.NumberFormat));
			CreateXmlAttributeNode(doc, nodeMeasPoint, "IR", Convert.ToString(protocol.PyroIr, CultureInfo.InvariantCulture.NumberFormat));
			CreateXmlAttributeNode(doc, nodeMeasPoint, "TC", Convert.ToString(protocol.PyroTc, CultureInfo.InvariantCulture.NumberFormat));
			CreateXmlAttributeNode(doc, nodeMeasPoint, "TD", Convert.ToString(protocol.PyroTd, CultureInfo.InvariantCulture.NumberFormat));
			CreateXmlAttributeNode(doc, nodeMeasPoint, "RH", Convert.ToString(protocol.PyroRh, CultureInfo.InvariantCulture.NumberFormat));
			CreateXmlAttributeNode(doc, nodeMeasPoint, "AT", Convert.ToString(protocol.PyroAt, CultureInfo.InvariantCulture.NumberFormat));
			CreateXmlAttributeNode(doc, nodeMeasPoint, "DELTATD", Convert.ToString(protocol.PyroDeltaTd, CultureInfo.InvariantCulture.NumberFormat));
			CreateXmlAttributeNode(doc, nodeMeasPoint, "DELTATD_MAX", Convert.ToString(protocol.PyroDeltaTdMax, CultureInfo.InvariantCulture.NumberFormat));
			CreateXmlAttributeNode(doc, nodeMeasPoint, "DELTATD_MIN", Convert.ToString(protocol.PyroDeltaTdMin, CultureInfo.InvariantCulture.NumberFormat));
			CreateXmlAttributeNode(doc, nodeMeasPoint, "RHSI", Convert.ToString(protocol.PyroRhsi, CultureInfo.InvariantCulture.NumberFormat));
			CreateXmlAttributeNode(doc, nodeMeasPoint, "RH_MAX", Convert.ToString(protocol.PyroRhMax, CultureInfo.InvariantCulture.NumberFormat));
			CreateXmlAttributeNode(doc, nodeMeasPoint, "RH_MIN", Convert.ToString(protocol.PyroRhMin, CultureInfo.InvariantCulture.NumberFormat));

			parentNode.AppendChild(nodeMeasPoint);
		}

		/// <summary>
		/// Creates an elementName element with a Value attribute under measNode. The reading goes
		/// in the attribute, not in element text, because that is where Load looks for it.
		/// </summary>
		private void CreateXmlAttributeNode(XmlDocument doc, XmlNode measNode, string elementName, string elementValue)
		{
			XmlNode element = doc.CreateNode(XmlNodeType.Element, elementName, "");

			XmlAttribute valueAttribute = doc.CreateAttribute("Value");
			valueAttribute.Value = elementValue;
			element.Attributes.Append(valueAttribute);

			measNode.AppendChild(element);
		}
	}
}
