/*
 * Turns instrument archive files (WMm objects) into ArchiveNodeData entries for an archive tree.
 * GetArchiveNode checks the file's runtime type and picks the matching framework node description
 * from the tree description. GetArchiveNodeData then builds a base node holding the name and path
 * attributes, and a type-specific GetArchiveNodeFrom helper copies header fields into typed
 * attributes. GetErrorArchiveNode chooses the description from the entry's ManagedType instead and
 * marks the node name, without reading any header. GetArchiveNodeFromFileName opens an .arg file
 * itself and closes it afterwards. Each non-null node from the two type-driven entry points is
 * flagged as Changed.
 */
using System;
using System.IO;
using Common.Logging;
using Obbera.Base.StructureDescription;
using Obbera.BusinessObjects.Archive;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.DA;
using wrapmmgr;

namespace ElnoRex.Soldalin
{
	/// <summary>The convert class for converting instrument nodes to framework nodes.</summary>
	public static class FileProtocolToNodeConverter
	{
		#region fields

		/// <summary>Geometry value of a round pipe.</summary>
		private const uint RoundPipeGeometry = 0u;

		/// <summary>Geometry value of a rectangular pipe.</summary>
		private const uint RectangularPipeGeometry = 2u;

		#endregion

		#region methods

		/// <summary>This function creates an framework node description from the instrument node description (830 instruments).</summary>
		/// <param name="treeDescription">   Description of the tree.</param>
		/// <param name="file">              the WMmFile instance.</param>
		/// <param name="e">                 The file info entry.</param>
		/// <returns>The framework node description.</returns>
		public static ArchiveNodeData GetArchiveNode(IObberaArchiveTreeDescription treeDescription, WMmFile file, WMmFileInfoEntry e)
		{
			// Stays null when the file matches none of the five type tests, and is then returned
			// as null.
			ArchiveNodeData nodeData = null;
			IArchiveNodeDescription description;

			// The type tests run in order and the first match wins. A subclass of a tested type is
			// therefore handled by the first branch whose type it derives from.
			if (file is WMmLocation)
			{
				// The `as` casts in these branches never yield null, because each one follows a
				// matching `is` test.
				description = treeDescription.ObberaArchiveNodeDescriptions[NodeType.Location].FrameworkNodeDescription;
				// GetArchiveNodeData runs first and returns null when the description is null; the
				// helper's demand on nodeData then rejects that null.
				nodeData = FileProtocolToNodeConverter.GetArchiveNodeFromLocation(FileProtocolToNodeConverter.GetArchiveNodeData(treeDescription, file, description, e), file as WMmLocation, treeDescription);
			}
			else if (file is WMmPoint)
			{
				description = treeDescription.ObberaArchiveNodeDescriptions[NodeType.Point].FrameworkNodeDescription;
				nodeData = FileProtocolToNodeConverter.GetArchiveNodeFromPoint(FileProtocolToNodeConverter.GetArchiveNodeData(treeDescription, file, description, e), file as WMmPoint, treeDescription);
			}
			else if (file is WMmFileProtocol)
			{
				description = treeDescription.ObberaArchiveNodeDescriptions[NodeType.Protocol].FrameworkNodeDescription;
				nodeData = FileProtocolToNodeConverter.GetArchiveNodeFromProtocol(FileProtocolToNodeConverter.GetArchiveNodeData(treeDescription, file, description, e), file as WMmFileProtocol, treeDescription);
			}
			else if (file is WMmProg)
			{
				description = treeDescription.ObberaArchiveNodeDescriptions[NodeType.Program].FrameworkNodeDescription;
				nodeData = FileProtocolToNodeConverter.GetArchiveNodeFromProg(FileProtocolToNodeConverter.GetArchiveNodeData(treeDescription, file, description, e), file as WMmProg, treeDescription);
			}
			else if (file is WMmFolder)
			{
				description = treeDescription.ObberaArchiveNodeDescriptions[NodeType.FolderProtocols].FrameworkNodeDescription;
				// The folder helper takes no tree description and adds nothing beyond the base
				// name and location attributes.
				nodeData = FileProtocolToNodeConverter.GetArchiveNodeFromFolder(FileProtocolToNodeConverter.GetArchiveNodeData(treeDescription, file, description, e), file as WMmFolder);
			}

			if (nodeData != null)
			{
				// Only a non-null node is flagged; a null result means no branch matched.
				nodeData.Modification = ModificationData.Changed;
			}

			return nodeData;
		}

