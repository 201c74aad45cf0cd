/*
 * Fills measurement node descriptions with attribute groups, one public method per measurement
 * kind. Every public method first calls CreateMeasurementParameterGroup, which opens the standard
 * name group via ParameterDescriptionHelper and adds program-name and notes attributes. Some
 * methods then add read-only result attributes at further row numbers. All of them use
 * AttributeGroupType.t480Attributes. T835 and TurbulenceIntensity take a config so the helper can
 * switch selected attributes to the user's preferred units; a null config leaves the helper's
 * defaults.
 */
using System;
using Obbera.Library.Measurement;

namespace Obbera.Base.StructureDescription.EasyClimate
{
	public sealed class MeasurementParameterDescription
	{
		/// <summary>
		/// Builds on CreateStandardGroup, which already holds rows 200 and 210, and adds rows 280
		/// and 290 after them. It returns the same group id so that callers keep adding to this one
		/// group.
		/// </summary>
		static int CreateMeasurementParameterGroup(Node nodeDescription, AttributeGroupType attributeGroupType)
		{
			int groupId = ParameterDescriptionHelper.CreateStandardGroup(nodeDescription, attributeGroupType);

			// Only the program-name attribute is kept in a variable so it can be hidden below. The
			// feature-notes attribute keeps whatever visibility AddStringAttribute gives it.
			StringAttribute assignedProgram = nodeDescription.AddStringAttribute(groupId, 280, StringAttributeType.ProgramName, 255, "", false);
			nodeDescription.AddStringAttribute(groupId, 290, StringAttributeType.FeatureNotes, 255, "", false);

			assignedProgram.IsVisible = false;


			return groupId;

		}

		public static void T480(Node measurementNodeDescription)
		{
			int groupId = CreateMeasurementParameterGroup(measurementNodeDescription, AttributeGroupType.t480Attributes);

			// The default timestamp is taken from DateTime.Now at the moment the description is
			// built, not when a measurement is made.
			DateTimeAttribute measurementTimeStamp = measurementNodeDescription.AddDateTimeAttribute(groupId, 40, DateTimeAttributeType.MeasurementDate, DateTime.Now);
			LongAttribute sequenceNumber = measurementNodeDescription.AddLongAttribute(groupId, 60, LongAttributeType.SequenceNumber, 0, long.MinValue, long.MaxValue);
			LongAttribute numberOfStoredValues = measurementNodeDescription.AddLongAttribute(groupId, 80, LongAttributeType.NumberOfStoredValues, 0, long.MinValue, long.MaxValue);
			// Comments here are limited to 100 characters, unlike the 255 used for program name
			// and notes. The attribute is both hidden and read-only.
			StringAttribute comment = measurementNodeDescription.AddStringAttribute(groupId, 90, StringAttributeType.Comment, 100, string.Empty, false);
			comment.IsVisible = false;

			measurementTimeStamp.IsReadOnly = true;
			sequenceNumber.IsReadOnly = true;
			numberOfStoredValues.IsReadOnly = true;
			comment.IsReadOnly = true;
		}

		public static void Pmv(Node pmvMeasurementNodeDescription)
		{
			CreateMeasurementParameterGroup(pmvMeasurementNodeDescription, AttributeGroupType.t480Attributes);
		}

		public static void Net(Node netMeasurementNodeDescription)
		{
			CreateMeasurementParameterGroup(netMeasurementNodeDescription, AttributeGroupType.t480Attributes);
		}

		/// <summary>
		/// Adds only one extra string attribute at row 300, below the base group's rows 280 and
		/// 290. Its visibility is left as created, while the base program-name attribute is hidden.
		/// </summary>
		public static void Rlt(Node  rltMeasurementNodeDescription)
		{

			int groupId = CreateMeasurementParameterGroup(rltMeasurementNodeDescription, AttributeGroupType.t480Attributes);

			rltMeasurementNodeDescription.AddStringAttribute(groupId, 300, StringAttributeType.AssignedProgrammName , 255, "", false);
		}

