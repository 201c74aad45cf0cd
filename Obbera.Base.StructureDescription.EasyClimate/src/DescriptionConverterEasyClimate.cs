/*
 * Maps each NodeType value to fixed name strings and back again. TypeToNewNodeImage,
 * TypeToChangedNodeImage and TypeToAddNodeImage all end in TypeToUnchangedNodeImage, so a node
 * type gets the same string whatever its state. TypeToString and TypeToDefaultName build dotted
 * keys from a fixed prefix plus the enum member's name. StringToNodeType reverses this by parsing
 * only the text after the last dot, so it accepts a key with any prefix.
 */
using System;
using System.Linq;

namespace Obbera.Base.StructureDescription.EasyClimate
{
	public class DescriptionConverterEasyClimate : IDescriptionConverter
	{
		/// <summary>
		/// Goes through TypeToChangedNodeImage, which in turn calls TypeToUnchangedNodeImage, so a
		/// change to the unchanged mapping changes all three results.
		/// </summary>
		public string TypeToNewNodeImage(NodeType typeValue)
		{
			return TypeToChangedNodeImage(typeValue);
		}

		public string TypeToChangedNodeImage(NodeType typeValue)
		{
			return TypeToUnchangedNodeImage(typeValue);
		}

		public string TypeToUnchangedNodeImage(NodeType typeValue)
		{
			// The starting value equals the default branch, so the result is never null, even for
			// a type the switch does not list.
			string descriptionString = "ExplorerTreeViewOrdner";

			// Several types share one string: three folder types return the same value as the
			// default branch, and NetMeasurementProtocol, WBGTMeasurementProtocol and
			// TurbulenceIntensityMeasurement all share the MeasurementProtocol string.
			switch (typeValue)
			{
				case NodeType.MeasureSite:
					descriptionString = "KlimaMeasuresite";
					break;
				case NodeType.MeasurementProtocol:
					descriptionString = "KlimaMeasurementProtocol";
					break;
				case NodeType.MT980MeasurementProtocol:
					descriptionString = "T835MeasurementProtocol";
					break;
				case NodeType.MeasurementProtocolFolder:
					descriptionString = "ExplorerTreeViewOrdner";
					break;
				case NodeType.PmvNetMeasurementProtocolFolders:
					descriptionString = "ExplorerTreeViewOrdner";
					break;
				case NodeType.RltMeasurementProtocolFolders:
					descriptionString = "ExplorerTreeViewOrdner";
					break;
				case NodeType.MeasuringPointDefault:
					descriptionString = "KlimaDefaultMeasuringPoint";
					break;
				case NodeType.MeasuringPoint:
					descriptionString = "KlimaMeasuringPoint";
					break;
				case NodeType.MeasuringProgram:
					descriptionString = "KlimaMeasuringProgram";
					break;
				case NodeType.Report:
					descriptionString = "KlimaReport";
					break;
				case NodeType.NetMeasurementProtocol:
				case NodeType.NetMeasurementProtocolArchive:
					descriptionString = "KlimaMeasurementProtocol";
					break;
				case NodeType.NetMeasurementFolder:
				case NodeType.NetMeasurementLimitsFolder:
				case NodeType.NetMeasurementProtocolFolder:
				case NodeType.NetMeasurementProtocolArchiveFolder:
					descriptionString = "MeanMeasurementProtocol";
					break;
				case NodeType.PmvNetMeasurementFolders:
					descriptionString = "PMVMeasurementFolder";
					break;
				case NodeType.PmvTaskFolders:
					descriptionString = "PMVMeasurementFolder";
					break;
				case NodeType.WBGTMeasurementProtocol:
					descriptionString = "KlimaMeasurementProtocol";
					break;
				case NodeType.WBGTMeasurementFolders:
					descriptionString = "WBGTMeasurementFolder";
					break;
				case NodeType.RltMeasurement:
					descriptionString = "RltMeasurement";
					break;
				case NodeType.RltMeasurementArchive:
					descriptionString = "RltMeasurementFolder";
					break;
				case NodeType.TurbulenceIntensityMeasurementFolder:
					descriptionString = "TurbulenceIntensityMeasurementFolder";
					break;
				case NodeType.TurbulenceIntensityMeasurement:
					descriptionString = "KlimaMeasurementProtocol";
					break;
				case NodeType.Meter:
					descriptionString = "ExplorerTreeViewMessgeraet";
					break;
				case NodeType.Computer:
					descriptionString = "ExplorerTreeViewComputer";
					break;
				default:
					descriptionString = "ExplorerTreeViewOrdner";
					break;
			}

			return descriptionString;
		}

		public string TypeToAddNodeImage(NodeType typeValue)
		{
			return TypeToUnchangedNodeImage(typeValue);
		}

		/// <summary>
		/// Uses the enum member's name, so NodeType.Report gives "Enum.Archive.KlimaNode.Report";
		/// renaming an enum member changes the key it produces.
		/// </summary>
		public string TypeToString(NodeType typeValue)
		{
			return "Enum.Archive.KlimaNode." + typeValue.ToString();
		}

		/// <summary>
		/// Only the eight listed types get a key, for example
		/// "Enum.Archive.KlimaNode.DefaultName.MeasureSite"; every other type returns null, so
		/// callers must allow for a null result.
		/// </summary>
		public string TypeToDefaultName(NodeType typeValue)
		{
			string nodeDescripton = null;

			switch (typeValue)
			{
				case NodeType.MeasureSite:
				case NodeType.MeasuringProgram:
				case NodeType.MeasurementProtocolFolder:
				case NodeType.MeasuringPoint:
				case NodeType.WBGTMeasurementFolders:
				case NodeType.RltMeasurementArchive:
				case NodeType.PmvTaskFolders:
				case NodeType.PmvNetMeasurementFolders:
					nodeDescripton = "Enum.Archive.KlimaNode.DefaultName." + typeValue.ToString();
					break;

				default:
					nodeDescripton = null;
					break;
			}

			return nodeDescripton;
		}


		/// <summary>
		/// This prefix differs from the "Enum.Archive.KlimaNode." used by TypeToString;
		/// StringToNodeType does not depend on either, because it keeps only the last segment.
		/// </summary>
		public string StringPrefix
		{
			get
			{
				return "Enum.Archive.Klima.";
			}
		}


		public NodeType StringToNodeType(string strValue)
		{
			NodeType nodeType = NodeType.Unknown;

			try
			{
				// A string with no dot returns Unknown, even a bare enum name such as
				// "MeasureSite".
				if (strValue.Contains("."))
				{
					string[] strings = strValue.Split('.');
					// Example: "Enum.Archive.KlimaNode.Report" splits into four parts and the last
					// one, "Report", is parsed. An empty last segment, as in "a.", makes
					// Enum.Parse throw ArgumentException, which ends in Unknown. A numeric segment
					// such as "5" is parsed as that underlying value.
					nodeType = (NodeType)Enum.Parse(typeof(NodeType), strings[strings.Length - 1]);
				}
			}
			catch (ArgumentException)
			{
				nodeType = NodeType.Unknown;
			}

			return nodeType;
		}


	}
}
