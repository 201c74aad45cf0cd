/*
 * Builds attribute groups for measuring-program node descriptions. CreateStandardProgram is the
 * shared core: a standard group with mode, rate, overflow, start and stop times, stop criteria,
 * duration and stored-value count. MeasuringProgram, Net and Wbgt add only that core. Pmv also
 * opens two extra groups. Rlt first builds the rectangle, circle and program groups, then adds the
 * core last and hides every attribute in it except mode and rate, so that order must be kept.
 */
using System;
using Obbera.Library.Measurement;

namespace Obbera.Base.StructureDescription.EasyClimate
{
	public sealed class ProgramParameterDescription
	{
		/// <summary>
		/// The three values 0 to 2 are passed as the MeasurementMode default, and that attribute's
		/// range of 0 to 2 covers exactly these values.
		/// </summary>
		private enum MEASPROGTYPE : int
		{
			MeasuringTypeTime = 0,
			MeasuringTypePunctual = 1,
			MeasuringTypeContiousPunctual = 2,
		}


		public static void MeasuringProgram(Node measuringProgramNodeDescription)
		{
			CreateStandardProgram(measuringProgramNodeDescription, MEASPROGTYPE.MeasuringTypeTime);
		}

		static void CreateStandardProgram(Node nodeDescription, MEASPROGTYPE deafaultType)
		{
			int groupId = ParameterDescriptionHelper.CreateStandardGroup(nodeDescription, AttributeGroupType.MeasuringProgramAttributes);

			IntegerAttribute measuringType = nodeDescription.AddIntegerAttribute(groupId, 10, IntegerAttributeType.MeasurementMode, (int)deafaultType, 0, 2);
			// The rate runs from 1 to 12*3600 = 43200, and the duration from 1 to 60*60*48 =
			// 172800 with a default of 600.
			nodeDescription.AddLongAttribute(groupId, 20, LongAttributeType.MeasurementRate, 1, 1, 12 * 3600);
			IntegerAttribute continouseRunningMode = nodeDescription.AddIntegerAttribute(groupId, 30, IntegerAttributeType.DiskOverflow, 0, 0, 1);
			// Both the on and off times default to DateTime.Now at the moment the description is
			// built.
			nodeDescription.AddDateTimeAttribute(groupId, 40, DateTimeAttributeType.ValuesOn, DateTime.Now);
			IntegerAttribute stopCriteria = nodeDescription.AddIntegerAttribute(groupId, 50, IntegerAttributeType.StopCriteria, 0, 0, 3);
			nodeDescription.AddDateTimeAttribute(groupId, 60, DateTimeAttributeType.ValuesOff, DateTime.Now);
			nodeDescription.AddLongAttribute(groupId, 80, LongAttributeType.MeasurementDuration, 600, 1, 60 * 60 * 48);
			// The stored-value count is limited to the range 1 to 35000.
			nodeDescription.AddLongAttribute(groupId, 90, LongAttributeType.NumberOfStoredValues, 1, 1, 35000);

			// Rate and the other attributes not listed here keep whatever visibility they got on
			// creation.
			measuringType.IsVisible = true;
			continouseRunningMode.IsVisible = true;
			stopCriteria.IsVisible = true;
		}

		public static void Net(Node nodeDescription)
		{
			CreateStandardProgram(nodeDescription, MEASPROGTYPE.MeasuringTypeTime);
		}