		public static void T835(Obbera.DB.Config config, Node t835MeasurementNodeDescription)
		{
			int groupId = CreateMeasurementParameterGroup(t835MeasurementNodeDescription, AttributeGroupType.t480Attributes);

			// The timestamp defaults to DateTime.MinValue here, whereas T480 uses the build time.
			DateTimeAttribute dateTimeStamp = t835MeasurementNodeDescription.AddDateTimeAttribute(groupId, 10, DateTimeAttributeType.MeasurementTimeStamp, DateTime.MinValue);
			dateTimeStamp.IsReadOnly = true;
			dateTimeStamp.IsVisible = true;


			// Unit.Invalid tells CreateAndAddFloatAttribute to leave the attribute's unit
			// untouched. Every attribute in this method is passed isReadOnly true and isVisible
			// false.
			CreateAndAddFloatAttribute(groupId, 30, t835MeasurementNodeDescription, FloatAttributeType.ArithmeticMeanTemperatureEasyClimate, Unit.Invalid, true, false);
			CreateAndAddFloatAttribute(groupId, 40, t835MeasurementNodeDescription, FloatAttributeType.MinimalValueEasyClimate, Unit.GradC, true, false);
			CreateAndAddFloatAttribute(groupId, 50, t835MeasurementNodeDescription, FloatAttributeType.MaximalValueEasyClimate, Unit.GradC, true, false);
			CreateAndAddFloatAttribute(groupId, 60, t835MeasurementNodeDescription, FloatAttributeType.StandardDeviationEasyClimate, Unit.GradC, true, false);
			// This attribute is kept in a variable because it is the only one in T835 whose unit
			// follows the user's temperature preference.
			FloatAttribute temperatureUnitAttribute = CreateAndAddFloatAttribute(groupId, 70, t835MeasurementNodeDescription, FloatAttributeType.TemperatureEasyClimate, Unit.GradC, true, false);

			// A preference for GradF switches only this row-70 attribute; the other rows passed
			// Unit.GradC keep that unit.
			ParameterDescriptionHelper.SetUserUnitTemperature(config, temperatureUnitAttribute);

			CreateAndAddFloatAttribute(groupId, 80, t835MeasurementNodeDescription, FloatAttributeType.TemperatureHumidityEasyClimate, Unit.RelFeuchte, true, false);
			CreateAndAddFloatAttribute(groupId, 90, t835MeasurementNodeDescription, FloatAttributeType.AirVelocityEasyClimate, Unit.GradC, true, false);
			CreateAndAddFloatAttribute(groupId, 100, t835MeasurementNodeDescription, FloatAttributeType.AirVelocityHumidityEasyClimate, Unit.hPa, true, false);
			CreateAndAddFloatAttribute(groupId, 110, t835MeasurementNodeDescription, FloatAttributeType.AirVelocityMinEasyClimate, Unit.GradC, true, false);
			CreateAndAddFloatAttribute(groupId, 120, t835MeasurementNodeDescription, FloatAttributeType.AirVelocityMaxEasyClimate, Unit.GradC, true, false);
			CreateAndAddFloatAttribute(groupId, 130, t835MeasurementNodeDescription, FloatAttributeType.AirVelocityDeviationEasyClimate, Unit.GradC, true, false);
			CreateAndAddFloatAttribute(groupId, 140, t835MeasurementNodeDescription, FloatAttributeType.Illumination1EasyClimate, Unit.RelFeuchte, true, false);
			CreateAndAddFloatAttribute(groupId, 150, t835MeasurementNodeDescription, FloatAttributeType.Illumination2EasyClimate, Unit.RelFeuchte, true, false);
			CreateAndAddFloatAttribute(groupId, 160, t835MeasurementNodeDescription, FloatAttributeType.Illumination3EasyClimate, Unit.RelFeuchte, true, false);
		}

