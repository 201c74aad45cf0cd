/*
 * Builds attribute groups for folder, measure-site, measuring-point and report node descriptions.
 * Each method starts with ParameterDescriptionHelper.CreateStandardGroup, which adds the hidden
 * name attributes, and then adds its own attributes to the returned group id. Some methods also
 * open further groups. MeasuringPoint also divides its attributes between that standard group and
 * a choice group, and uses the config to pick the velocity and pressure units.
 */
using System;
using Obbera.Library.Measurement;

namespace Obbera.Base.StructureDescription.EasyClimate
{
	public sealed class ParameterDescription
	{
		/// <summary>
		/// Folder and Report build the same thing: the standard group with FolderAttributes and
		/// nothing more.
		/// </summary>
		public static void Folder(Node folderNodeDescription)
		{
			ParameterDescriptionHelper.CreateStandardGroup(folderNodeDescription, AttributeGroupType.FolderAttributes);
		}

		public static void MeasureSite(Node measureSiteNodeDescription)
		{
			int groupId = ParameterDescriptionHelper.CreateStandardGroup(measureSiteNodeDescription, AttributeGroupType.MeasureSiteAttributes);


			// All five address-style strings are limited to 40 characters and start empty.
			measureSiteNodeDescription.AddStringAttribute(groupId, 10, StringAttributeType.Sitetype, 40, "", false);
			measureSiteNodeDescription.AddStringAttribute(groupId, 20, StringAttributeType.Address, 40, "", false);
			measureSiteNodeDescription.AddStringAttribute(groupId, 30, StringAttributeType.Street, 40, "", false);
			measureSiteNodeDescription.AddStringAttribute(groupId, 40, StringAttributeType.Town, 40, "", false);
			measureSiteNodeDescription.AddStringAttribute(groupId, 50, StringAttributeType.PostalCode, 40, "", false);

			// This device group is opened directly, not through CreateStandardGroup, so it gets no
			// name or default-name attributes. Its rows continue on from 70.
			int deviceGroupId = measureSiteNodeDescription.CreateParameterGroupDescription(AttributeGroupType.DeviceAttributes);
			measureSiteNodeDescription.AddStringAttribute(deviceGroupId, 70, StringAttributeType.DeviceSerialNumber, 40, "", false);
			measureSiteNodeDescription.AddStringAttribute(deviceGroupId, 80, StringAttributeType.ObberaSerialNumber, 40, "", false);
			measureSiteNodeDescription.AddStringAttribute(deviceGroupId, 90, StringAttributeType.MeasuringPerson, 255, "", false);
		}