		public static void Pmv(Node nodeDescription)
		{
			CreateStandardProgram(nodeDescription, MEASPROGTYPE.MeasuringTypeTime);

			// The two Pmv groups are opened directly, so neither gets name attributes. Both use
			// rows 30 and 40, which is possible because rows are given per group id.
			int groupId = nodeDescription.CreateParameterGroupDescription(AttributeGroupType.PmvClimateTabAttributes);
			// The climate tab's location height allows 0.1 to 4, while the net tab's allows 0 to
			// 3.
			nodeDescription.AddFloatAttribute(groupId, 30, FloatAttributeType.LocationHeightClimate, 1, 0.1f, 4, 4);
			nodeDescription.AddIntegerAttribute(groupId, 40, IntegerAttributeType.ActivityClimate, 209, 0, int.MaxValue);


			int netGroupId = nodeDescription.CreateParameterGroupDescription(AttributeGroupType.PmvNetTabAttributes);
			nodeDescription.AddFloatAttribute(netGroupId, 30, FloatAttributeType.LocationHeightNet, 1, 0, 3, 4);
			nodeDescription.AddIntegerAttribute(netGroupId, 40, IntegerAttributeType.ActivityNet, 206, 0, int.MaxValue);
		}


		static void RltMeasurementFolderCircleGroup(Node rltMeasurementFolderNodeDescription)
		{
			int groupId = rltMeasurementFolderNodeDescription.CreateParameterGroupDescription(AttributeGroupType.RltCircularFrameAttributes);
			// The circle frame allows 1 to 2 columns and 1 to 5 lines, both defaulting to 2. The
			// diameter allows 0 to 4.
			rltMeasurementFolderNodeDescription.AddLongAttribute(groupId, 10, LongAttributeType.NumberOfColumn, 2, 1, 2);
			rltMeasurementFolderNodeDescription.AddLongAttribute(groupId, 20, LongAttributeType.NumberOfLine, 2, 1, 5);
			rltMeasurementFolderNodeDescription.AddLongAttribute(groupId, 30, LongAttributeType.TypeOfMeasure, 0, 0, 3);
			FloatAttribute diameter = rltMeasurementFolderNodeDescription.AddFloatAttribute(groupId, 40, FloatAttributeType.Diameter, 0, 0, 4, 3);
			diameter.TrailingText = "Enum.Archive.Unit.Meter";

		}


		public static void Rlt(Node  rltMeasurementFolderNodeDescription)
		{

			RltMeasurementFolderRectangleGroup(rltMeasurementFolderNodeDescription);
			RltMeasurementFolderCircleGroup(rltMeasurementFolderNodeDescription);

			int groupId = rltMeasurementFolderNodeDescription.CreateParameterGroupDescription(AttributeGroupType.RltProgramAttributes);
			StringAttribute assignedProgram = rltMeasurementFolderNodeDescription.AddStringAttribute(groupId, 10, StringAttributeType.AssignedProgram, 255, "", false);

			// The air volume flow starts at 0, allows up to 9999999 and carries the m3h trailing
			// text.
			FloatAttribute airVolumeFlowQ = rltMeasurementFolderNodeDescription.AddFloatAttribute(groupId, 17, FloatAttributeType.AirvolumeFlow, 0f, 0, 9999999f,1);
			airVolumeFlowQ.IsVisible = true;

			// The duct cross-section defaults to 0.002 within 0 to 9.
			FloatAttribute duct = rltMeasurementFolderNodeDescription.AddFloatAttribute(groupId, 20, FloatAttributeType.DuctCrossSection, 0.002f, 0f, 9f, 3 );
			FloatAttribute airMass = rltMeasurementFolderNodeDescription.AddFloatAttribute(groupId, 30, FloatAttributeType.AirMass, 1f, 0, 200, 1);

			assignedProgram.IsVisible = false;
			airVolumeFlowQ.TrailingText = "Enum.Archive.Unit.m3h";

			duct.TrailingText = "Enum.Archive.Unit.Meter";
			airMass.TrailingText = "Enum.Archive.Unit.gm3";

			// This call must come after the other Rlt groups, because the hiding step takes the
			// last entry of AttributeGroups as the group this call has just created. Rlt also uses
			// Punctual (1) as the default mode, where the other programs use Time.
			CreateStandardProgram(rltMeasurementFolderNodeDescription, MEASPROGTYPE.MeasuringTypePunctual);

			// make all not allow attributes invisible
			int groupIndex = rltMeasurementFolderNodeDescription.AttributeGroups.Count -1;
			// If AttributeGroups is empty, groupIndex is -1 and the indexer is asked for an
			// invalid position.
			AttributeGroup group = rltMeasurementFolderNodeDescription.AttributeGroups[groupIndex];

			// Hides everything in that group except mode and rate, including duration, stop
			// criteria and the start and stop times. Mode and rate keep their current visibility.
			foreach (INodeAttribute currentAttribute in group.AllAttributes)
			{
				if (IsTypeOrRate(currentAttribute) == false)
					currentAttribute.IsVisible = false;
			}
		}