		/// <summary>
		/// Every float attribute made here starts at 0, spans the full float range and uses the
		/// same final argument 2. The unit is changed only when a real unit is given.
		/// </summary>
		static FloatAttribute CreateAndAddFloatAttribute(int groupId, int row, Node node, FloatAttributeType floatAttributeType, Unit unit, bool isReadOnly, bool isVisible)
		{
			FloatAttribute floatAttribute = node.AddFloatAttribute(groupId, row, floatAttributeType, 0, float.MinValue, float.MaxValue, 2);
			floatAttribute.IsReadOnly = isReadOnly;
			floatAttribute.IsVisible = isVisible;

			// The Invalid check lets a caller keep whatever unit AddFloatAttribute assigned.
			if (unit != Unit.Invalid)
			{
				floatAttribute.Unit = unit;
			}

			return floatAttribute;
		}


		
		public static void TurbulenceIntensity(Obbera.DB.Config config, Node turbulenceIntensityMeasurementNodeDescription)
		{
			int groupId = CreateMeasurementParameterGroup(turbulenceIntensityMeasurementNodeDescription, AttributeGroupType.t480Attributes);

			DateTimeAttribute dateTimeStamp = turbulenceIntensityMeasurementNodeDescription.AddDateTimeAttribute(groupId, 10, DateTimeAttributeType.MeasurementTimeStamp , DateTime.MinValue);
			// The duration has a lower bound of 0, unlike the long.MinValue bound used in T480.
			LongAttribute turbulenceTime = turbulenceIntensityMeasurementNodeDescription.AddLongAttribute(groupId, 20, LongAttributeType.ArithmeticMeanTemperatureDurationEasyClimate, 0, 0, long.MaxValue);
			FloatAttribute airSpeed = turbulenceIntensityMeasurementNodeDescription.AddFloatAttribute(groupId, 30, FloatAttributeType.MeanAirVelocity, 0, float.MinValue, float.MaxValue, 2);
			FloatAttribute temperature = turbulenceIntensityMeasurementNodeDescription.AddFloatAttribute(groupId, 40, FloatAttributeType.MeanTemperature, 0, float.MinValue, float.MaxValue, 2);
			// Standard deviation and turbulence intensity pass 1 as the last argument, where speed
			// and temperature pass 2.
			FloatAttribute standardDeviation = turbulenceIntensityMeasurementNodeDescription.AddFloatAttribute(groupId, 50, FloatAttributeType.StandardDeviation, 0, float.MinValue, float.MaxValue, 1);
			
			FloatAttribute turbulenceIntensity = turbulenceIntensityMeasurementNodeDescription.AddFloatAttribute(groupId, 60, FloatAttributeType.TurbulenceIntensityEasyClimate, 0, float.MinValue, float.MaxValue, 1);

			dateTimeStamp.IsReadOnly = true;
			airSpeed.IsReadOnly = true;
			temperature.IsReadOnly = true;
			standardDeviation.IsReadOnly = true;
			turbulenceIntensity.IsReadOnly = true;
			turbulenceTime.IsReadOnly = true;

			// The helper methods set the unit and trailing text from config; with a null config
			// they apply their defaults, GradC and ms.
			ParameterDescriptionHelper.SetUserUnitTemperature(config, temperature);
			ParameterDescriptionHelper.SetUserUnitVelocity(config, airSpeed);

			// Percent and duration are not unit conversions, so only a trailing-text key is set
			// for these attributes.
			standardDeviation.TrailingText = "Enum.Archive.Unit.Percent";
			turbulenceIntensity.TrailingText = "Enum.Archive.Unit.Percent";
			turbulenceTime.TrailingText = "Enum.Archive.Unit.TurbulenceDuration";
		}

		public static void Wbgt(Node wbgtMeasurementNodeDescription)
		{
			CreateMeasurementParameterGroup(wbgtMeasurementNodeDescription, AttributeGroupType.t480Attributes);
		}
	}
}