		/// <summary>
		/// Creates the node under the file's LongName using the description's data, and returns
		/// null when the description is null. Every node gets the entry's Filepath as
		/// NodeStateLocation. Files derived from WMmFileProtocolBase also get it as
		/// ProtocolLocation.
		/// </summary>
		private static ArchiveNodeData GetArchiveNodeData(IObberaArchiveTreeDescription treeDescription, WMmFile file, IArchiveNodeDescription description, WMmFileInfoEntry e) 
		{
			ArchiveNodeData data = null;
			if (description != null)
			{
				data = new ArchiveNodeData(file.LongName, description.Data);
			}

			if (data != null)
			{
				// The path comes from the file info entry, not from the file object.
				treeDescription.SetStringValueToNodeData(data, StringAttributeType.NodeStateLocation, e.Filepath);

				if (file is WMmFileProtocolBase)
				{
					treeDescription.SetStringValueToNodeData(data, StringAttributeType.ProtocolLocation, e.Filepath);
				}
			}
			return data;
		}

		/// <summary>Creates an node for a damaged file (eg not parsable) in the archive tree. </summary>
		/// <returns>ArchiveNodeData.</returns>
		public static ArchiveNodeData GetErrorArchiveNode(IObberaArchiveTreeDescription treeDescription, WMmFile file, WMmFileInfoEntry e)
		{
			// Builds a placeholder node for an entry whose file is handled apart from the normal
			// conversion. No header is read, so the node carries only its name and the location
			// attributes.
			ArchiveNodeData data = null;
			IArchiveNodeDescription description = null;
			// Unlike the `is` tests in GetArchiveNode, these comparisons check exact type
			// equality. A subclass never falls into its base type's branch, so every managed type
			// needs its own branch, as the RLT and TURB variants have here.
			var t = e.ManagedType;
			#region
			if (t == typeof(WMmLocation))
			{
				description = treeDescription.ObberaArchiveNodeDescriptions[NodeType.Location].FrameworkNodeDescription;
			}
			else if (t == typeof(WMmPoint))
			{
				description = treeDescription.ObberaArchiveNodeDescriptions[NodeType.Point].FrameworkNodeDescription;
			}
			else if (t == typeof(WMmProgRlt))
			{
				description = treeDescription.ObberaArchiveNodeDescriptions[NodeType.RLTProgram].FrameworkNodeDescription;
			}
			else if (t == typeof(WMmProgTurb))
			{
				description = treeDescription.ObberaArchiveNodeDescriptions[NodeType.TURBProgram].FrameworkNodeDescription;
			}
			else if (t == typeof(WMmFileProtocolTURB))
			{
				description = treeDescription.ObberaArchiveNodeDescriptions[NodeType.TURBProtocol].FrameworkNodeDescription;
			}
			else if (t == typeof(WMmFileProtocolRLT))
			{
				description = treeDescription.ObberaArchiveNodeDescriptions[NodeType.RLTProtocol].FrameworkNodeDescription;
			}
			else if (t == typeof(WMmFileProtocol))
			{
				description = treeDescription.ObberaArchiveNodeDescriptions[NodeType.Protocol].FrameworkNodeDescription;
			}
			else if (t == typeof(WMmProg))
			{
				description = treeDescription.ObberaArchiveNodeDescriptions[NodeType.Program].FrameworkNodeDescription;
			}
			else if (t == typeof(WMmFolder))
			{
				description = treeDescription.ObberaArchiveNodeDescriptions[NodeType.FolderProtocols].FrameworkNodeDescription;
			}
			#endregion
			// An unlisted ManagedType leaves description null, and null is returned.
			if (description != null)
			{
				// GetArchiveNodeData reads file.LongName, so file must not be null on this path.
				data = GetArchiveNodeData(treeDescription, file, description, e);
				// The name from GetArchiveNodeData is replaced by the entry's LongName wrapped in
				// markers: an entry named "P1" becomes "!!! P1 !!!".
				data.Name = "!!! " + e.LongName + " !!!";
			}

			if (data != null)
			{
				data.Modification = ModificationData.Changed;
			}

			return data;
		}