		/// <summary>
		/// Matches only on exact runtime types, so an instance of a type derived from
		/// IntegerAttribute or LongAttribute returns false. It returns true only for an
		/// IntegerAttribute with MeasurementMode or a LongAttribute with MeasurementRate.
		/// </summary>
		static bool IsTypeOrRate(INodeAttribute item)
		{
			bool isTypeOrRate = false;

			if (item.GetType() == typeof(IntegerAttribute))
			{
				IntegerAttribute integerAttribute = item as IntegerAttribute;
				if (integerAttribute.Type == IntegerAttributeType.MeasurementMode)
					isTypeOrRate = true;
			}
			else
			{
				if (item.GetType() == typeof(LongAttribute))
				{
					LongAttribute longAttribute = item as LongAttribute;
					if (longAttribute.Type == LongAttributeType.MeasurementRate)
						isTypeOrRate = true;
				}
			}

			return isTypeOrRate;
		}


		static void RltMeasurementFolderRectangleGroup(Node rltMeasurementFolderNodeDescription)
		{
			int groupId = rltMeasurementFolderNodeDescription.CreateParameterGroupDescription(AttributeGroupType.RltRectangularFrameAttributes);
			FloatAttribute sizeX = rltMeasurementFolderNodeDescription.AddFloatAttribute(groupId, 10, FloatAttributeType.SizeX, 0, 0, 4, 3);
			FloatAttribute sizeY = rltMeasurementFolderNodeDescription.AddFloatAttribute(groupId, 20, FloatAttributeType.SizeY, 0, 0, 4, 3);
			// The rectangle frame allows 2 to 10 columns (default 4) and 1 to 10 rows (default 2),
			// and both carry the "points" trailing text.
			LongAttribute columns = rltMeasurementFolderNodeDescription.AddLongAttribute(groupId, 50, LongAttributeType.NumberOfColumns, 4, 2, 10);
			LongAttribute rows = rltMeasurementFolderNodeDescription.AddLongAttribute(groupId, 60, LongAttributeType.NumberOfLines, 2, 1, 10);
			rltMeasurementFolderNodeDescription.AddLongAttribute(groupId, 70, LongAttributeType.TypeOfMeasuring, 0, 0, 3);

			sizeX.TrailingText = "Enum.Archive.Unit.Meter";
			sizeY.TrailingText = "Enum.Archive.Unit.Meter";
			columns.TrailingText = "Enum.Archive.Unit.points";
			rows.TrailingText = "Enum.Archive.Unit.points";
		}

		/// <summary>
		/// Despite the name, this adds only the standard folder group, just as
		/// ParameterDescription.Folder does.
		/// </summary>
		public static void Turbulence(Node turbulenceIntensityMeasurementFolderNodeDescription)
		{
			ParameterDescriptionHelper.CreateStandardGroup(turbulenceIntensityMeasurementFolderNodeDescription, AttributeGroupType.FolderAttributes);
		}

		public static void Wbgt(Node wbgtMeasuringProgramNodeDescription)
		{
			CreateStandardProgram(wbgtMeasuringProgramNodeDescription, MEASPROGTYPE.MeasuringTypeTime);
		}
	}
}