		public static void MeasuringPoint(Obbera.DB.Config config, Node measuringPointNodeDescription)
		{
			int groupId = ParameterDescriptionHelper.CreateStandardGroup(measuringPointNodeDescription, AttributeGroupType.MeasuringPointAttributes);

			// Geometry and calculation attributes go into this choice group, selected by
			// externalGroupId, while the measured-value attributes stay in groupId. Which id an
			// Add call receives decides where the attribute lands.
			int externalGroupId = measuringPointNodeDescription.CreateChoiceGroupDescription(AttributeGroupType.MeasuringPointExternalAttributes);

			// The read-only flags sit at rows 5, 15 and 25, so each one falls between the value
			// attributes at rows 10, 20 and 30.
			BoolAttribute fixVelocity = measuringPointNodeDescription.AddBoolAttribute(groupId, 5, BoolAttributeType.SpeedOfAirDetermination, false);
			fixVelocity.IsReadOnly = true;
			// Velocity defaults to 20 within -100 to 800. Humidity defaults to 50 within 0 to 100,
			// and pressure to 1013.25 within 400 to 1200.
			FloatAttribute velocity = measuringPointNodeDescription.AddFloatAttribute(groupId, 10, FloatAttributeType.Speed, 20, -100, 800, 2);
			BoolAttribute temperature = measuringPointNodeDescription.AddBoolAttribute(groupId, 15, BoolAttributeType.TemperatureDetermination, false);
			temperature.IsReadOnly = true;
			FloatAttribute humidity = measuringPointNodeDescription.AddFloatAttribute(groupId, 20, FloatAttributeType.RelativeHumidity, 50, 0, 100, 1);
			BoolAttribute fixHumidity = measuringPointNodeDescription.AddBoolAttribute(groupId, 25, BoolAttributeType.HumidityDetermination, false);
			fixHumidity.IsReadOnly = true;
			FloatAttribute pressure = measuringPointNodeDescription.AddFloatAttribute(groupId, 30, FloatAttributeType.AirPressure, 1013.25f, 400, 1200, 2);
			measuringPointNodeDescription.AddFloatAttribute(groupId, 40, FloatAttributeType.OxygenContent, 1f, 0.01f, 10, 2);
			measuringPointNodeDescription.AddFloatAttribute(groupId, 50, FloatAttributeType.Co2Content, 1f, 0.1f, 500, 2);
			// The geometry attributes pass 32 as their last argument, where the measured values
			// pass 1 or 2.
			FloatAttribute geometryPipeDiameter = measuringPointNodeDescription.AddFloatAttribute(externalGroupId, 60, FloatAttributeType.PipeDiameter, 1f, 0f, 10, 32);
			FloatAttribute geometryRectangleLength = measuringPointNodeDescription.AddFloatAttribute(externalGroupId, 80, FloatAttributeType.RectangleLength, 1f, 0f, 9, 32);
			FloatAttribute geometryRectangleWidth = measuringPointNodeDescription.AddFloatAttribute(externalGroupId, 90, FloatAttributeType.RectangleWidth, 1, 0f, 9, 32);
			// At row 55 this attribute comes just before the pipe diameter at row 60 in the same
			// choice group. It is hidden further down.
			IntegerAttribute vrt = measuringPointNodeDescription.AddIntegerAttribute(externalGroupId, 55, IntegerAttributeType.GeometryAshraeVrt, 1, 0, 5);
			measuringPointNodeDescription.AddIntegerAttribute(externalGroupId, 95, IntegerAttributeType.GeometryAmbition, 64, 0, 500);
			FloatAttribute power = measuringPointNodeDescription.AddFloatAttribute(groupId, 110, FloatAttributeType.Power, 1, 0, 999000, 2);
			FloatAttribute surface = measuringPointNodeDescription.AddFloatAttribute(externalGroupId, 112, FloatAttributeType.Surface, 100, 0, 99999, 32);
			IntegerAttribute calculationType = measuringPointNodeDescription.AddIntegerAttribute(externalGroupId, 115, IntegerAttributeType.CalculationType, 33, 0, 500);


			// With a null config or no velocity preference set, the helper only sets the "ms"
			// trailing text and leaves the unit alone.
			ParameterDescriptionHelper.SetUserUnitVelocity(config, velocity);

			humidity.TrailingText = "Enum.Archive.Unit.Percent";

			// Pressure keeps its unit unless config prefers something other than hPa; in that case
			// the unit is replaced and the trailing text follows it.
			ParameterDescriptionHelper.SetUserUnitPressure(config, pressure);

			// Only the pipe diameter and rectangle length get an image name. The rectangle width
			// gets a trailing text only, and surface and calculation type get neither.
			geometryPipeDiameter.TrailingText = "Enum.Archive.Unit.Meter";
			geometryPipeDiameter.ImageName = "KlimaIconKanalgeometrieRohr";

			geometryRectangleLength.TrailingText = "Enum.Archive.Unit.Meter";
			geometryRectangleLength.ImageName = "KlimaIconKanalgeometrieProfil";

			geometryRectangleWidth.TrailingText = "Enum.Archive.Unit.Meter";
			power.TrailingText = "Enum.Archive.Unit.W";
			vrt.IsVisible = false;
		}

		public static void Report(Node reportNodeDescription)
		{
			ParameterDescriptionHelper.CreateStandardGroup(reportNodeDescription, AttributeGroupType.FolderAttributes);
		}
	}


}