		/// <summary>Converts the archive node from file name.</summary>
		/// <param name="nodeData">          The archive node data.</param>
		/// <param name="fileNameAndPath">   Name of the file and path.</param>
		public static ArchiveNodeData GetArchiveNodeFromFileName(ArchiveNodeData nodeData, string fileNameAndPath, IObberaArchiveTreeDescription treeDescription)
		{
			// Parameter checks
			NValidate.Framework.Demand.That(treeDescription, "treeDescription").IsNotNull();
			// Preconditions: a node to fill, a non-blank path, and an .arg extension.
			NValidate.Framework.Demand.That(nodeData, "nodeData").IsNotNull();
			NValidate.Framework.Demand.That(String.IsNullOrWhiteSpace(fileNameAndPath), "fileNameAndPath").IsFalse();
			// The extension is lowered before comparison, so "C:\\data\\P1.ARG" passes as well as
			// "p1.arg".
			NValidate.Framework.Demand.That(Path.GetExtension(fileNameAndPath).ToLower() == ".arg", "file name").IsTrue();

			WMmFile file;
			// The opened file comes back through the out parameter. Only a WMmFileProtocol result
			// is converted; any other type leaves nodeData untouched.
			WMmgr.Open(out file, fileNameAndPath);

			// The finally block closes and disposes the file on every exit path, including the
			// return inside try and any exception from the conversion.
			try
			{
				if (file is WMmFileProtocol)
				{
					return FileProtocolToNodeConverter.GetArchiveNodeFromProtocol(nodeData, file as WMmFileProtocol, treeDescription);
				}
			}
			finally
			{
				// Open may leave file null, so close and dispose only when an object exists.
				if (file != null)
				{
					file.Close();
					file.Dispose();
				}
			}
			// Reached when the opened file isn't a protocol; nodeData is returned exactly as
			// passed in.
			return nodeData;
		}

		/// <summary>Converts the instrument protocol node to NeuroLink framework protocol node.</summary>
		/// <param name="nodeData">          The framework node data.</param>
		/// <param name="file">              The instrument protocol file.</param>
		/// <returns></returns>
		public static ArchiveNodeData GetArchiveNodeFromProtocol(this ArchiveNodeData nodeData, WMmFileProtocol file, IObberaArchiveTreeDescription treeDescription)
		{
			// Parameter checks
			NValidate.Framework.Demand.That(nodeData, "nodeData").IsNotNull();

			// The protocol header object is disposed as soon as its fields are copied. It supplies
			// the timestamp, the parameter count (stored as MeasurementPointAmount) and the record
			// count (stored as MeasuredValuesCount).
			using (var head = file.ProtocolInformation)
			{
				// Overwrites any name the caller's nodeData already carried with the protocol's
				// LongName.
				nodeData.Name = file.LongName;
				#region
				treeDescription.SetDateTimeValueToNodeData(nodeData, DateTimeAttributeType.TimeStamp, head.tTimeStamp);
				treeDescription.SetLongValueToNodeData(nodeData, LongAttributeType.MeasurementPointAmount, head.dwNumParams);
				treeDescription.SetLongValueToNodeData(nodeData, LongAttributeType.MeasuredValuesCount, head.dwNumRecords);
				#endregion
			}

			return nodeData;
		}

		/// <summary>Gets an archive node by WMmLocation.</summary>
		/// <param name="nodeData">          Information describing the framework node.</param>
		/// <param name="file">              The instrument location file.</param>
		/// <returns></returns>
		public static ArchiveNodeData GetArchiveNodeFromLocation(this ArchiveNodeData nodeData, WMmLocation file, IObberaArchiveTreeDescription treeDescription)
		{
			// Parameter checks
			NValidate.Framework.Demand.That(nodeData, "nodeData").IsNotNull();

			// Copies the five address and order strings from the location header, then disposes
			// the header.
			using (var head = file.LocationData)
			{
				#region
				treeDescription.SetStringValueToNodeData(nodeData, StringAttributeType.Street, head.ucszStreet);
				treeDescription.SetStringValueToNodeData(nodeData, StringAttributeType.PostalCode, head.ucszPostalCode);
				treeDescription.SetStringValueToNodeData(nodeData, StringAttributeType.City, head.ucszCity);
				treeDescription.SetStringValueToNodeData(nodeData, StringAttributeType.Contact, head.ucszContact);
				treeDescription.SetStringValueToNodeData(nodeData, StringAttributeType.OrderNumber, head.ucszOrderNumber);
				#endregion
			}
			return nodeData;
		}

		/// <summary>Converts the instrument point node to NeuroLink framework point node.</summary>
		/// <param name="nodeData">          The framework node data.</param>
		/// <param name="file">              The instrument protocol file.</param>
		private static ArchiveNodeData GetArchiveNodeFromPoint(this ArchiveNodeData nodeData, WMmPoint file, IObberaArchiveTreeDescription treeDescription)
		{
			// Parameter checks
			NValidate.Framework.Demand.That(nodeData, "nodeData").IsNotNull();

			// Copies the measured-quantity flags and the correction values from the point header.
			// It then writes the pipe geometry and exactly one consistent set of dimensions.
			using (var head = file.PointData)
			{
				#region
				treeDescription.SetBoolValueToNodeData(nodeData, BoolAttributeType.MeasureTemperature, head.bTemperatureMeasured);
				treeDescription.SetBoolValueToNodeData(nodeData, BoolAttributeType.MeasureHumidity, head.bHumidityMeasured);
				treeDescription.SetBoolValueToNodeData(nodeData, BoolAttributeType.MeasurePressure, head.bPressureMeasured);
				treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.Temperature, head.fTemperatureValue);
				treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.RelativeHumidity, head.fHumidityValue);
				treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.LevelAbs, head.fPressureValue);
				treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.FlowRateCorrectionFactor, head.fFlowRateCorrectionFactorValue);
				treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.PitotFactor, head.fPitotFactorValue);
				treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.Power, head.fPowerValue);
				// The raw geometry value is stored unchanged; the branches below only decide which
				// dimensions to fill.
				treeDescription.SetIntegerValueToNodeData(nodeData, IntegerAttributeType.Geometry, head.eGeometry);
				
				// All three dimension attributes are written in every case, so a reused node keeps
				// no stale size. Geometry 0 stores the diameter and zeroes A and B. Geometry 2
				// zeroes the diameter and stores A and B. Any other value, such as 1, zeroes all
				// three.
				if (head.eGeometry == RoundPipeGeometry)
				{
					treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.RoundPipeDiameter, head.fGeometryDiameterValue);
					treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.RectangularDuctA, 0.0f);
					treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.RectangularDuctB, 0.0f);
				}
				else if (head.eGeometry == RectangularPipeGeometry)
				{
					treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.RoundPipeDiameter, 0.0f);
					treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.RectangularDuctA, head.fGeometryRectangleAValue);
					treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.RectangularDuctB, head.fGeometryRectangleBValue);
				}
				else
				{
					treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.RoundPipeDiameter, 0.0f);
					treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.RectangularDuctA, 0.0f);
					treeDescription.SetFloatValueToNodeData(nodeData, FloatAttributeType.RectangularDuctB, 0.0f);
				}
				#endregion
			}
			return nodeData;
		}

		/// <summary>Converts the instrument program node to framework program node.</summary>
		/// <param name="nodeData">          The framework node data.</param>
		/// <param name="file">              The instrument protocol file.</param>
		private static ArchiveNodeData GetArchiveNodeFromProg(this ArchiveNodeData nodeData, WMmProg file, IObberaArchiveTreeDescription treeDescription)
		{
			// Parameter checks
			NValidate.Framework.Demand.That(nodeData, "nodeData").IsNotNull();

			// Copies the program type, trigger criteria, rate, start and end times, record count
			// and duration from the program header, then disposes the header.
			using (var head = file.ProgData)
			{
				#region
				treeDescription.SetIntegerValueToNodeData(nodeData, IntegerAttributeType.ProgramType, head.eMeasProgType);
				treeDescription.SetIntegerValueToNodeData(nodeData, IntegerAttributeType.StartTrigger, head.eMeasStartCriteria);
				treeDescription.SetIntegerValueToNodeData(nodeData, IntegerAttributeType.StopTrigger, head.eMeasEndCriteria);
				treeDescription.SetLongValueToNodeData(nodeData, LongAttributeType.Rate, head.dwMeasRate);
				treeDescription.SetDateTimeValueToNodeData(nodeData, DateTimeAttributeType.EndTime, head.tEndTime);
				treeDescription.SetDateTimeValueToNodeData(nodeData, DateTimeAttributeType.StartTime, head.tStartTime);
				treeDescription.SetLongValueToNodeData(nodeData, LongAttributeType.MeasuredValuesCount, head.dwNumRecords);
				treeDescription.SetLongValueToNodeData(nodeData, LongAttributeType.Duration, head.dwDuration);
				#endregion
			}
			return nodeData;
		}

		/// <summary>Converts the instrument folder protocol node to framework folder protocols node.</summary>
		/// <param name="nodeData">          The framework node data.</param>
		/// <param name="file">              The instrument protocol file.</param>
		private static ArchiveNodeData GetArchiveNodeFromFolder(this ArchiveNodeData nodeData, WMmFolder file)
		{
			// Parameter checks
			NValidate.Framework.Demand.That(nodeData, "nodeData").IsNotNull();

			// Folders carry no header data, so the node is returned as built from its name and
			// location.
			return nodeData;
		}
		#endregion
	}
}
